/*
 * Update-progress panel that stays hidden after start. Once shown, it rewrites its label on every
 * realtime update with the APK download progress from MSMgr as a percentage.
 */
using UnityEngine;
using G_Engine;

public class UI_Update : G_BaseUI
{
    public UILabel updateLabel;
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
    }

    /// <summary>
    /// UI更新(不受影响)
    /// </summary>
    protected override void OnRealtimeUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        updateLabel.text = "正在更新：" + MSMgr.Instance().GetDownloadAPKProgress() + "%";
    }
}
