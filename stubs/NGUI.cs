// Stand-in for the NGUI kit: a plain replacement holding only the widgets and tweens that src/ and the
// example call. The tweens do their real work each frame; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Without a renderer there is no texture whose size the widget could take, so this has nothing to do.
	public void MakePixelPerfect ()
	{
	}
}

public class UIDragObject : MonoBehaviour
{
}

/// <summary>
/// Calls the scene's handlers when its object is pressed and when it is let go.
/// </summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<Action> onPress = new List<Action>();
	public List<Action> onRelease = new List<Action>();

	void OnPress (bool isPressed)
	{
		foreach(Action handler in isPressed ? onPress : onRelease)
			handler();
	}
}

/// <summary>
/// Plays from the current point towards the end in the last direction asked for. Turning it off pauses
/// it; reaching the end turns it off and calls onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<Action> onFinished = new List<Action>();

	private float direction = 1f;

	public void PlayForward ()
	{
		direction = 1f;
		enabled = true;
	}

	public void PlayReverse ()
	{
		direction = -1f;
		enabled = true;
	}

	public void ResetToBeginning ()
	{
		tweenFactor = direction > 0f ? 0f : 1f;
		Sample(tweenFactor);
	}

	void Update ()
	{
		tweenFactor = Math.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0f, 1f);
		Sample(tweenFactor);

		if(tweenFactor == (direction > 0f ? 1f : 0f))
		{
			enabled = false;
			foreach(Action callback in onFinished.ToArray())
				callback();
		}
	}

	protected abstract void Sample (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	// Objects have no parents here, so world and local space are the same.
	public bool worldSpace;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.position;
		tween.to = pos;
		tween.duration = duration;
		tween.worldSpace = worldSpace;
		tween.tweenFactor = 0f;
		tween.PlayForward();
		return tween;
	}

	protected override void Sample (float factor)
	{
		transform.position = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f), to = new Vector3(1f, 1f, 1f);

	protected override void Sample (float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.eulerAngles = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample (float factor)
	{
		GetComponent<UITexture>().alpha = from + (to - from) * factor;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample (float factor)
	{
		GetComponent<UITexture>().color = Color.Lerp(from, to, factor);
	}
}
