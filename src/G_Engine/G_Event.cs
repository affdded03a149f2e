/*
 * A listener that holds one multicast event per argument type and is filed in G_EventHandler's
 * static table under a channel and a name. RegisterEvent records that key and adds the object to
 * the table. G_EventHandler.SendEvent later calls the CallBack overload that matches the argument,
 * and that overload fires only the event whose delegate type fits it.
 */
using UnityEngine;


namespace G_Engine
{
    public class G_Event
    {
        public event G_VoidDelegate.WithVoid OnCallBackEventVoid;

        public event G_VoidDelegate.WithInt OnCallBackEventInt;

        public event G_VoidDelegate.WithIntForBool OnCallBackEventIntForBool;

        public event G_VoidDelegate.WithDouble OnCallBackEventDouble;

        public event G_VoidDelegate.WithFloat OnCallBackEventFloat;

        public event G_VoidDelegate.WithString OnCallBackEventString;

        public event G_VoidDelegate.WithBool OnCallBackEventBool;

        public event G_VoidDelegate.WithObject OnCallBackEventObject;

        public event G_VoidDelegate.WithParamList OnCallBackEventParamList;
        public G_EventChannel m_EventChannel;
        public string m_strEventName = string.Empty;

        public void RegisterEvent(G_EventChannel eventChannel, string eventName)
        {
            if (eventChannel == G_EventChannel.Empty)
            {
                Debug.LogError("G_Event RegisterEvent: Event channel is Empty!");
                return;
            }
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.LogError("G_Event RegisterEvent: Event name is Null or Empty!");
                return;
            }
            // Unregistering comes first, while the fields still hold the old key, so
            // re-registering moves the object instead of leaving it in two lists. Re-registering
            // with the same key moves it to the end of its list, and SendEvent visits the end
            // first.
            UnregisterEvent();
            m_EventChannel = eventChannel;
            m_strEventName = eventName;
            G_EventHandler.RegisterEvent(this);
        }

        public void UnregisterEvent()
        {
            // Does nothing unless both a channel and a name are set, and clears both afterwards. A
            // second call is therefore a no-op, which is why RegisterEvent can call it
            // unconditionally.
            if (m_EventChannel != G_EventChannel.Empty && !string.IsNullOrEmpty(m_strEventName))
            {
                G_EventHandler.UnregisterEvent(this);
                m_EventChannel = G_EventChannel.Empty;
                m_strEventName = string.Empty;
            }
        }

        /// <summary>
        /// Each overload fires only its own event and does nothing when no handler is attached. For
        /// example, CallBack(5) fires OnCallBackEventInt but never OnCallBackEventFloat.
        /// </summary>
        public void CallBack()
        {
            if (OnCallBackEventVoid != null)
            {
                OnCallBackEventVoid();
            }
        }

        public void CallBack(int param)
        {
            if (OnCallBackEventInt != null)
            {
                OnCallBackEventInt(param);
            }
        }

        public void CallBack(double param)
        {
            if (OnCallBackEventDouble != null)
            {
                OnCallBackEventDouble(param);
            }
        }

        public void CallBack(float param)
        {
            if (OnCallBackEventFloat != null)
            {
                OnCallBackEventFloat(param);
            }
        }

        public void CallBack(string param)
        {
            if (OnCallBackEventString != null)
            {
                OnCallBackEventString(param);
            }
        }

        public void CallBack(bool param)
        {
            if (OnCallBackEventBool != null)
            {
                OnCallBackEventBool(param);
            }
        }
        public void CallBack(UnityEngine.Object param)
        {
            if (OnCallBackEventObject != null)
            {
                OnCallBackEventObject(param);
            }
        }

        /// <summary>
        /// A call with no arguments binds to CallBack() instead of this overload. G_EventHandler
        /// passes along the same object[] it received.
        /// </summary>
        public void CallBack(params object[] paramList)
        {
            if (OnCallBackEventParamList != null)
            {
                OnCallBackEventParamList(paramList);
            }
        }
    }
}
