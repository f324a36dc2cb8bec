/*
 * Runs a gamepad-driven screen that returns to scene 0 when A is pressed. Start picks a connected
 * XInput pad once, and Update polls that pad every frame, keeping the previous and current state.
 */
using UnityEngine;
using UnityEngine.UI;

using XInputDotNetPure; // Required in C#

public class EndGameScript : MonoBehaviour {

	bool playerIndexSet = false;
	PlayerIndex playerIndex;
	GamePadState state;
	GamePadState prevState;

	public GameObject levelTextNr;
	private int level = 1;

	bool thumbPressed;


	// Use this for initialization
	void Start () {
		FindPlayerIndex ();
	}
    
	/// <summary>
	/// Wraps the number into 1 to levelCount-1 and shows it as "&lt; n &gt;". With 5 scenes, 0
	/// becomes 4 and 5 becomes 1.
	/// </summary>
	void SetLevel(int newlevel){
		if (newlevel < 1) {
			newlevel = Application.levelCount - 1;
		}
		if (newlevel > Application.levelCount - 1) {
			newlevel = 1;
		}
		level = newlevel;

		Text levelText = (Text)levelTextNr.GetComponent(typeof(Text));
		levelText.text = "< " + level.ToString() + " >";
	}

	void FindPlayerIndex()
	{
		if (!playerIndexSet || !prevState.IsConnected)
		{
			// There is no break, so a later connected pad overwrites an earlier one and the
			// highest connected index from 0 to 3 wins.
			for (int i = 0; i < 4; ++i)
			{
				PlayerIndex testPlayerIndex = (PlayerIndex)i;
				if (GamePad.GetState(testPlayerIndex).IsConnected)
				{
					Debug.Log(string.Format("GamePad found {0}", testPlayerIndex));
					playerIndex = testPlayerIndex;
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
			Application.LoadLevel(0);
		}
	}

}
