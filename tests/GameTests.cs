/*
 * Plays scenes 2 and 4 to check what a tap costs and how energy refills, that sounds play by clip
 * name, that RecycleMan hands back inactive copies and recycles after a delay, and when the health
 * star comes and goes.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	[Fact]
	public void TapMakesAShockwaveForTenEnergy() {
		Play.Load(2);
		// World (2, -1) maps to pixel (665.6, 307.2), in the lower half of the screen, which goes
		// to player 1.
		Vector2 point = Play.ScreenPoint(new Vector3(2, -1));
		Play.Frames(1, point);
		Assert.Equal(90f, Gamemanager.instance.enegy_p1, 2);
		Assert.Equal(100f, Gamemanager.instance.enegy_p2);
		GameObject shockwave = GameObject.FindWithTag("TouchCollider");
		Assert.Equal(2f, shockwave.transform.position.x, 3);
		Assert.Equal(-1f, shockwave.transform.position.y, 3);
		Assert.Equal(5f, GameObject.Find("TouchEffect(Clone)").transform.position.z);
		Play.Touch(11, point);
		Assert.False(shockwave.activeSelf);
		// At the refill of 20 a second that the block below relies on, 10 energy takes 30 frames.
		Play.Frames(30);
		Assert.Equal(100f, Gamemanager.instance.enegy_p1);
		Assert.Equal(100, Play.Find<EnergyBar>("EnergyBarP1").valueCurrent);

		Gamemanager.instance.enegy_p2 = 10 - 20 * Time.deltaTime; // 10 when the tap lands, after the frame's refill
		Play.Touch(1, Play.ScreenPoint(new Vector3(0, 1)));
		Assert.Null(GameObject.FindWithTag("TouchCollider"));
		// Traced: the held frame refills to 10, and the tap spends nothing and makes no shockwave;
		// the lift frame refills again, to 10 + 20/60.
		Assert.Equal(10 + 20 * Time.deltaTime, Gamemanager.instance.enegy_p2, 3);
	}

	[Fact]
	public void MusicLoopsAndEffectsPlayOnceByName() {
		Play.Load(2);
		Engine.Step();
		Assert.Contains("sound BackgroundMusic_Sprint loop", Play.Output);
		AudioManager.instance.PlayAudioEffect("Explosion3");
		Assert.EndsWith("sound Explosion3\n", Play.Output);
		string before = Play.Output;
		AudioManager.instance.PlayAudioEffect("NoSuchClip");
		Assert.Equal(before, Play.Output);
	}

	[Fact]
	public void PoolReusesAnInactiveCopy() {
		Play.Load(4);
		GameObject prefab = Play.Find<mainGameController>("GameController").beat;
		GameObject first = RecycleMan.instance.RecycleInstantiate(prefab, Vector3.zero);
		RecycleMan.instance.RecycleDestory(first);
		Assert.False(first.activeSelf);
		GameObject second = RecycleMan.instance.RecycleInstantiate(prefab, new Vector3(1, 1));
		Assert.Same(first, second);
		Assert.True(second.activeSelf);
		Assert.Equal(1f, second.transform.position.x);
		Assert.NotSame(first, RecycleMan.instance.RecycleInstantiate(prefab, Vector3.zero));

		RecycleMan.instance.binPos = new GameObject("Bin").transform;
		RecycleMan.instance.binPos.position = new Vector3(0, -100);
		// 0.5 s is 30 frames, so the copy is still active after 29 and is switched off and moved
		// to the bin after the 30th.
		RecycleMan.instance.RecycleDestory(second, 0.5f);
		Play.Frames(29);
		Assert.True(second.activeSelf);
		Play.Frames(1);
		Assert.False(second.activeSelf);
		Assert.Equal(-100f, second.transform.position.y);
	}

	[Fact]
	public void HealthStarHealsWhenTouchedAndGoesWhenNot() {
		Play.Load(2);
		EnemyManager.instance.gameObject.SetActive(false);
		// 7201 frames is about two minutes, more than Until's default of 3000, hence the limit of
		// 7300.
		Assert.Equal(7201, Play.Until(() => GameObject.Find("HealthStar(Clone)"), 7300));
		GameObject star = GameObject.Find("HealthStar(Clone)");
		Assert.True(System.Math.Abs(star.transform.position.x) <= 3 && System.Math.Abs(star.transform.position.y) <= 2);
		Gamemanager.instance.hp = 180;
		Play.Touch(1, Play.ScreenPoint(star.transform.position));
		Assert.False(star.activeSelf);
		Assert.Equal(200f, Gamemanager.instance.hp);
		Assert.Equal(300, Gamemanager.instance.score);

		// Counted from the touch, the star returns after 2998 frames, about 50 s, and goes again
		// after about 1200 frames, 20 s, if not touched.
		Assert.Equal(3000 - 2, Play.Until(() => star.activeSelf));
		Assert.InRange(Play.Until(() => !star.activeSelf), 1199, 1201);
	}
}
