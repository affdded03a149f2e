/*
 * Shows the player's invitation code and invitation reward from GDMgr and lets them share or copy
 * an invite message. RefreshUI runs on every show, so the labels reflect GDMgr as it is at that
 * moment.
 */
using UnityEngine;
using G_Engine;
using Pat_Game;
using System;

public class UI_Share : G_BaseUI
{
    [SerializeField]
    private UILabel m_uInvitationCode;
    [SerializeField]
    private UILabel m_uInvitationReward;

    protected override void OnAwake()
    {

    }

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        RefreshUI();
        // Unlike the other panels here, the delayed call is ExecuteAfterSecondsOnTween rather than
        // the ForTips variant.
        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTween);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        string CCN = GDMgr.Instance.GetCCN();
        m_uInvitationCode.text = GDMgr.Instance.m_sInvitationCode;
        // Shows the reward against a fixed 100 with CCN after it; for example, 30 reads "30 / 100"
        // followed by CCN.
        m_uInvitationReward.text = GDMgr.Instance.m_iInvitationReward.ToString() + " / 100" + CCN;
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Share");
            base.DestroyTween();
        };

        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }

    public void ClickShare()
    {
        G_MonoSingleton<MSMgr>.Instance().StartShareSDK(MSMgr.ShareType.ImageUrl, string.Empty);
    }

    public void ClickInviteCardCopy()
    {
        string invitationCode = GDMgr.Instance.m_sInvitationCode;
        string FeedPetUrl = GDMgr.Instance.m_sFeedPetUrl;
        string copyWord = "集休闲、养成、赚钱于一体的萌系宠物养成游戏，养的越多赚的越多，朋友圈都玩疯了！请使用 {0} 邀请码注册，领取丰厚奖励，下载地址：{1}";
        // The code is upper-cased for {0} and the feed-pet link fills {1}. A text tip then
        // confirms the copy.
        G_Engine.G_MonoSingleton<MSMgr>.Instance().CopyToClipBoard(string.Format(copyWord, invitationCode.ToUpper(), FeedPetUrl));
        F_Tips.CreateTextTips("您已复制");
    }
}
