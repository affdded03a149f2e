using UnityEngine;

/// <summary>
/// Tween기반으로 이펙트 효과및 트윈을 처리해준다.
/// 예) 문열림 효과, fadein효과
/// </summary>
public class G_Tween : MonoBehaviour
{
	/// <summary>
	/// Holds a single target. A later fadeOut replaces it before the earlier tween finishes.
	/// </summary>
	static GameObject mTarget;
	static EventDelegate.Callback ld;

	/// <summary>
	/// The target must carry a TweenAlpha component.
	/// </summary>
	public static void fadeIn(GameObject target, float duration = 1.5f)
	{
		target.SetActive (true);
		TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha> ();
		tweenAlpha.enabled = true;
		tweenAlpha.from = 0;
		tweenAlpha.to = 1;
		// A fade-out's OnFinished would otherwise hide the target (or the current one) at the end.
		tweenAlpha.onFinished.Clear ();
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.duration = duration;
		tweenAlpha.PlayForward ();
	}

	public static void fadeOut(GameObject target, float duration = 1.5f)
	{
		mTarget = target;
		TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha> ();
		tweenAlpha.enabled = true;
		tweenAlpha.from = 1;
		tweenAlpha.to = 0;
		tweenAlpha.duration = duration;
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
		// Clearing first keeps OnFinished from piling up across repeated calls.
		tweenAlpha.onFinished.Clear ();
		EventDelegate.Add (tweenAlpha.onFinished, OnFinished);
	}

	static void OnFinished()
	{
		if (null != mTarget)
		{
			mTarget.SetActive(false);
			mTarget = null;
		}
	}
}
