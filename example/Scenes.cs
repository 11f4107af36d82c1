// Unity's part: the build's scenes 0-4, made in code as the editor's scene files would hold them.
// Plain objects stand where the art was.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register fills Engine.scenes with one builder per scene index. A builder only creates objects
/// and wires fields, so Program calls Register before Engine.Load picks an index.
/// </summary>
public static class Scenes {
	public static void Register() {
		// Scenes 0 and 3 are each a single TapToScene: scene 0 leads to the menu (1), and scene 3
		// leads back to 0.
		Engine.scenes[0] = () => Make("TapToScene").AddComponent<TapToScene>().sceneNum = 1;
		Engine.scenes[1] = Menu;
		Engine.scenes[2] = Game;
		Engine.scenes[3] = () => Make("TapToScene").AddComponent<TapToScene>().sceneNum = 0;
		Engine.scenes[4] = BeatMemory;
	}

	/// <summary>
	/// The new Vector3 gets z 0, so every object made here sits on the z = 0 plane unless its z is
	/// changed later.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y);
		if (parent) g.transform.SetParent(parent.transform);
		return g;
	}

	static void Collider(GameObject g, float width, float height, bool trigger) {
		Collider2D c = g.AddComponent<Collider2D>();
		c.size = new Vector2(width, height);
		c.isTrigger = trigger;
	}

	static Camera MainCamera() {
		GameObject g = Make("Main Camera");
		// Moved to z = -10, the camera sits in front of the z = 0 plane that every other object is
		// placed on.
		g.transform.position = new Vector3(0, 0, -10);
		return g.AddComponent<Camera>();
	}

	static void Menu() {
		Camera cam = MainCamera();
		GameObject input = Make("TouchInputManager");
		// In the menu the touch manager targets its own object, while Game and BeatMemory point it
		// at their controller.
		input.AddComponent<TouchInputManager>().targetGameObject = input;
		ConfirmButtonManager manager = Make("ConfirmButtonManager").AddComponent<ConfirmButtonManager>();
		// Player 1's button sits below the centre at y -2.5 and player 2's above it at 2.5,
		// matching the players' sides in Game and BeatMemory.
		manager.p1confirm = ConfirmButton("ConfirmButtonP1", -2.5f, cam);
		manager.p2confirm = ConfirmButton("ConfirmButtonP2", 2.5f, cam);
		// The menu's SceneChanger is set to scene 2, the Game builder.
		Make("SceneChanger").AddComponent<SceneChanger>().sceneNum = 2;
	}

	static confirmButton ConfirmButton(string name, float y, Camera cam) {
		GameObject g = Make(name, 0, y);
		confirmButton button = g.AddComponent<confirmButton>();
		// The fill is a child made at the button's own position.
		button.buttonFill = Make(name + "Fill", 0, y, g);
		button.cam = cam;
		return button;
	}

	static void Game() {
		Camera cam = MainCamera();
		Make("RecycleMan").AddComponent<RecycleMan>();
		GameObject sound = Make("AudioManager");
		sound.AddComponent<AudioSource>();
		AudioManager audio = sound.AddComponent<AudioManager>();
		// Each clip carries only a name, so the manager's list holds these four names in this
		// order.
		foreach (string clip in new[] { "BackgroundMusic_Sprint", "DamageOrHit2", "DamageOrHit3", "Explosion3" })
			audio.audios.Add(new AudioClip { name = clip });

		Gamemanager manager = Make("Gamemanager").AddComponent<Gamemanager>();
		// Player 1's bar is at the bottom (y -4.5) and player 2's at the top (4.5), with health on
		// the left (x -6) and score on the right (x 6).
		manager.enegy_bar_p1 = Make("EnergyBarP1", 0, -4.5f).AddComponent<EnergyBar>();
		manager.enegy_bar_p2 = Make("EnergyBarP2", 0, 4.5f).AddComponent<EnergyBar>();
		manager.hp_bar = Make("HpBar", -6, 0).AddComponent<EnergyBar>();
		manager.score_txt = Make("Score", 6, 0).AddComponent<Text>();
		// Prefabs come from Engine.Asset and get their components and colliders added here, once,
		// while the scene builds.
		manager.starPrefab = Engine.Asset("HealthStar");
		manager.starPrefab.AddComponent<healthStar>();
		Collider(manager.starPrefab, 1, 1, true);

		EnemyManager enemies = Make("EnemyManager").AddComponent<EnemyManager>();
		GameObject telegraph = Engine.Asset("AttackTelegraph");
		telegraph.AddComponent<AttackTelegraphRing>();
		telegraph.AddComponent<ParticleSystem>();
		Make("Ring", 0, 0, telegraph);
		Make("Marker", 0, 0, telegraph);
		GameObject hit = Engine.Asset("HitEffect"), explosion = Engine.Asset("Explosion");
		// The plain enemy gets the "Beat" bullet, and both rocket enemies share one "RocketBeat"
		// prefab while differing only in health (60 and 100).
		GameObject beat = Beat("Beat", Bullet.bulletType.normal), rocket = Beat("RocketBeat", Bullet.bulletType.rocket);
		enemies.prefabs.Add(Enemy("Enemy", 40, beat, telegraph, hit, explosion));
		enemies.prefabs.Add(Enemy("RocketEnemy", 60, rocket, telegraph, hit, explosion));
		enemies.prefabs.Add(Enemy("BigRocketEnemy", 100, rocket, telegraph, hit, explosion));

		GameController2 controller = Make("GameController").AddComponent<GameController2>();
		controller.touchColliderPrefab = Engine.Asset("TouchCollider");
		controller.touchColliderPrefab.tag = "TouchCollider";
		// Touch colliders are solid 1.5 by 1.5 boxes tagged "TouchCollider", unlike the trigger
		// boxes on enemies and stars.
		Collider(controller.touchColliderPrefab, 1.5f, 1.5f, false);
		controller.touchEffect = Engine.Asset("TouchEffect");
		controller.cam = cam;
		Make("TouchInputManager").AddComponent<TouchInputManager>().targetGameObject = controller.gameObject;
		// Player1, Player2 and Entry are bare markers here: a name, a position and, for Entry, a
		// tag.
		Make("Player1", 0, -4);
		Make("Player2", 0, 4);
		Make("Entry").tag = "Entry";
	}

	/// <summary>
	/// The effect asset name is the bullet's name plus "Effect", for example "RocketBeat" gives
	/// "RocketBeatEffect". Every bullet is tagged "beat" and gets a Rigidbody2D and a solid 0.2
	/// square collider.
	/// </summary>
	static GameObject Beat(string name, Bullet.bulletType type) {
		GameObject g = Engine.Asset(name);
		g.tag = "beat";
		Bullet bullet = g.AddComponent<Bullet>();
		bullet.myType = type;
		bullet.effect = Engine.Asset(name + "Effect");
		g.AddComponent<Rigidbody2D>();
		Collider(g, 0.2f, 0.2f, false);
		return g;
	}

	/// <summary>
	/// An enemy gets a 1 by 1 trigger collider and an EnergyBar child 0.7 above it, named after the
	/// enemy, for example "RocketEnemyHpBar". That bar is not assigned to any Enemy field here.
	/// </summary>
	static GameObject Enemy(string name, float health, GameObject beat, GameObject telegraph, GameObject hit, GameObject explosion) {
		GameObject g = Engine.Asset(name);
		Enemy enemy = g.AddComponent<Enemy>();
		enemy.maxHealth = health;
		enemy.beatPrefab = beat;
		enemy.attackIndicator = telegraph;
		enemy.onHitEffect = hit;
		enemy.destoryEffect = explosion;
		Collider(g, 1, 1, true);
		Make(name + "HpBar", 0, 0.7f, g).AddComponent<EnergyBar>();
		return g;
	}

	static void BeatMemory() {
		Make("RecycleMan").AddComponent<RecycleMan>();
		GameObject controller = Make("GameController");
		mainGameController game = controller.AddComponent<mainGameController>();
		// mainGameController and GameController sit on the same object, and that object is also
		// the touch manager's target.
		controller.AddComponent<GameController>();
		Make("TouchInputManager").AddComponent<TouchInputManager>().targetGameObject = controller;
		game.beat = Engine.Asset("Beat");
		game.beat.tag = "beat";
		game.beat.AddComponent<BeatScript>();
		Collider(game.beat, 0.2f, 0.2f, false);
		// Players are numbered 1 and 2, facing each other at y -2.5 and 2.5, each with a 6 by 1
		// trigger strip.
		game.player1 = Player("Player1", 1, -2.5f);
		game.player2 = Player("Player2", 2, 2.5f);
		game.light = Make("Light", 0, -2.5f);
		game.check = Make("Check", -3, 0);
		game.cross = Make("Cross", 3, 0);
		foreach (GameObject sign in new[] { game.check, game.cross }) {
			sign.AddComponent<FadeOut>();
			// The check and cross signs start at scale zero.
			sign.transform.localScale = Vector3.zero;
		}
		// Player 1 uses A and D, and player 2 uses the left and right arrows.
		game.player1Left = KeyCode.A;
		game.player1Right = KeyCode.D;
		game.player2Left = KeyCode.LeftArrow;
		game.player2Right = KeyCode.RightArrow;
	}

	static GameObject Player(string name, int number, float y) {
		GameObject g = Make(name, 0, y);
		g.AddComponent<Player>().player = number;
		Collider(g, 6, 1, true);
		return g;
	}
}
