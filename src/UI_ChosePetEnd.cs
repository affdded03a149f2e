/*
 * Offers to sell or store the first current feed pet. OnStart stores HandleSellPet in
 * m_aYesAction, and ClickSellPet passes it with the pet's id to a confirmation panel.
 * HandleSellPet closes this popup and shows UI_Reward, while ClickStorePet closes the popup and
 * sends the store request once the tween ends.
 */
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_ChosePetEnd : G_BaseUI
{
    #region FieldDefine

    #endregion
    
    #region FieldForLogic

    #endregion

    protected override void OnStart()
    {
        base.OnStart();

        // This must be set before ClickSellPet runs, since ClickSellPet hands it to the
        // confirmation panel.
        m_aYesAction = HandleSellPet;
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
        
    }

    public void HandleSellPet(string petId)
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_ChosePetEnd");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha3, tweenFinished);

        // The reward title sprite is set before UI_Reward is shown.
        G_UIMgr.Instance().GetUI<UI_Reward>("UI_Reward").rewardTopSprite.spriteName = "GXFont";

        G_UIMgr.Instance().ShowUI("UI_Reward");
    }
    
    public void ClickSellPet()
    {
        F_Tips.CreatePanelTips("确认出售当前宠物？", m_aYesAction, true, 
            GDMgr.Instance.m_iCurFeedPets[0].id);
    }
    
    
    public void ClickStorePet()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_ChosePetEnd");
            DestroyTween();
            // The store request is sent only after the close tween finishes and the popup is
            // hidden.
            SendStorePet(GDMgr.Instance.m_iCurFeedPets[0].id);
        };
        OnTween(TweenType.ScaleAndAlpha3, tweenFinished);
    }
}
