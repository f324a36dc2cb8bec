/*
 * Slides a physics block along Direction, between its start position and MaximumExtention, under
 * the control of a linked PlayerCursor. Each frame the target extension shrinks linearly as the
 * cursor moves away along its axis. The block then eases toward that target at a rate scaled by
 * the stick intensity the cursor reports for this block's direction.
 */
using UnityEngine;
using XInputDotNetPure; 

public class MoveBlock : MonoBehaviour {
	public float MaximumExtention = 5.0f;
	public Vector3 Direction = new Vector3 (0, 1.0f, 0);
	private Vector3 InitialPosition;
	private Vector3 TargetPosition;
	private float TimeToFullExtention = 1.0f;
	private float Timer;
	public float Speed = 3.0f;
	private float CurrentExtention;

	public GameObject CorrespondingCursor;
	private PlayerCursor cursorScript;

	private bool playerIndexSet = false; 
	private PlayerIndex playerIndex;
	private GamePadState state;
	private GamePadState prevState;

	private GameObject Top1;
	private MeshFilter meshFilter;

	void Start () {
		Timer = 0;
		TimeToFullExtention = MaximumExtention / Speed;
		InitialPosition = transform.position;
		TargetPosition = InitialPosition + Direction * MaximumExtention;
		FindPlayerIndex ();
		cursorScript = (PlayerCursor)CorrespondingCursor.GetComponent(typeof(PlayerCursor));
	}

	private void FindPlayerIndex(){
		if(!playerIndexSet || !prevState.IsConnected){
			for(int i = 0; i < 4; ++i){
				PlayerIndex testPI = (PlayerIndex)i;
				GamePadState testState = GamePad.GetState(testPI);
				
				if(testState.IsConnected){
					Debug.Log (string.Format("GamePad found {0}", testPI));
					playerIndex = testPI;
					playerIndexSet = true;
				}
			}
		}
		
		prevState = state;
		state = GamePad.GetState(playerIndex);
	}

	void Update () {
		prevState = state;
		state = GamePad.GetState(playerIndex);

		float cursorIntensity = cursorScript.GetIntensityInDirection ();

		float targetExtend = MaximumExtention * DistanceFromCursorModifier ();
		// When the stick is not pushed in this block's direction, the target drops to a tenth and
		// the block moves at half rate, so it sinks back toward its rest position.
		if (cursorIntensity == 0) {
			targetExtend /= 10.0f;
			cursorIntensity = 0.5f;
		}
		float dif = targetExtend - CurrentExtention;

		// Clamping the gap to [-1, 1] keeps the speed constant while the block is far from the
		// target and makes it proportional within one unit, so the block slows as it arrives.
		dif = Mathf.Clamp (dif, -1, 1);

		CurrentExtention += Speed * Time.deltaTime*dif* cursorIntensity;

		rigidbody.MovePosition (InitialPosition + Direction * CurrentExtention);
	}

	/// <summary>
	/// Maps cursor distance 1..4 to a factor 1..0. For example, 2.5 gives (2.5-1)/3 = 0.5 and then
	/// 1-0.5 = 0.5, while any distance of 4 or more gives 0.
	/// </summary>
	private float DistanceFromCursorModifier(){
		float distance = cursorScript.GetDistanceFromCursor (transform.position);
		float clamped = Mathf.Clamp (distance, 1, 4);
		clamped--;
		clamped /= 3;
		clamped = 1 - clamped;
		return clamped;
	}

}
