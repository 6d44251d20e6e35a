/*
 * Tests powerup drops and their effects through the shared Harness. Each test starts a game with
 * NewGame, spawns enemies or catches powerups, advances time with Engine.Frame or Engine.Run, and
 * then checks tagged objects, lives, score, laser level and screen text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerupTests : Harness
{
	[Fact]
	public void KilledEnemiesDropAPowerupByTheirChanceTimesTheDifficultyOnce()
	{
		NewGame("Easy");
		float[] chances = { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0, 1 };
		// The index minus 3 spreads the seven enemies from x = -3 to x = 3 in one row at y = 1.
		GameObject[] enemies = chances.Select((chance, i) => Spawn(GameState.GetInstance().enemyPrefabs[0], i - 3, 1)).ToArray();
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].GetComponent<PowerupDropBehavior>().dropChance = chances[i];
			// The second hit lands on an enemy that is already dead, so a second powerup here
			// would break the count of five.
			enemies[i].SendMessage("TakeDamage", i < 6 ? 100 : 0);
			enemies[i].SendMessage("TakeDamage", i < 6 ? 100 : 0);
		}
		// This chance-1 enemy took zero damage and dies through Die(false), so the five-drop count
		// requires it not to drop.
		enemies[6].SendMessage("Die", false);
		Engine.Frame();
		// The five 0.5-chance kills must all drop on Easy, and the zero-chance kill never does.
		Assert.Equal(5, Tagged("Powerup").Length);
		// Powerups that nobody catches must disappear within five seconds.
		Engine.Run(5);
		Assert.Empty(Tagged("Powerup"));
	}

	[Fact]
	public void ExtraLivesUpgradesAndDronesGivePointsOnceAtTheirCap()
	{
		GameState state = NewGame();
		// Lives rise by one per catch from 4 to 9; the seventh catch, at the cap, gives 25000
		// points instead.
		for (int i = 4; i <= 9; i++)
		{
			Catch<ExtraLivesPowerup>();
			Assert.Equal(i, state.playerLivesCount);
		}
		Catch<ExtraLivesPowerup>();
		Assert.Equal(9, state.playerLivesCount);
		Assert.Equal(25000, state.score);
		Assert.Contains("+25000", Screen);

		WeaponSystem weapons = Ship.GetComponent<WeaponSystem>();
		for (int i = 2; i <= 9; i++)
		{
			Catch<WeaponUpgradePowerup>();
			Assert.Equal((uint)i, weapons.laserLevel);
		}
		Catch<WeaponUpgradePowerup>();
		// Catching an upgrade at laser level 9 adds 1000 points.
		Assert.Equal(25000 + 2 * 500, state.score);

		for (int i = 1; i <= 4; i++)
		{
			Catch<DronePowerup>();
			Assert.Equal(System.Math.Min(i, 3), Tagged("Drone").Length);
		}
		// The fourth drone, caught while three already exist, adds 1500 points, shown as "+1500".
		Assert.Equal(25000 + 2 * 500 + 3 * 500, state.score);
		Assert.Contains("+1500", Screen);
	}

	[Fact]
	public void TheBombDeals500DamageToVisibleEnemiesOnly()
	{
		NewGame();
		GameObject seen = Enemy(3, 0, 1);
		// Placed at y = 5, this enemy must not be hit and has to keep 40 health.
		GameObject unseen = Spawn(GameState.GetInstance().enemyPrefabs[3], 0, 5);
		Engine.Frame();
		Catch<BombPowerup>();
		Assert.True(seen == null);
		Assert.Equal(40, unseen.GetComponent<HealthBehavior>().currentHealth);
	}

	[Fact]
	public void DronesOrbitTheShipShootTheNearestEnemyRamEnemiesAndDieWithTheShip()
	{
		NewGame();
		GameObject target = Enemy(3, 2, 2.5f);
		Catch<DronePowerup>();
		GameObject drone = Tagged("Drone").Single();
		Vector3 start = drone.transform.position;
		Engine.Run(0.25f);
		Assert.NotEqual(start, drone.transform.position);
		// The drone orbits at a radius of about 0.4.
		Assert.InRange((drone.transform.position - Ship.transform.position).magnitude, 0.39f, 0.41f);

		while (Tagged("Laser").Length == 0) Engine.Frame();
		Vector3 aim = target.transform.position - drone.transform.position, velocity = Tagged("Laser")[0].rigidbody.velocity;
		// This is the cosine between the aim and the laser velocity in the x-y plane; 0.95 allows
		// roughly 18 degrees of error.
		Assert.InRange((aim.x * velocity.x + aim.y * velocity.y) / aim.magnitude / velocity.magnitude, 0.95f, 1.01f);

		GameState state = GameState.GetInstance();
		// Spawning an enemy on the drone must destroy both and add 250 points.
		GameObject rammed = Enemy(3, drone.transform.position.x, drone.transform.position.y);
		Engine.Frame();
		Assert.True(drone == null);
		Assert.True(rammed == null);
		Assert.Equal(250, state.score);

		Catch<DronePowerup>();
		Catch<DronePowerup>();
		Ship.SendMessage("Die", true);
		Engine.Frame();
		Assert.Empty(Tagged("Drone"));
	}
}
