// Jobs 5, 6, 12, 13, 15, 16 and 18 in the tank missions: taps, the cannon and rockets, the turret and hull
// buttons, the enemy vehicles and tanks, reinforcements and the level start. The tests do the host's part only.
using UnityEngine;
using Xunit;

public class TankTests : Play
{
	/// <summary>A player's shot reaching the unit.</summary>
	static void Hit (string unit)
	{
		// The sphere is tagged "PlayerBullet" and placed at the unit's current position, so the
		// game treats it as a player shot landing on that unit. The test never destroys it.
		var shot = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		shot.tag = "PlayerBullet";
		shot.transform.position = Find (unit).transform.position;
	}

	/// <summary>
	/// Loads level n and waits just past its dark start: 5.1 s on level 1, 10.1 s otherwise. The
	/// theory at the end shows that level 1 reveals at 5 s and level 2 at 10 s.
	/// </summary>
	void Level (int n)
	{
		Host.Load (n);
		Type (n == 1 ? "wait 5.1" : "wait 10.1");
	}

	[Fact]
	public void SingleTapMovesDoubleTapTargetsAndTheCannonFiresEveryTwoAndAHalfSeconds ()
	{
		Level (1);
		// The tap is followed by 0.5 s for the move. Tapping at x 430 leads to (30, 0, 30), and
		// tapping at x 470 later leads to (70, 0, 30), so a 40-pixel step along x moves the target
		// 40 units in x.
		Type ("tap 430 270", "wait 0.5");
		Assert.Equal (new Vector3 (30, 0, 30), Memory ("PlayerTank").GetItem<Vector3> ("Position"));
		Assert.Equal (new Vector3 (30, 0, 30), Find ("TapLocationForMove").transform.position);
		Assert.Equal (1, Get<UISprite> ("MoveLocationIndicator").alpha);
		// Two taps on the same point count as a double tap. It sets a fire target instead of
		// moving the tank.
		Type ("tap 420 300", "tap 420 300");
		// Polls in 0.04 s steps until the first rocket exists, so the later waits are timed from
		// that shot.
		while (Count ("Rocket(Clone)") == 0)
			Type ("wait 0.04");
		Assert.Equal (new Vector3 (20, 1, 60), Find ("TapLocationForFire").transform.position);
		Assert.Equal (1, Get<UISprite> ("FireLocationIndicator").alpha);
		Assert.Equal ("CannonAnimation", Get<Animation> ("Cannon").playing);
		Assert.Equal (1, Count ("CannonSmoke(Clone)"));
		Type ("wait 0.2");
		// The object named "Sphere" is tagged "Cube", has its renderer off and shares the rocket's
		// position. It is gone by 2.1 s after the shot.
		var mark = Find ("Sphere");
		Assert.Equal ("Cube", mark.tag);
		Assert.False (mark.renderer.enabled);
		Assert.Equal (mark.transform.position, Find ("Rocket(Clone)").transform.position);
		Type ("wait 1.9");
		// A destroyed Unity object compares as false, so this checks that the mark was removed.
		Assert.False (mark);
		Assert.Equal (0, Count ("CannonSmoke(Clone)"));
		Assert.Equal (1, Count ("Rocket(Clone)"));
		// 0.2 + 1.9 + 0.5 = 2.6 s after the first rocket, just past the 2.5 s reload, so exactly
		// one more rocket has spawned.
		Type ("wait 0.5");
		Assert.Equal (2, Count ("Rocket(Clone)"));
		// Precision 0 rounds both values to whole degrees, so 18.4 only has to match 18.
		Assert.Equal (18.4, Heading ("CannonTower"), 0);
		Object.Destroy (Find ("Enemy1"));
		Type ("wait 0.1", "tap 470 270", "wait 0.5");
		Assert.Equal (new Vector3 (70, 0, 30), Memory ("PlayerTank").GetItem<Vector3> ("Position"));
	}

