/*
 * Lets the player pick a level number with the left stick and load that scene with A. A pad is
 * chosen once at Start, and Update polls it each frame. A short lockout keeps an A still held when
 * the scene opens from loading at once.
 */
using UnityEngine;
using UnityEngine.UI;

using XInputDotNetPure; // Required in C#

public class StartScript : MonoBehaviour {

	bool playerIndexSet = false;
	PlayerIndex playerIndex;
	GamePadState state;
	GamePadState prevState;

	public GameObject levelTextNr;
	private int level = 1;
	float startTimer;

	bool thumbPressed;

	// Use this for initialization
	void Start () {
		startTimer = 0;
		FindPlayerIndex ();
	}
    
	/// <summary>
	/// Wraps into 1 to levelCount-2. With 5 scenes the range is 1 to 3, so 4 becomes 1 and 0
	/// becomes 3.
	/// </summary>
	void SetLevel(int newlevel){
		if (newlevel < 1) {
			newlevel = Application.levelCount - 2;
		}		
		if (newlevel > Application.levelCount - 2) {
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
			// Without a break, the last connected pad in order 0 to 3 is the one kept.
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
		// Once A is seen released, the timer jumps past the lockout. An A held from the start only
		// counts after 2 seconds of holding.
		if (state.Buttons.A == ButtonState.Released) {
			startTimer = 10;
		}
		startTimer += Time.deltaTime;
		if (startTimer < 2){
			return;
		}

		if (state.Buttons.A == ButtonState.Pressed) {
			Application.LoadLevel(level);
		}


		// The thumbPressed flag makes each push past 0.5 step the level once; the stick must
		// return to centre before the next step.
		if (state.ThumbSticks.Left.X > 0.5) {
			if (!thumbPressed){
				SetLevel(level+1);
			}
			thumbPressed = true;
		}
		else if (state.ThumbSticks.Left.X < -0.5) {
		    if (!thumbPressed){
				SetLevel(level-1);
			}
			thumbPressed = true;
		}
		else {
			thumbPressed = false;
		}
	}

}
