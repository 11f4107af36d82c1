/*
 * Runs the title (0), menu (1) and game over (3) scenes. It checks touches that change scene,
 * SceneChanger's click count and the fill of the two confirm buttons. It also checks how
 * TouchInputManager splits touches between players and ends them as a tap or a hold.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void TitleAndGameOverGoOnAtATouch() {
		Play.Load(0);
		Play.Frames(1, new Vector2(100, 100));
		// LoadLevel only sets Engine.next, and Step loads that scene at the end of the same frame,
		// so one frame's touch is enough.
		Assert.Equal(1, Engine.scene);
		Play.Load(3);
		Play.Frames(1, new Vector2(900, 700));
		Assert.Equal(0, Engine.scene);
		Engine.Step();
	}

	[Fact]
	public void MenuStartsTheGameAtTheFourthClick() {
		Play.Load(1);
		Engine.Step();
		for (int i = 0; i < 3; i++) GameObject.Find("SceneChanger").SendMessage("ButtonClicked");
		Engine.Step();
		Assert.Equal(1, Engine.scene);
		GameObject.Find("SceneChanger").SendMessage("ButtonClicked");
		Engine.Step();
		Assert.Equal(2, Engine.scene);
	}

	[Fact]
	public void ConfirmButtonsFillWhileHeldAndEmptyAfter() {
		Play.Load(1);
		Transform fill1 = GameObject.Find("ConfirmButtonP1Fill").transform, fill2 = GameObject.Find("ConfirmButtonP2Fill").transform;
		Vector2 button1 = new Vector2(512, 192), button2 = new Vector2(512, 576);
		Play.Frames(10, button1, new Vector2(512, 576 + 80));
		// Ten frames fill to 0.2, or 0.02 a frame, so a button is full after 50 held frames; the
		// second finger, 80 pixels above button 2, fills nothing.
		Assert.Equal(0.2f, fill1.localScale.x, 3);
		Assert.Equal(0f, fill2.localScale.x);
		Play.Frames(50, button1, button2);
		Assert.True(Play.Find<confirmButton>("ConfirmButtonP1").buttonFull);
		Assert.DoesNotContain("both buttons full", Play.Output);
		Play.Frames(10, button1, button2);
		Assert.Equal(1f, fill1.localScale.x);
		Assert.Contains("both buttons full", Play.Output);
		Play.Frames(10);
		// After release the fill drains only 0.002 a frame, leaving 0.98 ten frames on.
		Assert.Equal(0.98f, fill1.localScale.x, 3);
		Assert.False(Play.Find<confirmButton>("ConfirmButtonP1").buttonFull);
	}

	[Fact]
	public void TouchesGoToTheirPlayerAndEndAsTapOrHold() {
		Play.Load(1);
		Play.Frames(2, new Vector2(100, 383), new Vector2(100, 384));
		// Rows 383 and 384 straddle the middle of the 768-pixel screen: 383 goes to player 1 and
		// 384 to player 2.
		Assert.Equal(1, TouchInputManager.touches[0].player);
		Assert.Equal(2, TouchInputManager.touches[1].player);
		Assert.Contains("SendMessage OnTapBegan has no receiver!", Play.Output);
		Play.Touch(1, new Vector2(100, 383), new Vector2(100, 384));
		Assert.Contains("SendMessage OnTapEnded has no receiver!", Play.Output);
		Assert.DoesNotContain("OnHoldEnded", Play.Output);
		Assert.Empty(TouchInputManager.touches);
		// Three held frames end as a tap and thirteen as a hold; scene 1 has no receiver, so each
		// message is logged.
		Play.Touch(13, new Vector2(100, 100));
		Assert.Contains("SendMessage OnHoldEnded has no receiver!", Play.Output);

		int mark = Play.Output.Length;
		Vector2 button2 = new Vector2(512, 576);
		Play.Frames(20, new Vector2(512, 192), button2);
		Play.Frames(20, new Vector2(-1, -1), button2); // the first finger lifts, the second stays
		// Finger 1 has held button 2 for 40 frames, which at 0.02 a frame gives 0.8.
		Assert.Equal(0.8f, GameObject.Find("ConfirmButtonP2Fill").transform.localScale.x, 3);
		Engine.Step();
		Assert.Equal(2, Regex.Matches(Play.Output.Substring(mark), "OnHoldEnded").Count);
	}
}
