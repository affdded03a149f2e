/*
 * Shows a pet-home result panel whose text, button sprite and picture depend on m_eHomeStateType
 * (Get or Lose), with m_sPetName put into the localized text. RefreshUI reads both fields on each
 * show, so they must be set before ShowUI. ClickGo closes the panel and then either opens UI_Home
 * or calls SendGetGoods on the main screen.
 */
using UnityEngine;
using G_Engine;
using Pat_Game;

public class UI_HomeState : G_BaseUI
{
    #region EnumInfo
	public enum HomeStateType
	{
		Get = 0,
		Lose,
        count,
	}
	#endregion
    public UILabel homeStateDesLabel;
    public UISprite homeStateButtonSpritel;
    public UITexture homeStateTexture;
	
    public HomeStateType m_eHomeStateType = HomeStateType.Get;

    public string m_sPetName = string.Empty;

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
		// Only Get and Lose change the panel; any other value leaves the previous text, sprite and
		// texture in place.
		switch (m_eHomeStateType)
		{
			case HomeStateType.Get:
                homeStateDesLabel.text = string.Format(G_Localization.GetLocalization("Language_GetPetHome"),m_sPetName);
			    homeStateButtonSpritel.spriteName = "GoSeeFont";
			    homeStateTexture.mainTexture = GABTexture("GetPetHomeBg");
                break;
			case HomeStateType.Lose:
			    homeStateDesLabel.text = string.Format(G_Localization.GetLocalization("Language_LosePetHome"),m_sPetName);
			    homeStateButtonSpritel.spriteName = "GoFeedFont";
                homeStateTexture.mainTexture = GABTexture("LosePetHomeBg");
                break;
			default:
				break;
		}
	}

    /// <summary>
    /// Uses the same tween as ClickGo but does nothing else; both ignore clicks while a tween
    /// object is active.
    /// </summary>
    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        EventDelegate.Callback callback = delegate()
        {
            G_UIMgr.Instance().HideUI("UI_HomeState");
            DestroyTween();
        };

        OnTween(G_BaseUI.TweenType.ScaleAndAlpha3, callback);
}

	public void ClickGo()
	{
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        // The follow-up runs inside the tween callback after this panel is hidden: Get opens
        // UI_Home, and Lose calls SendGetGoods on UIMainScreen.
        EventDelegate.Callback callback = delegate ()
        {
            G_UIMgr.Instance().HideUI("UI_HomeState");
            DestroyTween();
            switch (m_eHomeStateType)
            {
                case HomeStateType.Get:
                    G_UIMgr.Instance().ShowUI("UI_Home");
                    break;
                case HomeStateType.Lose:
                    G_UIMgr.Instance().GetUI<UI_MainScreen>("UIMainScreen").SendGetGoods();
                    break;
                default:
                    break;
            }
        };

        OnTween(G_BaseUI.TweenType.ScaleAndAlpha3, callback);
	}
}
