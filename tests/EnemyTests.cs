/*
 * Plays scene 2 to check how enemy waves scale with difficulty, how an enemy telegraphs and fires
 * a beat, how beats that get through cost hp until scene 3 loads, and how a tapped-back beat hurts
 * an enemy. Every test reloads scene 2, which reseeds Random with 3, so each one starts from the
 * same random state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests {
	static Enemy FirstEnemy() {
		Play.Until(() => EnemyManager.instance.enemies.Count > 0);
		return EnemyManager.instance.enemies[0].GetComponent<Enemy>();
	}

	static GameObject FiredBeat() {
		Play.Until(() => GameObject.FindWithTag("beat"));
		return GameObject.FindWithTag("beat");
	}

	[Fact]
	public void WavesGrowWhenNoEnemyIsLeft() {
		Play.Load(2);
		// Until returns the frames stepped before the condition held; 181 frames is just over
		// three seconds at 1/60 s a frame.
		Assert.Equal(181, Play.Until(() => EnemyManager.instance.enemies.Count > 0));
		Assert.Equal(1, EnemyManager.instance.difficulty);
		Play.Frames(150); // flown in and telegraphing: it dies before its first beat
		Assert.Null(GameObject.FindWithTag("beat"));
		EnemyManager.instance.enemies[0].SendMessage("OnHit", 100f);
		Play.Until(() => EnemyManager.instance.enemies.Count > 0);
		Assert.Equal(2, EnemyManager.instance.difficulty);
		Enemy first = EnemyManager.instance.enemies[0].GetComponent<Enemy>(), second = EnemyManager.instance.enemies[1].GetComponent<Enemy>();
		Assert.Equal(22f, first.damage);
		Assert.Equal(2.4f, first.bulletSpeed, 3);
		// Each later enemy of a wave waits one second longer to prepare: 3.8 then 4.8 here, and 2
		// + i at difficulty 40 below. The last argument is the number of decimal places compared.
		Assert.Equal(3.8f, first.prepareTime, 3);
		Assert.Equal(4.8f, second.prepareTime, 3);

		// Emptying the list and calling Spwan directly reaches difficulty 40 without playing forty
		// waves, and leaves indexes 0 to 9 to the new enemies.
		EnemyManager.instance.enemies.Clear();
		EnemyManager.instance.difficulty = 40;
		EnemyManager.instance.Spwan();
		Dictionary<string, (float, float)> capped = new Dictionary<string, (float, float)> {
			["Enemy(Clone)"] = (30, 8), ["RocketEnemy(Clone)"] = (60, 4), ["BigRocketEnemy(Clone)"] = (100, 3)
		};
		Assert.Equal(10, EnemyManager.instance.enemies.Count);
		for (int i = 0; i < 10; i++) {
			Enemy enemy = EnemyManager.instance.enemies[i].GetComponent<Enemy>();
			Assert.Equal(capped[enemy.gameObject.name], (enemy.damage, enemy.bulletSpeed));
			Assert.Equal(2f + i, enemy.prepareTime);
		}
	}

	[Fact]
	public void EnemyFliesInTelegraphsAndFires() {
		Play.Load(2);
		Enemy enemy = FirstEnemy();
		Play.Until(() => GameObject.Find("AttackTelegraph(Clone)"));
		Vector3 at = enemy.transform.position;
		Assert.True(System.Math.Abs(at.x) <= 3 && System.Math.Abs(at.y) <= 2);
		AttackTelegraphRing ring = Play.Find<AttackTelegraphRing>("AttackTelegraph(Clone)");
		Assert.True(ring.isPlaying);
		Transform circle = ring.transform.FindChild("Ring"), marker = ring.transform.FindChild("Marker");
		Assert.Equal(3f, circle.localScale.x, 1);
		Assert.Equal(at.y, marker.position.y, 3);

		GameObject beat = FiredBeat();
		Assert.False(ring.isPlaying);
		Assert.Equal(0f, circle.localScale.x, 3);
		Assert.Equal(at.y - 0.97f, marker.position.y, 3);
		ParticleSystem particles = ring.GetComponent<ParticleSystem>();
		Assert.Equal((1f, 0f, 0f), (particles.startColor.r, particles.startColor.g, particles.startColor.b));
		Assert.True(particles.isPlaying);
		Assert.Equal(enemy.bulletSpeed, beat.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
		Assert.Contains("sound DamageOrHit2", Play.Output);
		Vector3 from = beat.transform.position;
		Engine.Step();
		// Physics adds velocity times 1/60 each Step, so one frame moves the beat bulletSpeed /
		// 60; a bulletSpeed of 2.4 gives 0.04 units.
		Assert.Equal(enemy.bulletSpeed / 60, (beat.transform.position - from).magnitude, 3);

		RecycleMan.instance.RecycleDestory(beat);
		Engine.Step();
		AttackTelegraphRing again = Engine.objects.Find(g => g.GetComponent<AttackTelegraphRing>() is AttackTelegraphRing r && r.isPlaying).GetComponent<AttackTelegraphRing>();
		Assert.NotSame(ring, again);
		Assert.Equal(3f, again.time);
	}

	[Fact]
	public void BeatsPastAPlayersLineTakeHpUntilTheGameIsOver() {
		Play.Load(2);
		GameObject beat = FiredBeat();
		Play.Until(() => Gamemanager.instance.hp < 200);
		// One beat past the line takes hp from 200 to 179, a loss of 21, and the beat ends
		// switched off beyond |y| = 3.
		Assert.Equal(179f, Gamemanager.instance.hp);
		Assert.False(beat.activeSelf);
		Assert.True(System.Math.Abs(beat.transform.position.y) > 3);

		beat = FiredBeat();
		beat.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Assert.InRange(Play.Until(() => !beat.activeSelf), 179, 181);
		Assert.Equal(179f, Gamemanager.instance.hp);

		Gamemanager.instance.hp = 1;
		Play.Until(() => Engine.scene == 3);
	}

	[Fact]
	public void KnockedBackBeatHurtsTheEnemy() {
		Play.Load(2);
		GameObject beat = FiredBeat();
		Enemy enemy = EnemyManager.instance.enemies[0].GetComponent<Enemy>();
		// side is -1 when the enemy is above y = 0 and 1 below it, so the beat sits 1.5 units from
		// the enemy toward the middle, moving away at 2 units a second.
		float side = enemy.transform.position.y > 0 ? -1 : 1;
		beat.transform.position = enemy.transform.position + new Vector3(0, 1.5f * side);
		beat.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 2 * side);
		// ScreenPoint gives 512 + 76.8x, 384 + 76.8y, which is 768 pixels over 10 units for a
		// camera at the origin. The one-frame tap lands 0.3 units past the beat and reverses its
		// vertical velocity.
		Play.Touch(1, Play.ScreenPoint(enemy.transform.position + new Vector3(0, 1.8f * side)));
		Assert.Equal(-2 * side, beat.GetComponent<Rigidbody2D>().velocity.y);
		Play.Until(() => enemy.health < enemy.maxHealth);
		Assert.Equal(19f, enemy.health);
		Assert.Equal(21, Gamemanager.instance.score);
		Assert.Contains("sound DamageOrHit3", Play.Output);
		Assert.True(GameObject.Find("HitEffect(Clone)"));
		Engine.Step();
		Assert.Equal(19, enemy.GetComponentInChildren<EnergyBar>().valueCurrent);
		Assert.Equal("21", Play.Find<UnityEngine.UI.Text>("Score").text);

		enemy.gameObject.SendMessage("OnHit", 30f);
		Assert.Contains("sound Explosion3", Play.Output);
		Assert.Empty(EnemyManager.instance.enemies);
		Assert.Equal(61, Gamemanager.instance.score);
		Assert.False(beat.activeSelf);
		Assert.True(GameObject.Find("Explosion(Clone)"));
		Engine.Step();
		// Destroy only queues the removal for the end of the frame; after that Step the object is
		// gone, so the overloaded == reports it equal to null.
		Assert.True(enemy == null);
	}
}
