// Jobs 1, 2, 3, 7, 8, 9, 20 and 21: the main menu, the soldier mission's start, the pause, quit and mission
// screens, sharing and the menu soldier, typed into the example as a player would.
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from Game.Start through the Play base class, so each one begins at the main
/// menu with progress as at a first start.
/// </summary>
public class MenuTests : Play
{
	[Fact]
	public void FirstStartShowsTheMenuWithOnlyTheFirstLevelOpen ()
	{
		Assert.True (Get<TweenScale> ("MainMenuPanel").forward);
		Assert.True (Get<AudioSource> ("IntroCamera").mute);
		Assert.False (Find ("Joystick").activeSelf);
		Assert.False (Get<UISprite> ("Minimap").enabled);
		Assert.True (Get<UIButton> ("Level1").isEnabled);
		Assert.False (Get<UIButton> ("Level2").isEnabled);
		Assert.False (Get<UIButton> ("Level3").isEnabled);
		// A first start leaves Levels at 1, which is why only Level1 is enabled above.
		Assert.Equal (1, PlayerPrefs.GetInt ("Levels"));
	}

	[Theory]
	[InlineData (2, false)]
	[InlineData (3, true)]
	public void SavedProgressOpensTheLevelsItReached (int levels, bool third)
	{
		PlayerPrefs.SetInt ("Levels", levels);
		// The menu reads Levels while the scene loads, so scene 0 is reloaded after the value is
		// set. Level3 opens only once Levels is 3.
		Host.Load (0);
		Assert.True (Get<UIButton> ("Level2").isEnabled);
		Assert.Equal (third, Get<UIButton> ("Level3").isEnabled);
	}

