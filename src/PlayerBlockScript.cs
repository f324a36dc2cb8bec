/*
 * Leaves a trail behind a moving physics block by cloning trailObject at spaced positions, and on
 * the start screen gives the block an initial push and spin. Update checks the distance from the
 * last drop point every frame, and SpawnTrail points each new segment along the current velocity
 * and then resets that point.
 */
using UnityEngine;

public class PlayerBlockScript : MonoBehaviour {
	public bool StartScreen;

	public float DistanceBetweenTrailSegments = 1.0f;
	
	private int nrOfSegments;

	private Vector3 prevTrailPosition;

	public GameObject trailObject;

	void Start () {
		prevTrailPosition = this.transform.position;
		if (StartScreen) {
			this.rigidbody.AddForce (new Vector3(400, 400, 0));
			this.rigidbody.AddTorque(new Vector3(0, 0, -48.819f));
		}
	}
	
	void Update () {
		UpdateTrail ();
	}

	private void UpdateTrail(){
		// Drops a segment once the block is more than DistanceBetweenTrailSegments from the last one.
		if ((prevTrailPosition - this.transform.position).magnitude > DistanceBetweenTrailSegments) {
			SpawnTrail ();
			nrOfSegments++;
		}

	}

	private void SpawnTrail(){
        Quaternion rotation  = new Quaternion();
        rotation.SetLookRotation(this.rigidbody.velocity);
		// The clone is activated explicitly, so the trailObject template can be kept inactive in
		// the scene.
		GameObject temp = (GameObject)Object.Instantiate (trailObject, this.transform.position, rotation);
		temp.SetActive(true);

		prevTrailPosition = this.transform.position;
	}

}
