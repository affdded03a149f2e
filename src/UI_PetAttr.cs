/*
 * Shows the attributes of the first pet in GDMgr's m_iCurFeedPets list and closes with a tween.
 * OnStart builds the view and hides it, and ShowUI routes to OnShow, which fills the labels and
 * then schedules the opening tween after TweenReadyTime.
 */
using UnityEngine;
using G_Engine;

public class UI_PetAttr : G_BaseUI
{
    public UILabel petAttrNameLabel;
    public UILabel petAttrMaxFeedTimesLabel;
    public UILabel petAttrFinalRewardLabel;
    public UILabel petAttrCurFeedTimesLabel;
    public UILabel petAttrFeedOnceCostLabel;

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
        // With no pet to show, the labels keep whatever text they had from the previous show.
        if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
        {
            return;
        }

        string CCN = GDMgr.Instance.GetCCN();
        Pet iPet = GDMgr.Instance.m_iCurFeedPets[0];
        petAttrNameLabel.text = iPet.name;
        petAttrMaxFeedTimesLabel.text = iPet.maxFeedTimes.ToString();
        // Currency amounts get the CCN string appended; for example, a reward of 50 reads "50"
        // followed by CCN.
        petAttrFinalRewardLabel.text = iPet.reward.ToString() + CCN;
        petAttrCurFeedTimesLabel.text = iPet.feedTimes.ToString();
        petAttrFeedOnceCostLabel.text = iPet.feedOnceCost.ToString() + CCN;
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_PetAttr");
            base.DestroyTween();
        };

        OnTween(TweenType.ScaleAndAlpha3, onFinished);
    }
}
