using UnityEngine;
using System;
using G_Engine;

/// <summary>
/// 这是方便后期进行管理log的类.
/// 比如:发布的时候不想在log了
/// </summary>
public class G_Log : G_Singleton<G_Log> {

    void Start () {
    }
	
	void Update () {

	}

    /// <summary>
    /// 打印log等级log
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="context">Context.</param>
    public static void Log(object message, UnityEngine.Object context)
    {
        // Passing context lets the Unity console highlight that object when the entry is selected.
        Debug.Log(message, context);
    }

    /// <summary>
    /// 打印log等级log
    /// </summary>
    /// <param name="message">Message.</param>
    public static void Log(object message)
    {
        // Static, so callers need no singleton instance; every overload forwards unchanged to the
        // matching Debug call.
        Debug.Log(message);
    }

    /// <summary>
    /// 打印error等级log
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="context">Context.</param>
    public static void LogError(object message, UnityEngine.Object context)
    {
        Debug.LogError(message, context);
    }

    /// <summary>
    /// 打印error等级log
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    /// <summary>
    /// 打印warning等级log
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="context">Context.</param>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        Debug.LogWarning(message, context);
    }

    /// <summary>
    /// 打印warning等级log
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }
}
