/*
 * Shows the completion summary for the first pet in m_iCurFeedPets and lets the player either
 * close or receive the reward. RefreshUI picks which of the two buttons is visible from the pet's
 * feed count. After its closing tween, ClickReceive sets the main screen's sell type and sends the
 * sell request for that pet.
 */
using UnityEngine;
using G_Engine;
using Pat_Game;

public class UI_Reward : G_BaseUI {

    public UILabel rewardNameLabel;
    public UILabel rewardFinalRewardLabel;
    public UISprite rewardReceiveSprite;
    public UISprite rewardCloseSprite;
    public UISprite rewardTopSprite;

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
        if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
        {
            return;
        }

        string CCN = GDMgr.Instance.GetCCN();
        Pet iPet = GDMgr.Instance.m_iCurFeedPets[0];
        rewardNameLabel.text = "完成" + iPet.name + "的养成";
        rewardFinalRewardLabel.text = "您将获得" + iPet.reward.ToString() + CCN + "的奖励";
        // Only a pet fed exactly maxFeedTimes shows the receive button; with feedTimes 3 of 10,
        // only the close button shows.
        if (iPet.feedTimes != iPet.maxFeedTimes)
        {
            rewardReceiveSprite.gameObject.SetActive(false);
            rewardCloseSprite.gameObject.SetActive(true);
        }
        else
        {
            rewardReceiveSprite.gameObject.SetActive(true);
            rewardCloseSprite.gameObject.SetActive(false);
        }
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Reward");
            base.DestroyTween();
        };

        OnTween(TweenType.ScaleAndAlpha3, onFinished);
    }

    public void ClickReceive()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Reward");
            base.DestroyTween();
            // The sell type is set on the main screen before SendSellPet runs. The pet list is
            // read when the tween ends, not at the click, so it must still hold at least one pet
            // then.
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").m_iSellPetType = 1;
            SendSellPet(GDMgr.Instance.m_iCurFeedPets[0].id);
        };

        OnTween(TweenType.ScaleAndAlpha3, onFinished);
    }

}
