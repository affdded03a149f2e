/*
 * Two-step confirmation dialog. OnOpenUI reads the message, callback and options from its
 * parameters. The first Yes click swaps in a second text and background, and the second Yes click
 * plays a close tween, then calls the callback and closes. No closes through the same tween
 * without calling the callback.
 */
using UnityEngine;
using System;
using G_Engine;

public class UI_Tips3 : G_BaseUI
{
    [SerializeField]
    private UISprite m_uYesSprite;

    [SerializeField]
    private UISprite m_uNoSprite;

    [SerializeField]
    private UILabel m_Text;

    [SerializeField]
    private UITexture m_TipsBg2;

    private string m_sYes;
    private string m_sText2;

    private Vector3 m_vYesSpriteInitPos = new Vector3(228, -179, 0);  //m_vYesSpriteInitPos
    private Vector3 m_vYesSpriteMovePos = new Vector3(0, -179, 0);  //m_vYesSpriteMovePos

    private int m_iClickCnt;

    /// <summary>
    /// Parameters by position: 0 is the message, 1 is the Action&lt;string&gt; for Yes, 2 is
    /// whether a No button is shown, 3 is the string handed to that action, and 4 is the
    /// second-step text.
    /// </summary>
    protected override void OnOpenUI(params object[] uiObjParams)
    {
        m_iClickCnt = 0;
        m_TipsBg2.gameObject.SetActive(false);
        m_Text.text = uiObjParams[0].ToString();
        m_aYesAction = (Action<string>)uiObjParams[1];
        bool bHaveNoButton = (bool)uiObjParams[2];
        m_sYes = (string)uiObjParams[3];
        m_sText2 = (string)uiObjParams[4];
        if (bHaveNoButton)
        {
            m_uYesSprite.gameObject.SetActive(true);
            m_uNoSprite.gameObject.SetActive(true);
            // With both buttons shown, Yes sits at x 228; when it is alone it moves to x 0.
            m_uYesSprite.transform.localPosition = m_vYesSpriteInitPos;
        }
        else
        {
            m_uYesSprite.gameObject.SetActive(true);
            m_uNoSprite.gameObject.SetActive(false);
            m_uYesSprite.transform.localPosition = m_vYesSpriteMovePos;
        }


        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTween);
    }

    public void ClickYes()
    {
        // m_iClickCnt is reset to 0 on every open, so each dialog starts at the first step.
        switch (m_iClickCnt)
        {
            case 0:
                m_TipsBg2.gameObject.SetActive(true);
                m_Text.text = m_sText2;
                m_iClickCnt++;
                break;
            case 1:
                EventDelegate.Callback callYesBack = delegate
                {
                    m_aYesAction(m_sYes);
                    CloseUI();
                    DestroyTween();
                };
                OnTween(TweenType.ScaleAndAlpha, callYesBack);
                break;
            default:
                break;
        }
       
    }

    public void ClickNo()
    {
        EventDelegate.Callback callBack = delegate
        {
            CloseUI();
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha, callBack);
    }

}
