/*
 * Shows short popups. UI_Tips displays a localized text that animates in and back out, then closes
 * itself. UI_Tips2 shows a message with a yes button and, in panel mode, a no button, and on yes
 * it calls a caller-supplied action with a stored string.
 */
using UnityEngine;
using G_Engine;
using System;

public class UI_Tips : G_BaseUI
{
    [SerializeField]
    private UILabel m_Text;
    private float m_fDuration = 2f;

    protected override void OnOpenUI(params System.Object[] uiObjParams)
    {
        // The first parameter is used as a localization key, not as display text.
        m_Text.text = G_Localization.GetLocalization(uiObjParams[0].ToString());
        // When the forward letter tween finishes, it is played in reverse. When that reverse play
        // finishes, the tip closes. Each handler replaces the one before, so neither runs twice.
        m_Text.GetComponent<TweenLetters>().SetOnFinished(
        delegate
        {
            m_Text.GetComponent<TweenLetters>().Play(false);
            m_Text.GetComponent<TweenLetters>().SetOnFinished(delegate
            {
                CloseUI();
            });
        });
    }
}
public class UI_Tips2 : G_BaseUI
{
    [SerializeField]
    private UISprite m_uYesSprite;
    [SerializeField]
    private UISprite m_uNoSprite;
    [SerializeField]
    private UILabel m_Text;

    private string m_sYes;

    private Vector3 m_vYesSpriteInitPos = new Vector3(228.0f, -179.0f, 0);
    private Vector3 m_vYesSpriteMovePos = new Vector3(0.0f, -179.0f, 0);

    /// <summary>
    /// Expects, in order, the message text, an Action&lt;string&gt; for yes, a bool for panel mode,
    /// and the string passed to that action; a wrong type at any position makes the cast throw.
    /// </summary>
    protected override void OnOpenUI(params System.Object[] uiObjParams)
    {
        m_Text.text = uiObjParams[0].ToString();
        m_aYesAction = (Action<string>)uiObjParams[1];
        bool isPanel = (bool)uiObjParams[2];
        m_sYes = (string)uiObjParams[3];
        // Panel mode shows both buttons with yes at x 228; otherwise only yes shows, moved to x 0.
        if (isPanel)
        {
            m_uYesSprite.gameObject.SetActive(true);
            m_uNoSprite.gameObject.SetActive(true);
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
        EventDelegate.Callback onFinished = delegate ()
        {
            // The action runs before the popup closes, once the closing tween has finished.
            m_aYesAction(m_sYes);
            CloseUI();
            base.DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }

    public void ClickNo()
    {
        EventDelegate.Callback onFinished = delegate ()
        {
            CloseUI();
            base.DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }
}
