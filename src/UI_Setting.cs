/*
 * Lets the player toggle music, share, copy invite text, close the panel, or end the session. The
 * music flag is loaded from player data in OnStart and kept in step with a sliding sprite and
 * AudioListener.pause on each toggle. The two session buttons wait for their closing tween. Then
 * they reset player data and GDMgr, hide this panel, clear the account UI, close the main screen
 * and disconnect.
 */
using UnityEngine;
using G_Engine;
using Pat_Game;
using System;

public class UI_Setting : G_BaseUI
{
    [SerializeField]
    private UISprite m_sMusicSprite;
    [SerializeField]
    private UISprite m_sSoundEffectSprite;

    /// <summary>
    /// Mirrors the player data value OpenMusic; true means music plays.
    /// </summary>
    private bool m_bMusicOn = false;

    private Vector3 m_vMusicSpriteInitPos = new Vector3(14.0f, 0, 0);
    private Vector3 m_vMusicSpriteMovePos = new Vector3(-110.0f, 0, 0);

    private Vector3 m_vSoundEffectSpriteInitPos = new Vector3(14.0f, 0, 0);
    private Vector3 m_vSoundEffectSpriteMovePos = new Vector3(-110.0f, 0, 0);

    protected override void OnAwake()
    {

    }

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();

        // Any stored value other than "0" counts as on.
        m_bMusicOn = !MSMgr.m_PlayerData.OpenMusic.Equals("0");
        // The sprite position mirrors the flag: x = -110 means on and x = 14 means off. It must be
        // moved together with m_bMusicOn.
        m_sMusicSprite.transform.localPosition = m_bMusicOn ? m_vMusicSpriteMovePos : m_vMusicSpriteInitPos;
    }

    protected override void OnShow()
    {
        RefreshUI();
        // Opening uses ScaleAndAlphaMove, while ClickClose plays ScaleAndAlphaMove2 for the
        // closing side.
        ExecuteAfterSecondsOnTween(CacheGameObject, TweenType.ScaleAndAlphaMove);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Setting");
            base.DestroyTween();
        };

        OnTween(TweenType.ScaleAndAlphaMove2, onFinished);
    }

    public void ClickLoginOut()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            // Player data and GDMgr are cleared first and the disconnect comes last, after the
            // account UI is cleared and the main screen is closed.
            MSMgr.m_PlayerData.ResetData();
            GDMgr.Instance.Clear();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Setting");
            base.DestroyTween();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_Account>("UI_Account").Clear();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").ClickClose();
            G_Engine.G_MonoSingleton<MSMgr>.Instance().Disconnect();
        };

        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }

    public void ClickChoseCoin()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            // Runs the same teardown steps, in the same order, as ClickLoginOut.
            MSMgr.m_PlayerData.ResetData();
            GDMgr.Instance.Clear();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Setting");
            base.DestroyTween();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_Account>("UI_Account").Clear();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").ClickClose();
            G_Engine.G_MonoSingleton<MSMgr>.Instance().Disconnect();
        };

        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }

    public void ClickShare()
    {
        // Starts a share of type ImageUrl, the same call UI_Share makes.
        G_MonoSingleton<MSMgr>.Instance().StartShareSDK(MSMgr.ShareType.ImageUrl, string.Empty);
    }

    public void ClickMusic()
    {
        m_bMusicOn = !m_bMusicOn;
        m_sMusicSprite.transform.localPosition = m_bMusicOn ? m_vMusicSpriteMovePos : m_vMusicSpriteInitPos;
        // Pausing AudioListener silences all audio. The "1" or "0" written to OpenMusic is what
        // OnStart reads back on the next start.
        if (m_bMusicOn)
        {
            AudioListener.pause = false;
            MSMgr.m_PlayerData.OpenMusic = "1";
        }
        else
        {
            AudioListener.pause = true;
            MSMgr.m_PlayerData.OpenMusic = "0";
        }
    }

    public void ClickSoundEffect()
    {
    }

    public void ClickInviteCardCopy()
    {
        string invitationCode = string.Empty;
        string FeedPetUrl = string.Empty;
        // Upper-cases the invitation code into {0} and puts the download link at {1} before
        // copying the text to the clipboard.
        G_Engine.G_MonoSingleton<MSMgr>.Instance().CopyToClipBoard(string.Format("玩魔法矿工，等你来挂机赚钱！请使用 {0} 邀请码注册,领取丰厚奖励,下载地址:{1}", invitationCode.ToUpper(), FeedPetUrl));
    }
}
