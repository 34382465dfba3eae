// Jobs 4, 10, 11, 14, 17, 18 and 19 in the soldier mission: taps, the enemies, the security light, the
// destination, the camera and the effects. The tests do the host's part only: they place a unit where RAIN would
// have walked it and set the kill count that the combat scripts would have set.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs on a fresh game like MenuTests, and the constructor then enters the soldier
/// mission.
/// </summary>
public class SoldierTests : Play
{
	/// <summary>
	/// 4.1 s takes the mission just past the 4 s at which MenuTests finds its controls on.
	/// </summary>
	public SoldierTests () => Type ("click Play", "wait 4.1");

	[Fact]
	public void SingleTapOnGroundOrdersAMoveUntilThePointIsReached ()
	{
		// The soldier starts at the origin with the camera above it. The tap sits 430 − 400 = 30
		// pixels right of and 270 − 240 = 30 pixels above the screen centre, which at one unit per
		// pixel is the expected point (30, 0, 30).
		Type ("tap 430 270", "wait 0.5");
		var memory = Memory ("PlayerSolidier");
		Assert.True (memory.GetItem<bool> ("PlayerMove"));
		Assert.False (memory.GetItem<bool> ("LocationReached"));
		Assert.Equal (new Vector3 (30, 0, 30), memory.GetItem<Vector3> ("MoveToPosition"));
		Assert.Equal (new Vector3 (30, 0, 30), Find ("TapLocationForMove").transform.position);
		Assert.Equal (1, Get<UISprite> ("MoveLocationIndicator").alpha);
		// The soldier stands at height 1 over a target at height 0, and this still counts as
		// reached.
		Place ("PlayerSolidier", 30, 1, 30);
		Type ("wait 0.1");
		Assert.True (memory.GetItem<bool> ("LocationReached"));
	}

	[Fact]
	public void DoubleTapOnAnEnemyAimsFiresAndTheBulletHitsIt ()
	{
		Place ("PlayerSolidier", -20, 1, 0);
		// The camera follows the soldier to x = −20, so the tap, 20 and 60 pixels off centre,
		// lands at x 0, z 60. From (−20, 1, 0) that gives a heading of atan2(20, 60) = 18.4
		// degrees.
		Type ("tap 420 300", "tap 420 300");
		Assert.False (Memory ("PlayerSolidier").GetItem<bool> ("PlayerMove"));
		Assert.Equal (new Vector3 (0, -1, 60), Find ("TapLocationForFire").transform.position);
		Type ("wait 1");
		Assert.Equal (18.4, Heading ("PlayerSolidier"), 0);
		Assert.Equal (1, Get<UISprite> ("FireLocationIndicator").alpha);
		var shots = Get<AudioSource> ("PlayerSolidier").oneShots;
		Assert.True (shots >= 1);
		var bullet = Find ("PlayerBullet(Clone)");
		Assert.Equal (new Vector3 (0, 1, 60), bullet.transform.position);
		// Half a second later one more shot has sounded, so the soldier keeps firing at the enemy.
		Type ("wait 0.5");
		Assert.Equal (shots + 1, Get<AudioSource> ("PlayerSolidier").oneShots);
		Type ("wait 1.5");
		// Two seconds after the first shot the bullet is destroyed, and the enemy has played a
		// sound of its own.
		Assert.False (bullet);
		Assert.True (Get<AudioSource> ("Enemy1").oneShots > 0);
	}

	[Fact]
	public void EnemyBeyond120IsAimedAtButNotFiredOn ()
	{
		// From the origin the tap is 100 pixels left and 150 up. That gives a heading of
		// atan2(−100, 150) = −33.7 degrees and a distance of about 180, past the 120 limit.
		Type ("tap 300 390", "tap 300 390", "wait 2");
		Assert.Equal (-33.7, Heading ("PlayerSolidier"), 0);
		Assert.Equal (0, Get<AudioSource> ("PlayerSolidier").oneShots);
	}

	[Fact]
	public void TapsDoNothingWhileAButtonIsHeld ()
	{
		// Holding the joystick blocks the tap, and the same tap orders a move once the joystick is
		// released.
		Type ("hold Joystick", "tap 430 270", "wait 0.5");
		Assert.False (Memory ("PlayerSolidier").GetItem<bool> ("PlayerMove"));
		Type ("release Joystick", "tap 430 270", "wait 0.5");
		Assert.True (Memory ("PlayerSolidier").GetItem<bool> ("PlayerMove"));
	}

