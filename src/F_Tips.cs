/*
 * Static helpers that open popup tip windows through the UI manager singleton. Each helper passes
 * its own arguments to OpenUI as an object array in parameter order, and differs only in the
 * window name, the boolean flag and how many values it passes.
 */
using UnityEngine;
using G_Engine;

public class F_Tips {
    
    public F_Tips()
    {
        
    }

    /// <summary>
    /// 弹出文字提示界面
    /// </summary>
    /// <param name="content">文字提示内容</param>
    public static void CreateTextTips(string content) {
        G_MonoSingleton<G_UIMgr>.Instance().OpenUI("UI_Tips", true, UI_TYPE.popups, new object[] { content });
    }

    /// <summary>
    /// 弹出带按钮的提示界面
    /// </summary>
    /// <param name="content">提示内容</param>
    /// <param name="action">按钮绑定方法</param>
    /// <param name="isDoubleButton">true,有两个按钮（确认和取消） false: 只有一个按钮（确认按钮）</param>
    public static void CreatePanelTips(string content, System.Action<string> action, bool isDoubleButton = true, string str = "")
    {
        // Opens UI_Tips2 with four values: the content, the button callback, the two-button flag
        // and the extra string.
        G_MonoSingleton<G_UIMgr>.Instance().OpenUI("UI_Tips2", false, UI_TYPE.popups, new object[] { content, action, isDoubleButton, str });
    }

    /// <summary>
    /// A call that passes a fifth argument reaches this overload, which opens UI_Tips3 and adds
    /// content2 as the fifth value.
    /// </summary>
    public static void CreatePanelTips(string content, System.Action<string> action, bool isDoubleButton = true, string str = "", string content2 = "")
    {
        G_MonoSingleton<G_UIMgr>.Instance().OpenUI("UI_Tips3", false, UI_TYPE.popups, new object[] { content, action, isDoubleButton, str , content2 });
    }
}
