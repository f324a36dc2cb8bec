// Stand-in for the Xbox pad and its XInputDotNetPure library: four pad slots whose state the host
// sets and the scripts read. A slot never set reads as not connected, buttons released, sticks at
// 0. Only the buttons and sticks that the scripts read; no triggers, no rumble, no dead zones.
namespace XInputDotNetPure {
	public enum PlayerIndex { One, Two, Three, Four }

	public enum ButtonState { Released, Pressed }

	public struct GamePadButtons {
		public ButtonState A, Back;
	}

	public struct GamePadThumbSticks {
		public struct StickValue {
			public float X, Y;
		}

		public StickValue Left, Right;
	}

	public struct GamePadState {
		public bool IsConnected;
		public GamePadButtons Buttons;
		public GamePadThumbSticks ThumbSticks;
	}

	public static class GamePad {
		static GamePadState[] states = new GamePadState[4];

		public static GamePadState GetState (PlayerIndex playerIndex) {
			return states[(int)playerIndex];
		}

		public static void SetState (PlayerIndex playerIndex, GamePadState state) {
			states[(int)playerIndex] = state;
		}
	}
}