	[Fact]
	public void PlayerBulletsInTheCheckRayOrWithNothingToHitGo ()
	{
		var prefab = Get<SoldierSystem> ("PlayerSolidier").Bullet;
		// A bullet spawned at (0, 1, 30) is gone within 0.1 s. With the soldier turned to face −Z,
		// one spawned at (50, 1, 0) is gone within 0.04 s.
		var inRay = (GameObject)Object.Instantiate (prefab, new Vector3 (0, 1, 30), Quaternion.identity);
		Type ("wait 0.1");
		Assert.False (inRay);
		Find ("PlayerSolidier").transform.rotation = Quaternion.Euler (0, 180, 0);
		var astray = (GameObject)Object.Instantiate (prefab, new Vector3 (50, 1, 0), Quaternion.identity);
		Type ("wait 0.04");
		Assert.False (astray);
	}

	/// <summary>
	/// The rows bracket each scene's threshold: 7 kills in scene 0, 8 in scene 1 and 5 in scene 2.
	/// A win in scene n leaves Levels at n + 1, the scene 0 win keeping the starting 1, and a loss
	/// leaves 1.
	/// </summary>
	[Theory]
	[InlineData (0, 7, true, 1)]
	[InlineData (0, 6, false, 1)]
	[InlineData (1, 8, true, 2)]
	[InlineData (1, 7, false, 1)]
	[InlineData (2, 5, true, 3)]
	[InlineData (2, 4, false, 1)]
	public void KillCountDecidesTheMissionAtTheDestination (int level, int kills, bool complete, int levels)
	{
		if (level > 0)
			Host.Load (level);
		Get<MissionDestination> ("CompletionPoint").enemyKilled = kills;
		// Scene 0 is played on foot and the others by tank, so a different unit is moved onto the
		// completion point at z 400.
		Place (level == 0 ? "PlayerSolidier" : "PlayerTank", 0, 1, 400);
		Type ("wait 0.1");
		Assert.Equal (complete, Get<UISprite> ("PausePanel").spriteName == "MISSSION COMPLETED");
		Assert.Equal (complete, !Find ("Map").activeSelf && !Find ("Joystick").activeSelf);
		Assert.Equal (levels, PlayerPrefs.GetInt ("Levels"));
	}

	[Fact]
	public void ArrivingWithFewerThanSevenKillsAsksForMoreForTenSeconds ()
	{
		// With no kills set, arriving at the point shows the message at full alpha, and ten
		// seconds later it has faded to 0.
		Place ("PlayerSolidier", 0, 1, 400);
		Type ("wait 0.1");
		Assert.Equal ("Kill Atleast 7 Enmies To Take Control of tank", Get<UILabel> ("InformationLabel").text);
		Assert.Equal (1, Get<UILabel> ("InformationLabel").alpha);
		Type ("wait 10");
		Assert.Equal (0, Get<UILabel> ("InformationLabel").alpha);
	}

	[Fact]
	public void EnemyThatSeesThePlayerTurnsAndFires ()
	{
		// Enemy2's PlayerSeen flag is set directly. Two seconds later Enemy2 has turned and fired,
		// and its fifth child is hidden.
		Get<MarineFire> ("Enemy2").PlayerSeen = true;
		Type ("wait 2");
		Assert.Equal (146.3, Heading ("Enemy2"), 0);
		Assert.Equal ("Idle", Get<Animation> ("Enemy2").playing);
		Assert.False (Find ("Enemy2").transform.GetChild (4).gameObject.activeSelf);
		Assert.True (Get<AudioSource> ("Enemy2").oneShots > 0);
		// playerSeenBigEye makes Enemy3 store the soldier's starting spot, (0, 1, 0), in its
		// memory.
		Get<MarineFire> ("Enemy3").playerSeenBigEye = true;
		Type ("wait 0.1");
		Assert.Equal (new Vector3 (0, 1, 0), Memory ("Enemy3").GetItem<Vector3> ("targetPoistion"));
	}

	/// <summary>
	/// The rows pair Enemy1, which fires back, with Enemy3, which does not, either side of the 100
	/// limit.
	/// </summary>
	[Theory]
	[InlineData ("Enemy1", true)]
	[InlineData ("Enemy3", false)]
	public void EnemyHitByAPlayerBulletFiresBackOnlyWithin100 (string enemy, bool fires)
	{
		Find ("PlayerSolidier").transform.rotation = Quaternion.Euler (0, 180, 0);
		Object.Instantiate (Get<SoldierSystem> ("PlayerSolidier").Bullet, Find (enemy).transform.position, Quaternion.identity);
		Type ("wait 2");
		Assert.Equal (fires, Get<AudioSource> (enemy).oneShots > 0);
	}

