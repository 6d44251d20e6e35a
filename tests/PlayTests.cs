/*
 * Plays short stretches of a game through the harness and checks movement, firing, damage,
 * scoring, respawning, game over, pausing and the audio toggles. Most steps hold keys or spawn
 * prefabs and then advance simulated time with Run or Frame. The timings, such as the respawn
 * delay and the multiplier cooldown, are checked with one value just under the limit and one just
 * over it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Harness
{
	[Fact]
	public void TheShipMovesInsideTheBoundsAndFiresTheLasersOfItsLevel()
	{
		NewGame();
		// The wave's enemies are replaced with one placed far above, so nothing hits the ship
		// while it moves.
		Enemy(3, 2.4f, 9);
		Engine.Hold(KeyCode.LeftArrow);
		Engine.Hold(KeyCode.W);
		Engine.Run(2);
		// Two seconds of holding keys is enough to push the ship into the bounds, where it stops.
		Assert.Equal(new Vector3(-2.5f, 3, 0), Ship.transform.position);
		Engine.Release(KeyCode.LeftArrow);
		Engine.Release(KeyCode.W);
		Engine.Hold(KeyCode.D);
		Engine.Hold(KeyCode.S);
		Engine.Run(2);
		Assert.Equal(new Vector3(2.5f, -3, 0), Ship.transform.position);

		WeaponSystem weapons = Ship.GetComponent<WeaponSystem>();
		// Laser levels 1, 2 and 3 fire 1, 3 and 5 lasers for each press.
		foreach (int shots in new[] { 1, 3, 5 })
		{
			int before = Tagged("Laser").Length;
			Press(KeyCode.Space);
			Assert.Equal(before + shots, Tagged("Laser").Length);
			weapons.ImproveWeapons();
			Engine.Run(0.3f);
		}
		Engine.Run(1);
		// Within a second every laser has flown off and been removed.
		Assert.Empty(Tagged("Laser"));
	}

	[Fact]
	public void LasersKillEnemiesForPointsTimesAMultiplierThatCoolsDown()
	{
		GameState state = NewGame("Hard");
		GameObject fighter = Enemy(0, 0, 0);
		Spawn(Ship.GetComponent<WeaponSystem>().laserPrefabs[0], 0, 0);
		Engine.Frame();
		// One laser hit takes 7 of the fighter's 20 health.
		Assert.Equal(20 - 7, fighter.GetComponent<HealthBehavior>().currentHealth);
		Assert.Empty(Tagged("Laser"));

		Engine.Hold(KeyCode.Space);
		while (fighter != null) Engine.Frame();
		Assert.Equal(100, state.score);
		// The first kill scores 100 at x1 and raises the multiplier to 2.
		Assert.Equal(2, state.scoreMultiplier);
		GameObject explosion = Tagged("DeathExplosion").Single();
		Vector2 frame = explosion.renderer.material.mainTextureOffset;
		Engine.Run(0.2f);
		Assert.NotEqual(frame, explosion.renderer.material.mainTextureOffset);

		fighter = Enemy(0, 0, 0);
		while (fighter != null) Engine.Frame();
		Engine.Release(KeyCode.Space);
		// The second kill counts double, which gives 200 and shows as "+200".
		Assert.Equal(100 + 2 * 100, state.score);
		Assert.Equal(3, state.scoreMultiplier);
		Assert.Contains("+200", Screen);
		// Hard's cooldown is 2 seconds, so the multiplier is still 3 at 1.9 seconds and has
		// dropped back to 1 at 2.1.
		Engine.Run(1.9f);
		Assert.Equal(3, state.scoreMultiplier);
		Engine.Run(0.2f);
		Assert.Equal(1, state.scoreMultiplier);
		// A destroyed object compares equal to null, so this shows the explosion has removed
		// itself.
		Assert.True(explosion == null);
	}

	[Fact]
	public void EnemiesFlyStraightOrZigzagAndShootAtTheShipOrInASpread()
	{
		NewGame();
		GameObject fighter = Enemy(0, 1, 2);
		Engine.Run(1);
		// The fighter flies straight down at about one unit per second, from y 2 to about 1, and x
		// does not change.
		Assert.Equal(1f, fighter.transform.position.x);
		Assert.InRange(fighter.transform.position.y, 0.9f, 1.1f);
		// Only clones made after this change get the acceleration. One second of it takes the
		// velocity from about -1 to about -2.
		GameState.GetInstance().enemyPrefabs[0].GetComponent<EnemyBehavior>().acceleration = new Vector3(0, -1, 0);
		fighter = Enemy(0, 1, 2);
		Engine.Run(1);
		Assert.InRange(fighter.rigidbody.velocity.y, -2.1f, -1.9f);

		GameObject zigzagger = Enemy(1, -2, 2);
		Engine.Run(0.5f);
		// The zigzagger first drifts right, and by four seconds it is heading left.
		Assert.True(zigzagger.rigidbody.velocity.x > 0);
		Engine.Run(3.5f);
		Assert.True(zigzagger.rigidbody.velocity.x < 0);

		Enemy(3, 0, 1);
		while (Tagged("EnemyShot").Length < 3) Engine.Frame();
		float[] sideways = Tagged("EnemyShot").Select(s => s.rigidbody.velocity.x).OrderBy(x => x).ToArray();
		// The spreader fires three shots: one to the left, one straight down and one to the right.
		Assert.True(sideways[0] < -0.1f && System.Math.Abs(sideways[1]) < 0.01f && sideways[2] > 0.1f);
		Assert.All(Tagged("EnemyShot"), s => Assert.True(s.rigidbody.velocity.y < 0));

		foreach (GameObject shot in Tagged("EnemyShot")) Object.Destroy(shot);
		GameObject gunner = Enemy(2, 2, 1);
		while (Tagged("EnemyShot").Length == 0) Engine.Frame();
		Vector3 aim = Ship.transform.position - gunner.transform.position, velocity = Tagged("EnemyShot")[0].rigidbody.velocity;
		// The cosine between the aim and the shot's velocity is close to 1, so the gunner fires
		// straight at the ship.
		Assert.InRange((aim.x * velocity.x + aim.y * velocity.y) / aim.magnitude / velocity.magnitude, 0.99f, 1.01f);
	}

	[Fact]
	public void EnemyShotsHurtTheShipByTheirDamageTimesTheDifficultyUnlessInvulnerable()
	{
		NewGame("Hard");
		GameObject shot = GameState.GetInstance().enemyPrefabs[2].GetComponent<EnemyShootAtPlayerBehavior>().ShotPrefab;
		HealthBehavior health = Ship.GetComponent<HealthBehavior>();
		Spawn(shot, 0, -2.5f);
		Engine.Frame();
		// The new ship is still invulnerable, so the first shot does no harm.
		Assert.Equal(100, health.currentHealth);
		Engine.Run(1.5f);
		Spawn(shot, 0, -2.5f);
		Engine.Frame();
		// 35 is the shot's damage times Hard's enemy multiplier of 1.4, which puts the shot's
		// damage at 25.
		Assert.Equal(100 - 35, health.currentHealth);
	}

	[Fact]
	public void ALostShipComesBackInvulnerableWithFewerLasersAndTheLastEndsTheGame()
	{
		GameState state = NewGame();
		GameObject ship = Ship;
		ship.GetComponent<WeaponSystem>().ImproveWeapons();
		ship.GetComponent<WeaponSystem>().ImproveWeapons();
		state.AddToScore(10);
		Engine.Run(1.6f);
		ship.SendMessage("TakeDamage", 100);
		ship.SendMessage("TakeDamage", 100);
		Engine.Frame();
		// Two lethal hits in one frame cost only one life, and losing the ship resets the
		// multiplier to 1.
		Assert.Equal(2, state.playerLivesCount);
		Assert.Equal(1, state.scoreMultiplier);
		Engine.Run(1.9f);
		// The respawn delay is 2 seconds, so no ship exists at 1.9 seconds, but one does at 2.1.
		Assert.Null(Ship);
		Engine.Run(0.2f);
		// Two upgrades took the ship from level 1 to 3; the lost ship costs one level.
		Assert.Equal(2u, Ship.GetComponent<WeaponSystem>().laserLevel);
		Engine.Frame();
		Assert.False(Ship.GetComponent<HealthBehavior>().CanTakeDamage());

		state.PlayerLostLife();
		Enemy(0, 0, 1);
		Ship.SendMessage("Die", true);
		Engine.Frame();
		Assert.True(state.IsGameOver);
		// Game over removes every enemy at once, but the level changes only after a short delay.
		Assert.Empty(Tagged("Enemy"));
		Assert.NotEmpty(Tagged("DeathExplosion"));
		Assert.Equal(Levels.mainGame, Engine.loadedLevel);
		Engine.Run(1);
		Assert.Equal(Levels.gameOver, Engine.loadedLevel);
		Assert.Null(Ship);
	}

	[Fact]
	public void EscapeOrF1PausesUntilResumedAndF5F6ToggleMusicAndSound()
	{
		NewGame();
		Assert.Contains("Score: 0\nMultiplier: x1\nLives: 3", Screen);
		Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Paused", Screen);
		Vector3 position = Tagged("Enemy")[0].transform.position;
		Engine.Run(1);
		// With timeScale at 0, a second of frames does not move the enemy.
		Assert.Equal(position, Tagged("Enemy")[0].transform.position);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Press(KeyCode.F1);
		Assert.Equal(0, Time.timeScale);
		Press(KeyCode.F1);
		Assert.Equal(1, Time.timeScale);

		Press(KeyCode.F5);
		Press(KeyCode.F6);
		Assert.False(GlobalOptions.singleton.enableMusic);
		Assert.False(GlobalOptions.singleton.enableSound);
		// Turning music off sets the game music's volume to 0.
		Assert.Equal(0, GameObject.FindGameObjectWithTag("MusicController").GetComponent<BossMusicManager>().normalGameMusic[0].volume);
		Press(KeyCode.F5);
		Assert.True(GlobalOptions.singleton.enableMusic);
	}
}
