/*
 * Restarts the current level on the first frame the Back button is pressed on the gamepad chosen
 * at startup. Start picks the pad once, and Update polls it every frame while keeping the previous
 * state, so holding Back reloads only once.
 */
using UnityEngine;
using XInputDotNetPure; 

public class DefaultScript : MonoBehaviour {
	private bool playerIndexSet = false; 
	private PlayerIndex playerIndex;
	private GamePadState state;
	private GamePadState prevState;

	void Start () {
		FindPlayerIndex();	
	}

	private void FindPlayerIndex(){
		if(!playerIndexSet || !prevState.IsConnected){
			// The scan covers all four XInput slots without breaking, so the highest-numbered
			// connected pad is the one kept.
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

		if(state.Buttons.Back == ButtonState.Pressed){
			if(prevState.Buttons.Back == ButtonState.Released){
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	

}
