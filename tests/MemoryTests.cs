/*
 * Plays scene 4's pattern game with key presses. Send waits until no beat is active, presses the
 * key for one frame and then waits for a beat, so each call starts with no beat in play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MemoryTests {
	static int Beats() => GameObject.FindGameObjectsWithTag("beat").Length;

	static void Send(KeyCode key) {
		Play.Until(() => Beats() == 0);
		Engine.Step(key);
		Play.Until(() => Beats() > 0);
	}

	[Fact]
	public void EachRoundRepeatsThePatternOneBeatLonger() {
		Play.Load(4);
		mainGameController game = Play.Find<mainGameController>("GameController");
		Send(KeyCode.A);
		GameObject beat = GameObject.FindWithTag("beat");
		Assert.Equal(-1f, beat.transform.position.x);
		Assert.Equal(new[] { 0 }, game.pattern);
		Assert.Equal(2.5f, game.light.transform.position.y);
		float y = beat.transform.position.y;
		Engine.Step();
		// A beat rises 0.1 units a frame, 6 units a second.
		Assert.Equal(y + 0.1f, beat.transform.position.y, 3);

		Send(KeyCode.LeftArrow);
		Assert.True(game.check.transform.localScale.x > 0.9f);
		Assert.True(game.cross.transform.localScale.x <= 0);
		Play.Frames(12);
		// LeftArrow counts as right for the pattern [0] made by A; after RightArrow the round
		// grows to [0, 1].
		Engine.Step(KeyCode.RightArrow);
		Play.Until(() => Beats() == 2);
		Assert.Equal(new[] { 0, 1 }, game.pattern);
		Assert.Equal(-2.5f, game.light.transform.position.y);

		Send(KeyCode.D);
		Assert.True(game.cross.transform.localScale.x > 0.9f);
		Play.Frames(40);
		Assert.True(game.check.transform.localScale.x <= 0 && game.cross.transform.localScale.x <= 0);
	}

	[Fact]
	public void CaughtBeatGoesBackWhenItsSideIsTouched() {
		Play.Load(4);
		Send(KeyCode.D);
		BeatScript beat = GameObject.FindWithTag("beat").GetComponent<BeatScript>();
		Play.Until(() => beat.transform.position.y > 2);
		int mark = Play.Output.Length;
		// Pixel (800, 700) is in the upper half, player 2's, and a three-frame touch there hands
		// the beat to player 2.
		Play.Touch(3, new Vector2(800, 700));
		Assert.Contains("Player 1: False, False Player 2: False, True", Play.Output);
		Assert.Equal(2, beat.player);
		Play.Until(() => beat.transform.position.y < 0);
		Assert.DoesNotContain("missed", Play.Output.Substring(mark));

		mark = Play.Output.Length;
		Play.Until(() => !beat.gameObject.activeSelf);
		Assert.Contains("missed", Play.Output.Substring(mark));
	}
}
