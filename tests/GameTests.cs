/*
 * Drives the game's scripts through Program.Read, Frame and Load, skipping Main and Print, and
 * checks the resulting positions, texts, scene numbers and trail fades. Every test first calls
 * Program.Load to build a fresh scene, then feeds pad lines through Play. Each line's pad holds
 * for that many fixed 0.02 s frames, and any button or stick the line does not name reads as
 * released or centred. All state lives in statics (GameObject.live, Material.live, the pad slots,
 * Application), so the tests rely on xUnit running the tests of one class one after another. Find,
 * Position, LevelText and Alpha read that shared state back by object name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;
using Xunit;

public class GameTests {
	// Runs a typed pad line, with the pad on the given slot alone.
	static void Play (string line, PlayerIndex slot = PlayerIndex.One) {
		// Read always writes slot One, so the state is read back from there and then moved;
		// clearing all four slots first leaves the pad on the chosen slot alone.
		int frames = Program.Read (line);
		GamePadState pad = GamePad.GetState (PlayerIndex.One);
		for (int i = 0; i < 4; i++)
			GamePad.SetState ((PlayerIndex)i, new GamePadState ());
		GamePad.SetState (slot, pad);
		for (int i = 0; i < frames; i++)
			Program.Frame ();
	}

	static GameObject Find (string name) {
		// Inactive objects, such as the hidden Trail object, are skipped; no match gives null.
		return GameObject.live.Find (go => go.name == name && go.activeSelf);
	}

	static Vector3 Position (string name) {
		return Find (name).transform.position;
	}

	static string LevelText () {
		return ((Text)Find ("LevelText").GetComponent (typeof (Text))).text;
	}

	static float Alpha (GameObject go) {
		// Reads through material, so on a renderer without a copy of its own, this call makes one
		// and adds it to Material.live.
		return ((Renderer)go.GetComponent (typeof (Renderer))).material.color.a;
	}

	[Fact]
	public void StartScreenStepsTheLevelOncePerPushWrappingAndAStartsIt () {
		Program.Load (0);
		Play ("1");
		Play ("1 LX=1");
		Assert.Equal ("< 2 >", LevelText ());
		// Holding the stick for five more frames steps nothing, since the count moves once per
		// push.
		Play ("5 LX=1");
		Play ("1 LX=0.4");
		Assert.Equal ("< 2 >", LevelText ());
		// LX=0.4 counts as letting go, so this push steps 2 to 3, and the push after the neutral
		// frame wraps 3 to 1.
		Play ("1 LX=1");
		Play ("1");
		Play ("1 LX=1");
		Assert.Equal ("< 1 >", LevelText ());
		Play ("1");
		// Left from 1 wraps back to 3.
		Play ("1 LX=-1");
		Assert.Equal ("< 3 >", LevelText ());
		Play ("1 A");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void AHeldSinceTheStartScreenOpenedStartsOnlyAfterTwoSeconds () {
		Program.Load (0);
		// 98 frames are 1.96 s of A held from the start screen's first frame.
		Play ("98 A");
		Assert.Equal (0, Application.loadedLevel);
		// 0.02 added 101 times first passes 2; held longer, A goes on through the levels.
		Play ("3 A");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LevelShowsItsNumberAndCursorsMoveAlongTheirAxisWithinBounds () {
		Program.Load (2);
		// Half tilt for 50 frames (one second) carries CursorX from 0 to 2, along x only.
		Play ("50 LX=0.5");
		Assert.Equal ("Level 2", ((TextMesh)Find ("LevelNr").GetComponent (typeof (TextMesh))).text);
		Assert.Equal (2f, Position ("CursorX").x, 3);
		Assert.Equal (-8f, Position ("CursorX").y);
		Assert.Equal (0f, Position ("CursorY").y);
		// 0.15 on either stick moves neither cursor.
		Play ("50 LX=0.15 RY=-0.15");
		Assert.Equal (2f, Position ("CursorX").x, 3);
		Assert.Equal (0f, Position ("CursorY").y);
		// 200 frames at full tilt run both cursors into their bounds, 10 and -10, where they stay.
		Play ("200 LX=1 RY=-1");
		Assert.Equal (10f, Position ("CursorX").x);
		Assert.Equal (-10f, Position ("CursorY").y);
		Assert.Equal (-8f, Position ("CursorY").x);
	}

	[Fact]
	public void BlocksExtendByCursorDistanceOnlyWhilePushedTowardTheirDirection () {
		Program.Load (1);
		// Cursors 2 from their blocks: 5 × 2/3 pushed, a tenth of that without a push.
		Play ("300 LY=1");
		Assert.Equal (-6 + 10 / 3f, Position ("BlockUp").y, 2);
		Assert.Equal (-6 + 1 / 3f, Position ("BlockRight").x, 2);
		Play ("300 LY=-1");
		Assert.Equal (-6 + 1 / 3f, Position ("BlockUp").y, 2);
		// 25 frames at full tilt bring CursorX from 0 to 2, level with BlockUp at x 2, so the next
		// push extends it the full 5, from -6 to -1.
		Play ("25 LX=1");
		Play ("300 LY=1");
		Assert.Equal (-1f, Position ("BlockUp").y, 2);
		// CursorX stops at 10, 8 away from the block, and BlockUp then does not extend at all.
		Play ("200 LX=1");
		Play ("300 LY=1");
		Assert.Equal (-6f, Position ("BlockUp").y, 2);
	}

	[Fact]
	public void BackReloadsOncePerPressAndAGoesOnToTheEndAndBackToTheStart () {
		Program.Load (1);
		Play ("10 LX=1");
		Play ("1 Back");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0f, Position ("CursorX").x);
		// Back is still held from the line before, so no second reload happens and the cursor
		// keeps all ten frames of movement, 0.8.
		Play ("10 Back LX=1");
		Assert.Equal (0.8f, Position ("CursorX").x, 3);
		Play ("1 A");
		Assert.Equal (2, Application.loadedLevel);
		// A held on consecutive frames goes one scene further each frame: 3, then the end screen
		// 4.
		Play ("1 A");
		Play ("1 A");
		Assert.Equal (4, Application.loadedLevel);
		Play ("1 A");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void TrailSegmentsKeepTheirSpacingFaceTheVelocityAndFade () {
		Program.Load (0);
		PlayerBlockScript player = (PlayerBlockScript)Find ("Player").GetComponent (typeof (PlayerBlockScript));
		player.DistanceBetweenTrailSegments = 2;
		// 0.23 a frame: a segment on frames 10, 19 and 28.
		Play ("30");
		List<GameObject> segments = GameObject.live.FindAll (go => go.name == "Trail" && go.activeSelf);
		Assert.Equal (3, segments.Count);
		// Forward (0,0,1) turned by the rotation lies along the velocity (8,8,0).
		Quaternion rotation = segments[0].transform.rotation;
		// 2(xz + wy) and 2(yz − wx) are the x and y parts of the turned forward axis; (8,8,0)
		// normalised is (0.707, 0.707, 0).
		Assert.Equal (0.707f, 2 * (rotation.x * rotation.z + rotation.w * rotation.y), 3);
		Assert.Equal (0.707f, 2 * (rotation.y * rotation.z - rotation.w * rotation.x), 3);
		Assert.Equal (1f, Alpha (segments[0]));
		Play ("155");
		Assert.Equal (0.5f, Alpha (segments[0]), 2);
		Play ("30");
		Assert.DoesNotContain (segments[0], GameObject.live);
		// One material to each trail object, the hidden original included; none left behind.
		Assert.Equal (GameObject.live.FindAll (go => go.name == "Trail").Count, Material.live.Count);

		Program.Load (0);
		player = (PlayerBlockScript)Find ("Player").GetComponent (typeof (PlayerBlockScript));
		((TrailScript)player.trailObject.GetComponent (typeof (TrailScript))).StartScreen = true;
		// Segments cloned after the flag was set on the hidden trail object carry it too, because
		// cloning copies its field values.
		Play ("10");
		GameObject segment = Find ("Trail");
		Play ("300");
		Assert.Contains (segment, GameObject.live);
		Assert.Equal (1f, Alpha (segment));
	}

	[Fact]
	public void APadOnAnotherSlotDrivesEveryScript () {
		Program.Load (0);
		Play ("1", PlayerIndex.Two);
		Play ("1 LX=1", PlayerIndex.Two);
		Assert.Equal ("< 2 >", LevelText ());
		Play ("1 A", PlayerIndex.Two);
		Assert.Equal (2, Application.loadedLevel);
		Play ("25 LX=1 RY=1", PlayerIndex.Two);
		Assert.Equal (2f, Position ("CursorX").x, 3);
		Assert.Equal (2f, Position ("CursorY").y, 3);
		Play ("100 LY=1", PlayerIndex.Two);
		// CursorX sits at x 2, level with BlockUp, so 100 frames of LY=1 lift the block above -2.
		Assert.True (Position ("BlockUp").y > -2);
		Play ("1 Back", PlayerIndex.Two);
		Assert.Equal (0f, Position ("CursorX").x);
		Play ("1 A", PlayerIndex.Two);
		Play ("1 A", PlayerIndex.Two);
		Play ("1 A", PlayerIndex.Two);
		Assert.Equal (0, Application.loadedLevel);
	}
}
