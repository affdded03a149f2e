/*
 * A static registry that routes messages to G_Event listeners by a channel value and a string
 * name. RegisterEvent files a listener in a two-level table and refuses nulls, empty keys and
 * repeats; UnregisterEvent takes it out again. Each SendEvent overload checks the keys and logs an
 * error and returns if the channel or name was never registered. Otherwise it calls the listener's
 * CallBack overload of the same argument type on every entry, newest first. The table and its
 * listeners are shared by all callers through the static field.
 */
using UnityEngine;
using System.Collections.Generic;

namespace G_Engine
{
    public class G_EventHandler
    {
        /// <summary>
        /// Maps a channel to its event names, and each name to its listeners in registration order.
        /// Inner dictionaries and lists are created on first registration and are never removed,
        /// even when they become empty.
        /// </summary>
        private static Dictionary<G_EventChannel, Dictionary<string, List<G_Event>>> m_EventHandlerDict = new Dictionary<G_EventChannel, Dictionary<string, List<G_Event>>>();

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="cEvent"></param>
        public static void RegisterEvent(G_Event cEvent)
        {
            // These checks also guard direct calls that bypass G_Event.RegisterEvent. A listener
            // with no key is logged and not added.
            if (cEvent == null)
            {
                Debug.LogError("G_EventHandler RegisterEvent: Event is Null!");
                return;
            }
            if (cEvent.m_EventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler RegisterEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(cEvent.m_strEventName))
            {
                Debug.LogError("G_EventHandler RegisterEvent: Event name is Null or Empty!");
                return;
            }

            // Creates the channel's dictionary and then the name's list on first use, so the
            // lookup below always finds a list.
            if (!m_EventHandlerDict.ContainsKey(cEvent.m_EventChannel))
            {
                m_EventHandlerDict[cEvent.m_EventChannel] = new Dictionary<string, List<G_Event>>();
            }

            if (!m_EventHandlerDict[cEvent.m_EventChannel].ContainsKey(cEvent.m_strEventName))
            {
                m_EventHandlerDict[cEvent.m_EventChannel][cEvent.m_strEventName] = new List<G_Event>();
            }

            List<G_Event> listEvent = m_EventHandlerDict[cEvent.m_EventChannel][cEvent.m_strEventName];

            // G_Event defines no equality operator, so == compares references. The same object is
            // refused a second time, but two separate G_Event instances under one key are both
            // kept and both called.
            for (int i = 0; i < listEvent.Count; i++)//以防重复注册
            {
                if (listEvent[i] == cEvent)
                {
                    Debug.LogWarning("G_EventHandler RegisterEvent: Event already register!");
                    return;
                }
            }

            // Appending keeps registration order, and SendEvent walks the list from the end, so
            // the newest listener is called first. Example: register a, then b, under (channel,
            // "Hit"); a send calls b, then a.
            listEvent.Add(cEvent);
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        /// <param name="cEvent"></param>
        public static void UnregisterEvent(G_Event cEvent)
        {
            // Unlike registration, a missing channel or name is an error here, since there is
            // nothing to remove.
            if (cEvent == null)
            {
                Debug.LogError("G_EventHandler UnregisterEvent: Event is Null!");
                return;
            }
            if (cEvent.m_EventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler UnregisterEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(cEvent.m_strEventName))
            {
                Debug.LogError("G_EventHandler UnregisterEvent: Event name is Null or Empty!");
                return;
            }
            // A key that was never registered is logged as an error. A key whose listeners have
            // all been removed still exists with an empty list, so that case passes these checks
            // silently.
            if (!m_EventHandlerDict.ContainsKey(cEvent.m_EventChannel))
            {
                Debug.LogError("G_EventHandler UnregisterEvent Channel:" + cEvent.m_EventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[cEvent.m_EventChannel].ContainsKey(cEvent.m_strEventName))
            {
                Debug.LogError("G_EventHandler UnregisterEvent Name:" + cEvent.m_strEventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[cEvent.m_EventChannel][cEvent.m_strEventName];

            // Only the first match is removed, and RegisterEvent refuses duplicates. If the object
            // is not in the list, nothing happens and nothing is logged.
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listEventItem = listEvent[i];
                if (listEventItem == cEvent)
                {
                    listEvent.Remove(listEventItem);
                    break;
                }
            }
        }


        /// <summary>
        /// 发送无参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName)
        {
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            // A send to a channel or name with no registration is logged as an error and dropped.
            // A name whose listeners were all unregistered still has its empty list, so the send
            // calls nothing and logs nothing.
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            // Walking from the end lets a listener unregister itself, or a null slot be removed by
            // index, without shifting the entries still to visit. A listener registered during the
            // send is appended past the starting index and is not called this time.
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    // Fires only OnCallBackEventVoid; listeners subscribed only to typed events
                    // receive nothing from this overload.
                    listItem.CallBack();
                }
                else
                {
                    // RemoveAt(i) shifts only entries above i, so the loop safely continues at i -
                    // 1.
                    listEvent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 发送int参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        /// <param name="param"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName, int param)
        {
            // Same checks and backward walk as the no-argument overload; only the CallBack
            // overload chosen differs, here firing OnCallBackEventInt.
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    listItem.CallBack(param);
                }
                else
                {
                    listEvent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 发送double参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        /// <param name="param"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName, double param)
        {
            // SendEvent(ch, "Speed", 2.5) binds here, but a float such as 2.5f binds to the float
            // overload instead. Listeners on OnCallBackEventDouble therefore do not hear float
            // sends.
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    listItem.CallBack(param);
                }
                else
                {
                    listEvent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 发送float参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        /// <param name="param"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName, float param)
        {
            // An int value reaches the int overload rather than this one. For example,
            // SendEvent(ch, "Hp", 3) fires OnCallBackEventInt, not OnCallBackEventFloat.
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    listItem.CallBack(param);
                }
                else
                {
                    listEvent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 发送string参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        /// <param name="param"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName, string param)
        {
            // A string argument binds here rather than to the params overload, so it fires
            // OnCallBackEventString.
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    listItem.CallBack(param);
                }
                else
                {
                    listEvent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 发送bool参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        /// <param name="param"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName, bool param)
        {
            // Same checks and backward walk as above, firing OnCallBackEventBool on each listener.
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    listItem.CallBack(param);
                }
                else
                {
                    listEvent.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 发送params object[]参数消息
        /// </summary>
        /// <param name="eventChannel"></param>
        /// <param name="eventName"></param>
        /// <param name="paramList"></param>
        public static void SendEvent(G_EventChannel eventChannel, string eventName, params object[] paramList)
        {
            // Calls with two or more extra arguments land here. Every listener receives the same
            // array, so a listener that writes into it changes what later listeners see.
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_EventHandler SendEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent:" + eventName + " is Null or Empty!");
                return;
            }
            if (!m_EventHandlerDict.ContainsKey(eventChannel))
            {
                Debug.LogError("G_EventHandler SendEvent Channel:" + eventChannel.ToString() + " doesn't exist!");
                return;
            }

            if (!m_EventHandlerDict[eventChannel].ContainsKey(eventName))
            {
                Debug.LogError("G_EventHandler SendEvent Name:" + eventName + " doesn't exist!");
                return;
            }

            List<G_Event> listEvent = m_EventHandlerDict[eventChannel][eventName];
            for (int i = listEvent.Count - 1; i >= 0; i--)
            {
                G_Event listItem = listEvent[i];
                if (listItem != null)
                {
                    // An object[] argument binds to CallBack(params object[]) in its normal form,
                    // handing over the array unchanged.
                    listItem.CallBack(paramList);
                }
                else
                {
                    listEvent.RemoveAt(i);
                }
            }
        }
    }
}
