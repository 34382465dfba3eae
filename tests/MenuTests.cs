using UnityEngine;
using Xunit;

public class QuitDialogTests : Play
{
	[Fact]
	public void EscapeShowsQuitPanelAndStopsTimeNoRestartsIt ()
	{
		Type ("key Escape");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Get<UISprite> ("QuitPanel").alpha);
		Assert.False (Get<UIButton> ("Pause").isEnabled);
		Type ("click No");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Get<TweenScale> ("QuitPanel").forward);
		Assert.Contains ("Application.Quit", Type ("key Escape", "click Yes"));
		Assert.True (Host.QuitRequested);
	}
}
