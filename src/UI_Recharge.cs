/*
 * Shows a recharge description image whose file depends on the currency name from GDMgr. Showing
 * only sets CanRefreshUI, and the next OnRealtimeUpdate starts the download once and clears the
 * flag. CacheEvent then puts the downloaded texture on rechargeTexture, and closing clears it
 * again.
 */
using UnityEngine;
using G_Engine;
using System;

public class UI_Recharge : G_BaseUI
{
    public UITexture rechargeTexture;

    private bool CanRefreshUI = false;

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        CanRefreshUI = true;
        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTweenForTips);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        string CCN = GDMgr.Instance.GetCCN();
        string DownLoadUrl = string.Empty;
        string WriteName = string.Empty;
        // A CCN of exactly "SWC" selects the first image, and any other value gets the second.
        if (CCN.Equals("SWC"))
        {
            DownLoadUrl = "https://cdn.example/images/swc_desc.png";
        }
        else
        {
            DownLoadUrl = "https://cdn.example/images/aba_desc.png";
        }
        CacheImage.Cache(this, (CacheEvent)).DownLoad(DownLoadUrl, WriteName);
    }

    private void CacheEvent(Texture2D t)
    {
        rechargeTexture.mainTexture = t;
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Recharge");
            base.DestroyTween();
            // Clearing the texture here keeps the previous image from appearing on the next show
            // before its download finishes.
            rechargeTexture.mainTexture = null;
        };

        OnTween(TweenType.ScaleAndAlpha3, onFinished);
    }

    protected override void OnRealtimeUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (CanRefreshUI)
        {
            RefreshUI();
            CanRefreshUI = false;
        }
    }
}
