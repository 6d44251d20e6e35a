// The level contents: they stand in for the game's Unity scenes and prefabs (not written here), made
// from the game's own classes with their public fields set, and blank placeholder art named for what it shows.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Frame finds a level's builder by the name it is registered under, so these are the names
	/// LoadLevel must be given.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLevel(Levels.mainMenu, MainMenuLevel);
		Engine.RegisterLevel(Levels.mainGame, GameLevel);
		Engine.RegisterLevel(Levels.gameOver, GameOverLevel);
	}

	/// <summary>
	/// Adds the component and sets its fields at once; inside a level builder, which Engine's Build
	/// runs, waking waits until the builder returns, so Awake already sees these values.
	/// </summary>
	static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		T component = go.AddComponent<T>();
		if (set != null) set(component);
		return component;
	}

	// An object with a box of the given size; seen when it has a renderer, touched when it has a collider.
	static GameObject Thing(string name, string tag, float width, float height, bool prefab, Transform parent = null)
	{
		// A prefab is kept out of the scene and only cloned; any other object is part of the level
		// at once.
		GameObject go = prefab ? Engine.Prefab(name) : new GameObject(name);
		go.tag = tag;
		// The scale is the box: two 0.5 by 0.5 bodies overlap when their centres are less than 0.5
		// apart on both x and y.
		go.transform.localScale = new Vector3(width, height, 1);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// A square with a renderer and no collider, so it can be seen but never touched.
	/// </summary>
	static GameObject Picture(string name, float size, Transform parent = null)
	{
		GameObject go = Thing(name, "Untagged", size, size, false, parent);
		go.Add<Renderer>();
		return go;
	}

	/// <summary>
	/// Blank one-pixel art; only the name tells what it shows.
	/// </summary>
	static Texture2D Art(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	/// <summary>
	/// By default the source neither starts on waking nor loops.
	/// </summary>
	static AudioSource Sound(this GameObject go, AudioClip clip, bool playOnAwake = false, bool loop = false)
	{
		return go.Add<AudioSource>(s => { s.clip = clip; s.playOnAwake = playOnAwake; s.loop = loop; });
	}

	/// <summary>
	/// The length is what an audio source measures its play time against, to stop or start over.
	/// </summary>
	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	static GUISkin Skin(params string[] styles)
	{
		GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
		// Each name becomes a style of that name, in the order given, so customStyles[0] is the
		// first name.
		skin.customStyles = styles.Select(s => (GUIStyle)s).ToArray();
		return skin;
	}

	static void MainCamera()
	{
		// Tagged MainCamera so FindGameObjectWithTag finds it, as rendering and the point text
		// placement do.
		GameObject go = Thing("Main Camera", "MainCamera", 1, 1, false);
		go.transform.position = new Vector3(0, 0, -10);
		// An orthographic size of 3 lets the view reach 3 units above and below the camera,
		// matching the play area's -3 to 3 on y.
		go.Add<Camera>(c => c.orthographicSize = 3);
		go.Add<MyUI>();
	}

	static void MainMenuLevel()
	{
		MainCamera();
		GameObject extraLife = Picture("Extra Life", 0.4f);
		// Inactive, so its child pictures are inactive too, since a child is active in the
		// hierarchy only when its parents are.
		extraLife.SetActive(false);
		// The other three powerup pictures become children of Extra Life, in this order.
		GameObject[] below = new[] { "Upgrade Lasers", "Bomb", "Drone" }.Select(n => Picture(n, 0.4f, extraLife.transform)).ToArray();
		new GameObject("Main Menu").Add<MainMenu>(m =>
		{
			m.defaultSkin = Skin("heading");
			m.socialAreaLeft = 10;
			m.socialAreaTop = 700;
			m.socialAreaWidth = 300;
			m.socialAreaHeight = 60;
			m.facebookTexture = Art("facebook");
			m.twitterTexture = Art("twitter");
			m.websiteTexture = Art("website");
			m.howToPlayWidth = 200;
			m.howToPlayHeight = 300;
			m.powerupWidth = 300;
			m.powerupHeight = 450;
			m.powerupParent = extraLife;
			// The children are handed over in the order they were made.
			m.obj2ndFromTop = below[0];
			m.obj3rdFromTop = below[1];
			m.obj4thFromTop = below[2];
			m.HighScoreVerticalAdjustment = 50;
		});
	}

	static void GameOverLevel()
	{
		MainCamera();
		new GameObject("Game Over").Add<GameOverScore>(g =>
		{
			g.guiSkin = Skin("bigWords", "words");
			// bigWords is the same style object as the skin's first custom style, the one named
			// bigWords.
			g.bigWords = g.guiSkin.customStyles[0];
		});
	}

	static void GameLevel()
	{
		MainCamera();

		// one-shot sounds and the point text clear themselves once their sound has played
		GameObject OneShot(string name, AudioClip clip)
		{
			// Made as prefabs, so they act only when cloned.
			GameObject go = Thing(name, "Untagged", 1, 1, true);
			// Plays on waking only when there is a clip: the shot-hit object has none, so it
			// starts silent.
			go.Sound(clip, clip != null);
			go.Add<OneShotAudioSourceBehavior>();
			go.Add<AudioBehavior>(a => a.audioType = AudioBehavior.MyAudioType.Sound);
			return go;
		}
		GameObject collectSound = OneShot("Collect Sound", Clip("collect", 0.5f));
		GameObject shotHitSound = OneShot("Shot Hit Sound", null);
		GameObject pointText = OneShot("Point Text", Clip("points", 1f));
		// Clones of the point text get their GUIText set to the points, as WeaponUpgradePowerup
		// does with a plus sign and the value.
		pointText.Add<GUIText>();

		// The explosion is a tagged prefab whose sound plays on waking.
		GameObject explosion = Thing("Explosion", "DeathExplosion", 0.5f, 0.5f, true);
		explosion.Add<Renderer>();
		explosion.Sound(Clip("explosion", 1f), true);
		explosion.Add<AudioBehavior>(a => a.audioType = AudioBehavior.MyAudioType.Sound);
		explosion.Add<ExplosionAnimator>(x =>
		{
			x.xWidth = x.yWidth = 4;
			x.lastX = x.lastY = 3;
			x.leftToRight = x.bottomToTop = x.xThenY = true;
			x.timeBetweenFrames = 0.05f;
		});

		GameObject Body(string name, string tag, float width, float height, bool kinematic, Transform parent = null)
		{
			// Only a body without a parent is made as a prefab; a boss part is built as a plain
			// object under the boss.
			GameObject go = Thing(name, tag, width, height, parent == null, parent);
			go.Add<Collider>();
			go.Add<Renderer>();
			// Physics moves only non-kinematic bodies by their rigidbody velocity, so kinematic
			// ones stay put unless their own code moves them.
			go.Add<Rigidbody>(r => r.isKinematic = kinematic);
			return go;
		}
		void Explodes(GameObject go, float scale, params Vector3[] offsets)
		{
			go.Add<ExplodingEnemyBehavior>(x => { x.explosionPrefab = explosion; x.scale = scale; x.offsets = offsets; });
		}

		// Order matters: indices 0 to 3 get the four powerup behaviours below, matching the names
		// of the menu pictures.
		GameObject[] powerups = new[] { "Extra Life", "Upgrade Lasers", "Bomb", "Drone" }.Select(name => Body(name, "Powerup", 0.4f, 0.4f, false)).ToArray();
		powerups[0].Add<ExtraLivesPowerup>(p => { p.onPlayerCollectAudio = collectSound; p.deathPointText = pointText; });
		powerups[1].Add<WeaponUpgradePowerup>(p => { p.onPlayerCollectAudio = collectSound; p.deathPointText = pointText; });
		// The bomb alone gets no point text.
		powerups[2].Add<BombPowerup>(p => p.onPlayerCollectAudio = collectSound);
		powerups[3].Add<DronePowerup>(p => { p.onPlayerCollectAudio = collectSound; p.deathPointText = pointText; });

		GameObject enemyShot = Body("Enemy Shot", "EnemyShot", 0.12f, 0.12f, false);
		// This one shot prefab is shared by every enemy and boss gun below that shoots.
		enemyShot.Add<EnemyShotBehavior>(s => { s.speed = 3; s.damageAmount = 25; s.deathAudioPlayer = shotHitSound; s.onCollide = Clip("hit", 0.3f); });

		GameObject Enemy(string name, int health, int points, float speed)
		{
			GameObject go = Body(name, "Enemy", 0.5f, 0.5f, false);
			go.Sound(Clip("enemy shot", 0.2f));
			// Health starts at its maximum.
			go.Add<HealthBehavior>(h => h.maxHealth = h.initialHealth = health);
			// The velocity points straight down at the given speed, for example 1 unit a second
			// for a fighter.
			go.Add<EnemyBehavior>(e => { e.pointValue = points; e.deathPointText = pointText; e.velocity = new Vector3(0, -speed, 0); });
			Explodes(go, 0.5f, Vector3.zero);
			// Each kill that gives points drops one of the four powerups with chance 0.15 times
			// the difficulty and game modifiers: 15 in 100 when both are 1.
			go.Add<PowerupDropBehavior>(d => { d.powerupPrefabs = powerups; d.dropChance = 0.15f; });
			return go;
		}
		// Health, points and speed by kind: a fighter has 20 health, is worth 100 and moves at 1;
		// a spreader has 40, 250 and 0.5.
		GameObject fighter = Enemy("Fighter", 20, 100, 1f);
		GameObject zigzagger = Enemy("Zigzagger", 20, 150, 0.8f);
		zigzagger.Add<EnemyMovementZigzag>(z => z.sideToSideMagnitude = 1.5f);
		GameObject gunner = Enemy("Gunner", 30, 200, 0.6f);
		gunner.Add<EnemyShootAtPlayerBehavior>(s => { s.ShotPrefab = enemyShot; s.SecondsPerShot = 1.5f; s.randomStart = true; });
		GameObject spreader = Enemy("Spreader", 40, 250, 0.5f);
		spreader.Add<EnemyMultishotShootingBehavior>(s =>
		{
			s.ShotPrefab = enemyShot;
			s.SecondsPerShot = 2f;
			s.shotSources = new[] { EnemyShootingBehavior.ShotSource.Front, EnemyShootingBehavior.ShotSource.FrontLeft, EnemyShootingBehavior.ShotSource.FrontRight };
			// The two arrays have one entry per shot, three each.
			s.shotAngles = new[] { 0f, -25f, 25f };
		});

		// The boss: its body is hurt only once a wing is lost; a lost wing takes its gun and wakes the core cannon.
		GameObject boss = Body("Mothership", "Enemy", 2f, 1f, true);
		boss.Sound(Clip("enemy shot", 0.2f));
		boss.Add<HealthBehavior>(h => { h.maxHealth = h.initialHealth = 200; h.isDeathDependentParent = true; });
		boss.Add<EnemyBehavior>(e => { e.isBoss = true; e.pointValue = 5000; e.deathPointText = pointText; e.velocity = new Vector3(0, -0.5f, 0); });
		// Explodes with three offsets: the centre and 0.3 to either side.
		Explodes(boss, 1.5f, Vector3.zero, new Vector3(-0.3f, 0, 0), new Vector3(0.3f, 0, 0));
		boss.Add<HealthBar>(b => { b.fullTexture = Art("boss bar"); b.partialTexture = Art("boss health"); b.animationStartupLength = 1f; });
		// A drop chance of 1 gives a powerup on nearly every kill that gives points while both
		// multipliers are 1.
		boss.Add<PowerupDropBehavior>(d => { d.powerupPrefabs = powerups; d.dropChance = 1f; });
		GameObject coreCannon = Thing("Core Cannon", "Untagged", 0.3f, 0.3f, true, boss.transform);
		// Starts inactive, so its shooting does not run until something activates it; each wing's
		// ActionOnDeath names it.
		coreCannon.SetActive(false);
		coreCannon.Add<Renderer>();
		coreCannon.Sound(Clip("enemy shot", 0.2f));
		coreCannon.Add<EnemyMultishotShootingBehavior>(s =>
		{
			s.ShotPrefab = enemyShot;
			s.SecondsPerShot = 1.5f;
			// Both shots leave from the front, at -15 and 15 degrees.
			s.shotSources = new[] { EnemyShootingBehavior.ShotSource.Front, EnemyShootingBehavior.ShotSource.Front };
			s.shotAngles = new[] { -15f, 15f };
		});
		// Side -1 builds the left gun and wing, 1 the right: guns at x = -0.7 and 0.7, wings at
		// -1.4 and 1.4.
		foreach (float side in new[] { -1f, 1f })
		{
			GameObject gun = Thing(side < 0 ? "Left Gun" : "Right Gun", "Untagged", 0.2f, 0.2f, true, boss.transform);
			gun.transform.position = new Vector3(side * 0.7f, -0.4f, 0);
			gun.Add<Renderer>();
			gun.Sound(Clip("enemy shot", 0.2f));
			gun.Add<EnemyShootAtPlayerBehavior>(s => { s.ShotPrefab = enemyShot; s.SecondsPerShot = 2f; s.randomStart = true; });

			GameObject wing = Body(side < 0 ? "Left Wing" : "Right Wing", "Enemy", 0.8f, 0.6f, true, boss.transform);
			wing.transform.position = new Vector3(side * 1.4f, 0, 0);
			// Each wing has 150 health of its own, names the boss as its dependent parent and
			// passes 100 damage to it.
			wing.Add<HealthBehavior>(h => { h.maxHealth = h.initialHealth = 150; h.deathDependentParent = boss; h.damageToParentOnDeath = 100; });
			wing.Add<EnemyBehavior>(e => { e.isBoss = true; e.pointValue = 1000; e.deathPointText = pointText; });
			Explodes(wing, 1f, Vector3.zero);
			wing.Add<DestroyOtherOnDeath>(d => d.otherToDestroy = gun);
			wing.Add<ActionOnDeath>(a => a.toActivate = new[] { coreCannon });
		}

		GameObject[] lasers = new[] { "Laser", "Super Laser", "Mega Laser" }.Select((name, i) =>
		{
			// Index i widens each laser by 0.04 and doubles its damage: damage 10, 20 and 40,
			// widths 0.08, 0.12 and 0.16.
			GameObject go = Body(name, "Laser", 0.08f + 0.04f * i, 0.3f, false);
			go.Add<LaserShotBehavior>(l => { l.speed = 8; l.damage = 10 << i; });
			return go;
		}).ToArray();

		GameObject drone = Body("Drone", "Drone", 0.25f, 0.25f, true);
		drone.Add<HealthBehavior>(h => h.maxHealth = h.initialHealth = 50);
		drone.Add<DroneBehavior>();
		Explodes(drone, 0.5f, Vector3.zero);

		GameObject ship = Body("Ship", "Player", 0.5f, 0.5f, true);
		// The ship's audio source has no clip, so it never starts on its own.
		ship.Sound(null);
		ship.Add<AudioBehavior>(a => a.audioType = AudioBehavior.MyAudioType.Sound);
		ship.Add<HealthBehavior>(h => h.maxHealth = h.initialHealth = 100);
		// One sound per laser, named after it, in the same order as the laser prefabs.
		ship.Add<WeaponSystem>(w => { w.laserPrefabs = lasers; w.laserSounds = lasers.Select(l => Clip(l.name, 0.2f)).ToArray(); });
		ship.Add<DroneSystem>(d => d.dronePrefab = drone);
		ship.Add<PlayerBehavior>();
		Explodes(ship, 1f, Vector3.zero);

		GameObject controller = Thing("Game Controller", "GameController", 1, 1, false);
		controller.Add<GameState>(g =>
		{
			g.playerStartingLivesCount = 3;
			g.enemyPrefabs = new[] { fighter, zigzagger, gunner, spreader };
			g.enemyBosses = new[] { boss };
		});
		// PlayerSpawner places the ship at (0, -2.5) two seconds after there is none.
		controller.Add<PlayerSpawner>(s => s.playerPrefab = ship);
		controller.Add<InGameUI>();

		GameObject music = Thing("Music Controller", "MusicController", 1, 1, false);
		GameObject normalMusic = Thing("Normal Music", "Untagged", 1, 1, false, music.transform);
		// Both normal tracks start on waking and loop every 30 seconds; the second is muted, so
		// only the first is heard at first.
		AudioSource[] normal = new[] { "game music 1", "game music 2" }.Select(n => normalMusic.Sound(Clip(n, 30f), true, true)).ToArray();
		normal[1].mute = true;
		normalMusic.Add<MusicAlternator>(a => a.loopsUntilSwitch = 2);
		normalMusic.Add<AudioBehavior>(a => a.audioType = AudioBehavior.MyAudioType.Music);
		// The boss tracks loop but do not start on waking; they sit on the music parent itself.
		AudioSource[] bossMusic = new[] { "boss music 1", "boss music 2" }.Select(n => music.Sound(Clip(n, 40f), false, true)).ToArray();
		music.Add<AudioBehavior>(a => a.audioType = AudioBehavior.MyAudioType.Music);
		music.Add<BossMusicManager>(b => { b.normalGameMusic = normal; b.bossMusic = bossMusic; });
	}
}
