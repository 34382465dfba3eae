// Stand-in for the NGUI widgets and tweens that the scripts use: plain state (alpha, depth, sprite name, text,
// whether a button is enabled, which way a tween last played). No drawing, no animation of the values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
	public int depth;
	protected string Look => $"{(enabled ? "" : " off")}{(alpha == 1 ? "" : $" alpha {alpha}")}{(depth == 0 ? "" : $" depth {depth}")}";
}

public class UISprite : UIWidget
{
	public string spriteName;
	internal override string State => $"sprite{(spriteName == null ? "" : $" '{spriteName}'")}{Look}";
}

public class UILabel : UIWidget
{
	public string text;
	internal override string State => $"label '{text}'{Look}";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	internal override string Shown => isEnabled ? null : "button disabled";
}

public class UITweener : MonoBehaviour
{
	public float delay;
	/// <summary>Which way it last played: true forward, false reverse, null not yet.</summary>
	public bool? forward;
	public void PlayForward () => forward = true;
	public void PlayReverse () => forward = false;
	internal override string Shown => forward == null ? null : GetType ().Name + (forward.Value ? " forward" : " reverse");
}

public class TweenAlpha : UITweener { }
public class TweenPosition : UITweener { }
public class TweenScale : UITweener { }
public class TweenRotation : UITweener { }
