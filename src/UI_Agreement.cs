/*
 * Shows the user agreement popup. It loads its text from the UserAgreementCH resource on the first
 * show only and hides itself after a close tween.
 */
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_Agreement : G_BaseUI
{
    #region FieldDefine

    #endregion

    #region FieldForLogic

    #endregion

    private bool m_bOnlyExecuteOnce;

    [SerializeField]
    private UILabel m_uAgreementDes;

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        RefreshUI();

        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTween);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        // The flag makes later shows reuse the text already in the label.
        if (m_bOnlyExecuteOnce)
        {
            return;
        }
        
        m_uAgreementDes.text = Resources.Load("UserAgreementCH").ToString();
        
        m_bOnlyExecuteOnce = true;
    }

    public void CloseAgreement()
    {
        // Clicks while the tween is active are ignored. Otherwise the ScaleAndAlpha tween plays,
        // and the popup is hidden when it ends.
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_Agreement");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha, tweenFinished);
    }
}