	[Fact]
	public void TargetBeyondTheCannonsRangeIsAimedAtButNotFiredOn ()
	{
		Level (1);
		// A double tap at (460, 360) still turns the turret to about 27 degrees, but after 2 s no
		// rocket has been fired.
		Type ("tap 460 360", "tap 460 360", "wait 2");
		Assert.Equal (26.6, Heading ("CannonTower"), 0);
		Assert.Equal (0, Count ("Rocket(Clone)"));
	}

	[Fact]
	public void RocketsButtonLaunchesFourFastRocketsOnceAnEnemyIsTargeted ()
	{
		Level (1);
		// Clicking Fire with no target spawns nothing. Only after the double tap at (420, 300)
		// does Fire give four rockets.
		Type ("click Fire", "wait 1");
		Assert.Equal (0, Count ("FastRocket(Clone)"));
		Type ("tap 420 300", "tap 420 300", "click Fire", "wait 6");
		Assert.Equal (4, Count ("FastRocket(Clone)"));
		// Every fast rocket ends at (20, 1, 60), the same fire location that the double tap at
		// (420, 300) produced in the first test.
		Assert.All (Host.Scene, g => Assert.True (g.name != "FastRocket(Clone)" || g.transform.position == new Vector3 (20, 1, 60)));
	}

	[Fact]
	public void TurretAndHullTurnWhileTheirButtonsAreHeld ()
	{
		Level (1);
		// Holding TowerLeft for 1 s turns the turret to -31 degrees. Releasing it keeps that
		// heading and stops the turret's audio.
		Type ("hold TowerLeft", "wait 1");
		Assert.Equal (-31, Heading ("CannonTower"), 0);
		Assert.True (Get<AudioSource> ("CannonTower").isPlaying);
		Type ("release TowerLeft", "wait 1");
		Assert.Equal (-31, Heading ("CannonTower"), 0);
		Assert.False (Get<AudioSource> ("CannonTower").isPlaying);
		// 1 s of TurnRight and then 0.5 s of TurnLeft leave the hull at -15 degrees.
		Type ("hold TurnRight", "wait 1", "release TurnRight", "hold TurnLeft", "wait 0.5", "release TurnLeft");
		Assert.Equal (-15, Heading ("PlayerTank"), 0);
	}

	[Fact]
	public void VehicleInRangeTurnsItsGunAndFiresAndItsBigEyeTracksTheTank ()
	{
		Level (1);
		// The range and big-eye flags are set directly, with no tank movement.
		Get<VehicleSystem> ("Jeep").IsPlayerInRange = true;
		Get<VehicleSystem> ("Jeep").playerInBigEye = true;
		Type ("wait 2");
		Assert.Equal (135, Heading ("VehicleGun"), 0);
		Assert.True (Get<AudioSource> ("Jeep").isPlaying);
		// The field name "targetPoistion" is read exactly as spelled.
		Assert.Equal (new Vector3 (0, 1, 0), Memory ("Jeep").GetItem<Vector3> ("targetPoistion"));
	}

	[Fact]
	public void HitVehicleFiresOnlyWithin100 ()
	{
		Level (1);
		// A hit alone does not start firing while the tank is at its start point. Moving the tank
		// to (-40, 1, 40) starts it within 0.1 s.
		Hit ("Jeep");
		Type ("wait 1");
		Assert.False (Get<AudioSource> ("Jeep").isPlaying);
		Place ("PlayerTank", -40, 1, 40);
		Type ("wait 0.1");
		Assert.True (Get<AudioSource> ("Jeep").isPlaying);
	}

	[Fact]
	public void EnemyTankInRangeFiresRocketsAtThePlayerEveryTwoAndAHalfSeconds ()
	{
		Level (2);
		Get<EnemyTankActiveOnHit> ("EnemyTank1").IsPlayerInRange = true;
		Type ("wait 0.5");
		Assert.Equal (1, Count ("EnemyRocket(Clone)"));
		Assert.Equal ("CannonAnimation", Get<Animation> ("Turret").playing);
		Assert.Equal (new Vector3 (0, 1, 0), Find ("EnemyRocket(Clone)").transform.position);
		Type ("wait 2.1");
		Assert.Equal (2, Count ("EnemyRocket(Clone)"));
	}