	[Fact]
	public void LevelsPanelLoadsOnlyUnlockedLevels ()
	{
		Type ("click Skip", "click Levels");
		Assert.False (Get<TweenScale> ("SkipButton").forward);
		Assert.True (Get<TweenScale> ("LevelPanel").forward);
		Assert.False (Get<TweenScale> ("MainMenuPanel").forward);
		// With the first-start Levels of 1, a click on Level2 is refused and reported on the
		// screen instead of loading.
		Assert.Contains ("Level2 is disabled", Type ("click Level2"));
		PlayerPrefs.SetInt ("Levels", 3);
		Host.Load (0);
		// Each level button loads the scene one below its number, so Level3 gives scene 2 and,
		// below, Level2 gives scene 1.
		Type ("click Levels", "click Level3");
		Assert.Equal (2, Application.loadedLevel);
		Host.Load (0);
		Type ("click Levels", "click Level2");
		Assert.Equal (1, Application.loadedLevel);
		Host.Load (0);
		// tempFunction, sent by name rather than clicked, also ends with scene 1 loaded a tenth of
		// a second later.
		Find ("MainMenuPanel").SendMessage ("tempFunction");
		Type ("wait 0.1");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void PlayStartsTheSoldierMissionStepByStep ()
	{
		Type ("click Play");
		Assert.True (Get<Camera> ("MainCamera").enabled);
		Assert.False (Get<Camera> ("IntroCamera").enabled);
		Assert.True (Get<TweenPosition> ("LoadingLabel").forward);
		Assert.False (Find ("Map").activeSelf);
		// The waits add up from the click: the map shows by 1 s, the loading label leaves by 3 s,
		// the controls come on at 4 s and the second briefing plays by 8 s.
		Type ("wait 1");
		Assert.True (Find ("Map").activeSelf);
		Type ("wait 2");
		Assert.False (Get<TweenPosition> ("LoadingLabel").forward);
		Assert.False (Get<UISprite> ("Pause").enabled);
		Type ("wait 1");
		Assert.True (Get<UISprite> ("Pause").enabled);
		Assert.False (Get<TweenAlpha> ("DarkSprite").forward);
		Assert.True (Find ("Joystick").activeSelf);
		Assert.True (Get<CameraRaycastingForObjectChecking> ("MainCamera").enabled);
		Assert.True (Get<SoldierSystem> ("PlayerSolidier").enabled);
		Assert.True (Get<UISprite> ("KillCounter").enabled);
		// Find also sees hidden objects, so a null here means the Sound object is gone from the
		// scene, not merely inactive.
		Assert.Null (Find ("Sound"));
		Assert.Equal ("Briefing1", Get<AudioSource> ("MainCamera").clip.name);
		Type ("wait 4");
		Assert.Equal ("Briefing2", Get<AudioSource> ("MainCamera").clip.name);
	}

	[Fact]
	public void RestartInTheSoldierMissionSkipsTheMenu ()
	{
		// Five seconds in, the pause button is usable. After the restart, 4.1 s takes the new
		// start just past its 4 s, and the game is back in scene 0 with the mission running and
		// the menu's skip button hidden.
		Type ("click Play", "wait 5", "click Pause", "click Restart", "wait 4.1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.False (Get<UISprite> ("SkipButton").enabled);
		Assert.True (Get<SoldierSystem> ("PlayerSolidier").enabled);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt ()
	{
		Type ("click Play", "wait 5");
		// Pausing shows an ad and freezes time. The pause button stays disabled and the camera
		// muted until Resume undoes both.
		Assert.Contains ("showed interstitial ad", Type ("click Pause"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("game paused panel", Get<UISprite> ("PausePanel").spriteName);
		Assert.True (Get<UISprite> ("Resume").enabled);
		Assert.False (Get<UISprite> ("Next").enabled);
		Assert.False (Get<UIButton> ("Pause").isEnabled);
		Assert.True (Get<AudioSource> ("MainCamera").mute);
		Type ("click Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Get<TweenScale> ("PausePanel").forward);
		Assert.True (Get<UIButton> ("Pause").isEnabled);
		Assert.False (Get<AudioSource> ("MainCamera").mute);
	}

	[Fact]
	public void PauseMenuButtonsLeaveTheLevel ()
	{
		// Scene 1 is loaded straight away, so the pause-menu buttons are tried inside a level
		// rather than after the menu.
		Host.Load (1);
		Type ("click Pause", "click Restart");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		Type ("click Next");
		// Next does not load at once: scene 2 arrives only after another second.
		Assert.Equal (1, Application.loadedLevel);
		Type ("wait 1");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer", Type ("click More"));
		Type ("click Pause", "click MainMenu");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Get<TweenScale> ("MainMenuPanel").forward);
		Host.Load (1);
		// Guide, like MainMenu, returns to scene 0.
		Type ("click Guide");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void EscapeShowsQuitPanelAndStopsTimeNoRestartsIt ()
	{
		// Escape freezes time and disables the pause button as Pause does. No restores both, while
		// Yes asks the host to quit.
		Type ("key Escape");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Get<UISprite> ("QuitPanel").alpha);
		Assert.False (Get<UIButton> ("Pause").isEnabled);
		Type ("click No");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Get<TweenScale> ("QuitPanel").forward);
		Assert.True (Get<UIButton> ("Pause").isEnabled);
		Assert.Contains ("Application.Quit", Type ("key Escape", "click Yes"));
		Assert.True (Host.QuitRequested);
	}

	/// <summary>
	/// Rows: a win in scene 1 offers an enabled Next, a win in scene 2, the last, shows Next
	/// disabled, and a failure also disables it.
	/// </summary>
	[Theory]
	[InlineData (1, "missionComplete", "MISSSION COMPLETED", true)]
	[InlineData (2, "missionComplete", "MISSSION COMPLETED", false)]
	[InlineData (1, "missionFailed", "mission failed", false)]
	public void MissionScreensOfferTheNextLevelOnlyAfterAWinBeforeTheLast (int level, string screen, string sprite, bool next)
	{
		Host.Load (level);
		// The screen message is sent by name to UICamera after 10.1 s in the level, and the panel
		// and the ad are checked a tenth of a second after it.
		Type ("wait 10.1");
		Find ("UICamera").SendMessage (screen);
		Assert.Contains ("showed interstitial ad", Type ("wait 0.1"));
		Assert.Equal (sprite, Get<UISprite> ("PausePanel").spriteName);
		Assert.True (Get<UISprite> ("Next").enabled);
		Assert.Equal (next, Get<UIButton> ("Next").isEnabled);
		Assert.False (Get<UISprite> ("Resume").enabled);
		Assert.False (Get<UISprite> ("Pause").enabled);
		Assert.False (Get<UISprite> ("Fire").enabled);
		Assert.False (Find ("Map").activeSelf);
		Assert.False (Find ("PlayerHealth").activeSelf);
	}

	[Fact]
	public void ShareSignsInPostsTheStoreLinkAndAsksForThePicture ()
	{
		Assert.Contains ("Facebook SDK Initalization Done", Screen);
		// One click on Share both signs in and posts, and the profile picture request appears on
		// the same screen.
		Type ("click Share");
		Assert.True (FB.IsLoggedIn);
		Assert.Contains ("would post 'Play it' (Check Out Guys!!!) https://play.google.com/store/apps/details?id=com.beltanor.urban.commando.tank.war&hl=en with picture https://share.example/picture.png", Screen);
		Assert.Contains ("GET /me/picture?width=128&height=128", Screen);
	}

	[Fact]
	public void NoShareWithoutSignIn ()
	{
		// Calling the login check directly with an empty result leads to no post.
		Get<FacebookHolder> ("Share").CheckLoginSystem (new FBResult ());
		Assert.DoesNotContain ("would post", Type ("wait 0.1"));
	}

	[Fact]
	public void MenuSoldierPlaysTheNextClipEveryFiveSecondsAndWraps ()
	{
		Assert.Equal ("Pose1", Get<Animation> ("MenuSoldier").playing);
		// Each wait of 5.04 s crosses exactly one five-second mark, since 24 × 0.04 stays under 5.
		// k % 24 + 1 expects Pose2 up to Pose24, then Pose1 at k = 24, which checks the wrap.
		for (int k = 1; k <= 24; k++) {
			Type ("wait 5.04");
			Assert.Equal ("Pose" + (k % 24 + 1), Get<Animation> ("MenuSoldier").playing);
		}
	}
}
