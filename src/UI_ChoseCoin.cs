/*
 * Lets the player pick one of the first two servers in GDMgr's list before logging in. RefreshUI
 * grays out a button whose server is not enabled, and a click on a gray button only shows a tip.
 * Otherwise the popup closes with a tween, and its callback copies that server's WebSocket and
 * HTTP addresses into player data and calls UI_Account.SendLoginData.
 */
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_ChoseCoin : G_BaseUI
{
    #region FieldDefine
    [SerializeField]
    public UISprite swcButton;

    [SerializeField]
    public UISprite abaButton;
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
        RefreshUI();
        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTweenForTips);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        // With an empty server list, the sprites keep whatever they already had.
        if (GDMgr.Instance.m_lServers.Count == 0)
        {
            return;
        }
        // The first button maps to server index 0, and the second to index 1.
        if (GDMgr.Instance.m_lServers[0].enable)
        {
            swcButton.spriteName = "ButtonGreen_Main";
        }
        else
        {
            swcButton.spriteName = "ButtonGI_Gray";
        }

        if (GDMgr.Instance.m_lServers[1].enable)
        {
            abaButton.spriteName = "ButtonInvite_Main";
        }
        else
        {
            abaButton.spriteName = "ButtonGI_Gray";
        }
    }
    
    public void ClickSWC()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }
        // The gray sprite name set by RefreshUI doubles as the disabled flag.
        if (swcButton.spriteName.Equals("ButtonGI_Gray"))
        {
            F_Tips.CreateTextTips("敬请期待");
            return;
        }
        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_ChoseCoin");
            DestroyTween();
            // The addresses are set inside the callback before SendLoginData runs, so the login
            // goes out with the chosen server already in player data.
            MSMgr.m_PlayerData.WebSocketUrl = GDMgr.Instance.m_lServers[0].wsAddr;
            MSMgr.m_PlayerData.HttpUrl = GDMgr.Instance.m_lServers[0].httpAddr;
            G_UIMgr.Instance().GetUI<UI_Account>("UI_Account").SendLoginData();
        };
        OnTween(TweenType.ScaleAndAlpha3, tweenFinished);
    }

    public void ClickABA()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }
        if (abaButton.spriteName.Equals("ButtonGI_Gray"))
        {
            F_Tips.CreateTextTips("敬请期待");
            return;
        }
        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_ChoseCoin");
            DestroyTween();
            MSMgr.m_PlayerData.WebSocketUrl = GDMgr.Instance.m_lServers[1].wsAddr;
            MSMgr.m_PlayerData.HttpUrl = GDMgr.Instance.m_lServers[1].httpAddr;
            G_UIMgr.Instance().GetUI<UI_Account>("UI_Account").SendLoginData();
        };
        OnTween(TweenType.ScaleAndAlpha3, tweenFinished);
    }
}