	[Fact]
	public void EnemyTankHitFromAfarTurnsAndChases ()
	{
		Level (2);
		Hit ("EnemyTank2");
		Type ("wait 2");
		// Child index 1 of EnemyTank2 turns to about -149 degrees within 2 s of the hit.
		Assert.Equal (-149, Heading (Find ("EnemyTank2").transform.GetChild (1)), 0);
		Assert.Equal (new Vector3 (-250, 1, -250), Memory ("EnemyTank2").GetItem<Vector3> ("EnemyTankPosition"));
	}

	[Fact]
	public void OnlyThePlayerEndsTheFirstTankMissionAtTheDestination ()
	{
		Level (1);
		// With 8 kills recorded, Enemy1 is placed at (0, 1, 400). The Levels pref must then read 1
		// and the Map must be active.
		Get<MissionDestination> ("CompletionPoint").enemyKilled = 8;
		Place ("Enemy1", 0, 1, 400);
		Type ("wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Levels"));
		Assert.True (Find ("Map").activeSelf);
	}

	/// <summary>
	/// With 6 kills, one special enemy appears by 5.1 s and five have appeared 30 s later. With 5
	/// kills, none appear.
	/// </summary>
	[Theory]
	[InlineData (6, 5)]
	[InlineData (5, 0)]
	public void ReinforcementsComeFiveSecondsApartAfterMoreThanFiveKills (int kills, int comes)
	{
		Level (1);
		Get<MissionDestination> ("CompletionPoint").enemyKilled = kills;
		Type ("wait 5.1");
		Assert.Equal (comes > 0 ? 1 : 0, Count ("SpecialEnemy(Clone)"));
		Type ("wait 30");
		Assert.Equal (comes, Count ("SpecialEnemy(Clone)"));
	}

	[Fact]
	public void SecurityLightOnTheFirstTankLevelSendsUpToFiveAlertSoldiers ()
	{
		Level (1);
		Get<SecurityLight> ("SecurityLight").playerinSight = true;
		Type ("wait 40");
		// After 40 s of sight there are exactly five soldiers, and the first one found is at (50,
		// 1, 100).
		Assert.Equal (5, Count ("AlertSoldier(Clone)"));
		Assert.Equal (new Vector3 (50, 1, 100), Find ("AlertSoldier(Clone)").transform.position);
	}

	[Theory]
	[InlineData (1, 5)]
	[InlineData (2, 10)]
	public void LevelStartKeepsTheScreenDarkThenShowsTheLevel (int level, float seconds)
	{
		Host.Load (level);
		// Level 1 is checked at 4.8 s and then at 5.1 s. Level 2 is checked at 9.8 s and then at
		// 10.1 s, on both sides of the reveal.
		Type ($"wait {seconds - 0.2}");
		Assert.False (Find ("Enemies").activeSelf);
		Assert.False (Find ("PlayerHealth").activeSelf);
		Assert.Equal (1, Get<UISprite> ("DarkSprite").alpha);
		Assert.False (Get<VCAnalogJoystickNgui> ("Joystick").visibleWhenNotActive);
		Assert.False (Get<UISprite> ("Fire").enabled);
		// The fire indicator is hidden during the dark start on level 1 but fully visible on level
		// 2.
		Assert.Equal (level == 1 ? 0 : 1, Get<UISprite> ("FireLocationIndicator").alpha);
		Type ("wait 0.3");
		Assert.True (Find ("Enemies").activeSelf);
		Assert.True (Find ("PlayerHealth").activeSelf);
		Assert.True (Get<AudioSource> ("SecurityLight").isPlaying);
		Assert.True (Get<AudioSource> ("LevelStart").isPlaying);
		Assert.False (Get<TweenAlpha> ("DarkSprite").forward);
		Assert.False (Get<UILabel> ("LoadingLabel").enabled);
		Assert.True (Get<UISprite> ("Pause").enabled);
		Assert.True (Get<UISprite> ("Fire").enabled);
		Assert.True (Get<VCAnalogJoystickNgui> ("Joystick").visibleWhenNotActive);
		// The splash tween is only checked on level 2.
		if (level == 2)
			Assert.False (Get<TweenAlpha> ("Splash").forward);
	}
}
