/*
 * Gives each trail segment its own material copy so its alpha can fade on its own. The segment
 * destroys itself after lifetime seconds unless it is a start-screen segment, and the material
 * copy is destroyed with it.
 */
using UnityEngine;

public class TrailScript : MonoBehaviour {
	public float lifetime = 4.0f;

	public bool StartScreen;

	void Start () {
		Material tempMaterial = new Material (this.renderer.sharedMaterial);
		tempMaterial.CopyPropertiesFromMaterial (this.renderer.sharedMaterial);
		this.renderer.material = tempMaterial;
	}

	void OnDestroy () {
		Destroy (this.renderer.material);
	}
	
	void Update () {
		if (StartScreen)
			return;
		lifetime -= Time.deltaTime;
		if (lifetime < 0) {
			Destroy (this.transform.gameObject);
		}
		Color tempCol= this.renderer.material.color;
		// Alpha stays 1 until the last second, then falls with the remaining lifetime.
		tempCol.a = Mathf.Min (1.0f, lifetime);
		this.renderer.material.color = tempCol;
	}
}
