/*
 * Loads the next scene by build index whenever the A button reads pressed on the pad chosen at
 * startup. Only the current state is checked, not prevState, so every frame with A down triggers
 * the load.
 */
using UnityEngine;
using XInputDotNetPure; 

public class NextLevelScript : MonoBehaviour {
	private bool playerIndexSet = false; 
	private PlayerIndex playerIndex;
	private GamePadState state;
	private GamePadState prevState;

	void Start () {
		FindPlayerIndex();	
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
		
	
		if (state.Buttons.A == ButtonState.Pressed) {
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}
}
