/*
 * Shows a waiting overlay with a ScaleAndAlpha2 tween. ClickClose ignores clicks while the tween
 * is active; otherwise it plays the tween again and hides the overlay when it ends.
 */
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_ConnectWaiting : G_BaseUI
{
    #region FieldDefine

    #endregion

    #region FieldForLogic

    #endregion

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        OnTween(TweenType.ScaleAndAlpha2);
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_ConnectWaiting");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha2, tweenFinished);
    }
}
