// Stand-in for the local notification plugin (the phone's notification host): keeps a list and prints.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    /// <summary>
    /// Nothing is posted to the device; each call is only recorded here and logged.
    /// </summary>
    public static readonly List<(int id, long delayMs, string title, string message)> Scheduled = new List<(int, long, string, string)>();

    public static void ClearNotifications()
    {
        Scheduled.Clear();
        Debug.Log("LocalNotification: cleared");
    }

    public static int SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true,
        bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params Action[] actions)
    {
        Scheduled.Add((id, delayMs, title, message));
        Debug.Log("LocalNotification: #" + id + " in " + delayMs + " ms: " + title + " - " + message);
        return id;
    }
}