	[Fact]
	public void PlayerInTheBeamRaisesTheAlarmAndElevenAlertSoldiersCome ()
	{
		var beam = Find ("SecurityLight").transform;
		var before = beam.rotation;
		// The beam turns while no alarm is raised, so half a second changes its rotation.
		Type ("wait 0.5");
		Assert.NotEqual (before, beam.rotation);
		// At (150, 1, 0) the soldier is in the beam. The light's alarm sounds at once and the
		// security system two seconds later, and the beam then holds still.
		Place ("PlayerSolidier", 150, 1, 0);
		Type ("wait 0.1");
		before = beam.rotation;
		Assert.True (Get<AudioSource> ("SecurityLight").isPlaying);
		Assert.Equal (Color.red, Get<Projector> ("Projector1").material.color);
		Assert.False (Get<AudioSource> ("SecuritySystem").isPlaying);
		Type ("wait 2");
		Assert.True (Get<AudioSource> ("SecuritySystem").isPlaying);
		Assert.Equal (before, beam.rotation);
		Type ("wait 3");
		// One alert soldier has come 5 s after the alarm, and ten more within the next 60 seconds.
		Assert.Equal (1, Count ("AlertSoldier(Clone)"));
		Type ("wait 60");
		Assert.Equal (11, Count ("AlertSoldier(Clone)"));
	}

	[Fact]
	public void CameraFollowsAndAPropInViewTurnsSeeThroughUntil40Away ()
	{
		Place ("PlayerSolidier", -60, 1, 0);
		Type ("wait 0.1");
		// The camera keeps 100 units above the soldier. With the soldier at (−60, 1, 0), the
		// Bridge in view drops to alpha 0.2, and it is opaque again once the soldier is back at
		// the origin.
		Assert.Equal (new Vector3 (-60, 101, 0), Find ("MainCamera").transform.position);
		Assert.Equal (0.2f, Get<Renderer> ("Bridge").materials [0].color.a);
		Place ("PlayerSolidier", 0, 1, 0);
		Type ("wait 0.1");
		Assert.Equal (1, Get<Renderer> ("Bridge").materials [0].color.a);
		Place ("PlayerSolidier", 60, 1, -60);
		Type ("wait 0.1");
		Assert.Equal (1, Get<Renderer> ("Rock").materials [0].color.a);
		// BareProp has the Props tag and a collider but no Renderer. The last steps carry no
		// assertion because Type itself fails if a script threw on it.
		var bare = new GameObject ("BareProp") { tag = "Props" };
		bare.AddComponent (new Collider { size = new Vector3 (10, 40, 10) });
		bare.transform.position = new Vector3 (-200, 70, 0);
		Place ("PlayerSolidier", -200, 1, 0);
		Type ("wait 0.1");
		Assert.Equal (1, Get<Renderer> ("Bridge").materials [0].color.a);
		Place ("PlayerSolidier", 0, 1, 0);
		Type ("wait 0.1");
	}

	[Fact]
	public void MuzzleFlashLightsBrieflySoundsByDistanceAndGoes ()
	{
		Type ("tap 400 300", "tap 400 300");
		// The double tap aims at a point 60 units ahead along +Z, and the loop then steps 0.04 s
		// at a time until the flash exists.
		while (!Find ("MuzzleFlash(Clone)"))
			Type ("wait 0.04");
		var flash = Find ("MuzzleFlash(Clone)");
		Type ("wait 0.04");
		Assert.True (flash.light.enabled);
		// The flash sound's pitch is compared to one decimal place only.
		Assert.Equal (0.6f, flash.audio.pitch, 1);
		Type ("wait 0.1");
		Assert.False (flash.light.enabled);
		Type ("wait 0.3");
		Assert.False (flash);
	}

	[Fact]
	public void ImageEffectsSetTheirMaterialsOnTheIntroCamera ()
	{
		// Scene 0 is reloaded so the intro camera's image effects run again. Their materials
		// appear on the screen as property and value pairs.
		Host.Load (0);
		Assert.Contains ("_RampTex GrayRamp, _RampOffset 0.1", Type ("wait 0.1"));
		Assert.Contains ("material ColorCorrectionEffect, _RampTex ColorRamp", Screen);
		Assert.Contains ("material EdgeDetectEffect, _Treshold 0.04", Screen);
	}
}
