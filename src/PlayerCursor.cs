/*
 * Moves a cursor along one world axis using gamepad thumbsticks and exposes stick readings to the
 * blocks that follow it. With axis X, the left stick's X moves the cursor horizontally and its Y
 * is the intensity. With axis Y, the right stick's Y moves it vertically and its X is the
 * intensity. Update first copies the stick values into the cached vectors, which all getters read.
 */
using UnityEngine;
using XInputDotNetPure; 

public class PlayerCursor : MonoBehaviour {
	public enum DIRECTION{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	/// <summary>
	/// These bounds are applied by SetCurrentPosition to the cursor's coordinate on the chosen axis
	/// only.
	/// </summary>
	public float min = -10;
	public float max = 10;
	/// <summary>
	/// Stick deflections whose absolute value is below this are treated as no input, both for
	/// movement and for intensity.
	/// </summary>
	public float controllerThreshhold = 0.2f;
	public float speed = 4.0f;
	
	public enum AXIS{
		Y,
		X  // I.E The one we want to use, x and y are swapped when we rotate the game plane
	}
	public AXIS axis = AXIS.X;

	private bool playerIndexSet = false; 
	private PlayerIndex playerIndex;
	private GamePadState state;
	private GamePadState prevState;
	
	private bool UseLeftThumbStick;
	private Vector2 ThumbstickVecRight;
	private Vector2 ThumbstickVecLeft;

	public DIRECTION dir = DIRECTION.UP;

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

	void Start () {
		FindPlayerIndex ();
	}
	

	void Update () {
		UpdateXboxController ();
		
		// Movement is scaled by deltaTime. At full deflection 1.0 and speed 4, the cursor travels
		// 4 units per second before being clamped to [min, max].
		if (Mathf.Abs(GetControllerDirectionInput ()) > controllerThreshhold) {
			SetCurrentPosition(GetCurrentPosition() + GetControllerDirectionInput () * Time.deltaTime * speed);
		}
	}

	public float GetCurrentPosition(){
		if (axis == AXIS.X) {
			return transform.position.x;
		} else {
			return transform.position.y;
		}
	}
	private void SetCurrentPosition(float pos){
		if (axis == AXIS.X) {
			Vector3 tempPosition = transform.position;
			tempPosition.x = pos;
			if(tempPosition.x < min){
				tempPosition.x = min;
			} else if(tempPosition.x > max){
				tempPosition.x = max;
			}
			transform.position = tempPosition;
		} else {
			Vector3 tempPosition = transform.position;
			tempPosition.y = pos;
			if(tempPosition.y < min){
				tempPosition.y = min;
			} else if(tempPosition.y > max){
				tempPosition.y = max;
			}
			transform.position = tempPosition;
		}
	}
	/// <summary>
	/// Returns the raw component along the cursor's axis with no dead zone applied, because the
	/// threshold is checked by Update.
	/// </summary>
	public float GetControllerDirectionInput(){
		if (axis == AXIS.X) {
			return ThumbstickVecLeft.x;
		} else {
			return ThumbstickVecRight.y;

		}
	}

	public float GetIntensity(){
		if (axis == AXIS.X) {
			if(Mathf.Abs(ThumbstickVecLeft.y) < controllerThreshhold){
				return 0;
			}
			return ThumbstickVecLeft.y;
		} else {
			if(Mathf.Abs(ThumbstickVecRight.x) < controllerThreshhold){
				return 0;
			}
			return ThumbstickVecRight.x;
		}
	}

	/// <summary>
	/// Returns a positive magnitude only when the push matches dir, and 0 otherwise. For example,
	/// with axis X and dir DOWN, a left-stick Y of -0.6 gives 0.6 and +0.6 gives 0. A dir that
	/// doesn't belong to the axis, such as LEFT with X, always gives 0.
	/// </summary>
	public float GetIntensityInDirection(){
		if (axis == AXIS.X) {
			if(dir == DIRECTION.DOWN){
				if(GetIntensity() < 0){
					return Mathf.Abs(GetIntensity());
				}
			}
			else if(dir == DIRECTION.UP){
				if(GetIntensity() > 0){
					return GetIntensity();
				}
			}
		}
		else{
			if(dir == DIRECTION.LEFT){
				if(GetIntensity() < 0){
					return Mathf.Abs(GetIntensity());
				}
			}
			else if(dir == DIRECTION.RIGHT){
				if(GetIntensity() > 0){
					return GetIntensity();
				}
			}
		}
		return 0;
	}

	private void UpdateXboxController(){
		prevState = state;
		state = GamePad.GetState(playerIndex);

		ThumbstickVecLeft.x = state.ThumbSticks.Left.X;
		ThumbstickVecLeft.y = state.ThumbSticks.Left.Y;
		
		ThumbstickVecRight.x = state.ThumbSticks.Right.X;
		ThumbstickVecRight.y = state.ThumbSticks.Right.Y;
		
	}
	/// <summary>
	/// Distance is measured along the cursor's axis only, ignoring the other coordinates.
	/// </summary>
	public float GetDistanceFromCursor(Vector3 vec){
		if (axis == AXIS.X) {
			return Mathf.Abs(vec.x - transform.position.x);
		}
		else{
			return Mathf.Abs (vec.y - transform.position.y);
		}
	}
	/// <summary>
	/// Returns the same reading as GetIntensity, but as a vector on the perpendicular world axis,
	/// and zero inside the dead zone.
	/// </summary>
	public Vector3 GetDirection(){
		if (axis == AXIS.X) {
			if(Mathf.Abs(ThumbstickVecLeft.y) < controllerThreshhold){
				return new Vector3(0,0,0);
			}
			return new Vector3(0, ThumbstickVecLeft.y, 0);
		} else {
			if(Mathf.Abs(ThumbstickVecRight.x) < controllerThreshhold){
				return new Vector3(0,0,0);
			}
			return new Vector3(ThumbstickVecRight.x, 0, 0);
			
		}
	}
}
