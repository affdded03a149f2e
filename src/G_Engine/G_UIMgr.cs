/*
 * Tracks UI panels as GameObjects, keyed by name, in a list of opened panels. Opening reuses a
 * listed panel of that name; otherwise it loads a prefab through G_ResMgr from a folder chosen by
 * UI_TYPE, instantiates it under the "Screens" or "Popups" scene object, names it and lists it.
 * Either way, the panel's G_BaseUI.OpenUI receives the parameters. Closing only moves a panel from
 * the opened list to a dirty list, and Update hides and destroys dirty panels on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;


namespace G_Engine
{
    /// <summary>
    /// Picks the prefab folder and parent in ReallyOpenUI; only screens uses the "Screens" parent.
    /// </summary>
    public enum UI_TYPE
    {
        none = 0,

        screens,
        popups,
        dynamic,

    }

    public class G_UIMgr :  G_MonoSingleton<G_UIMgr>
    {
        /// <summary>
        /// Opened panels in the order they were added, found by a linear scan where the first name
        /// match wins. Only AddOpenedUIsList refuses a duplicate name.
        /// </summary>
        private  List<GameObject> m_OpenedUIsList = new List<GameObject>();


        /// <summary>
        /// Panels closed since the last Update; they stay active in the scene until then.
        /// </summary>
        private List<GameObject> m_DirtyUIList = new List<GameObject>();


        private void Update()
        {
            // SetActive(false) hides each panel at once, and Destroy removes it after 0.1 seconds;
            // the list is then cleared.
            if (m_DirtyUIList.Count > 0)// 删除脏的
            {
                for (int i = m_DirtyUIList.Count - 1; i >= 0; i--)
                {
                    m_DirtyUIList[i].SetActive(false);
                    Destroy(m_DirtyUIList[i], 0.1f);
                }
                m_DirtyUIList.Clear();
            }
        }

        /// <summary>
        /// 获取界面
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="uiName"></param>
        /// <returns></returns>
        public T GetUI<T>(string uiName) where T : G_BaseUI
        {
            // Returns null when no panel has that name (GetUIObject logs an error) and also when
            // the panel lacks a T component.
            GameObject uiGo = GetUIObject(uiName);
            if (uiGo != null)
            {
                return uiGo.GetComponent<T>();
            }
            return null;
        }

        /// <summary>
        /// 获取界面物体
        /// </summary>
        /// <param name="uiName"></param>
        /// <returns></returns>
        public GameObject GetUIObject(string uiName)
        {
            if (string.IsNullOrEmpty(uiName))
            {
                Debug.LogError("GetUIObject uiName is Null or Empty!");
                return null;
            }
            foreach (var uiGo in m_OpenedUIsList)
            {
                if (uiGo.name == uiName)
                {
                    return uiGo;
                }
            }
            // Any miss is logged as an error, so callers that only want to test presence should
            // use IsOpenedUI, which returns false quietly.
            Debug.LogError("m_OpenedUIsList GetUIObject Failure! uiType :" + uiName);

            return null;
        }

        /// <summary>
        /// 查找是否已打开界面
        /// </summary>
        /// <param name="uiName"></param>
        /// <returns></returns>
        public bool IsOpenedUI(string uiName)
        {
            if (string.IsNullOrEmpty(uiName))
            {
                Debug.LogError("IsOpenedUI uiGo is Null or Empty!");
                return false;
            }
            foreach (var uiGo in m_OpenedUIsList)
            {
                if (uiGo.name == uiName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否已开启界面
        /// </summary>
        /// <param name="uiGo"></param>
        /// <returns></returns>
        public bool IsOpenedUI(GameObject uiGo)
        {
            if (uiGo == null)
            {
                Debug.LogError("IsOpenedUI uiGo is Null!");
                return false;
            }
            foreach (var go in m_OpenedUIsList)
            {
                if (go == uiGo)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="uiName"></param>
        /// <param name="UiType"></param>
        public void OpenUI(string uiName,bool isOpen, UI_TYPE UiType = UI_TYPE.none, params object[] uiObjParams)
        {
            // isOpen sets the active state only for a newly created panel; a reused panel keeps
            // its current state.
            ReallyOpenUI(false, uiName, isOpen, string.Empty, UiType, uiObjParams);
        }

        /// <summary>
        /// 以新的名字打开界面，可用于同界面多面板打开
        /// </summary>
        /// <param name="uiName"></param>
        /// <param name="uiObjParams"></param>
        public void OpenUIForName(string uiName, string gameObjectName, bool isOpen, UI_TYPE UiType = UI_TYPE.none, params object[] uiObjParams)
        {
            // Reuse is checked against uiName, but the new object is named gameObjectName, so
            // repeated calls keep creating instances unless a listed panel is itself named uiName.
            // Example: OpenUIForName("Bag", "Bag_2", true) creates "Bag_2", which
            // GetUIObject("Bag_2") finds.
            ReallyOpenUI(false, uiName,isOpen, gameObjectName, UiType,uiObjParams);
        }

        /// <summary>
        /// 打开界面,并关闭其他界面
        /// </summary>
        /// <param name="uiName"></param>
        /// <param name="uiObjParams"></param>
        public void OpenUICloseOthers(string uiName, UI_TYPE UiType = UI_TYPE.none, params object[] uiObjParams)
        {
            // CloseUIAll empties the opened list first, so this always instantiates a fresh panel
            // even if one of that name was open. The old panels are destroyed on the next Update.
            ReallyOpenUI(true, uiName,true, string.Empty, UiType, uiObjParams);
        }




        /// <summary>
        /// 真正打开界面逻辑
        /// </summary>
        /// <param name="isCloseOthers"></param>
        /// <param name="uiName"></param>
        /// <param name="gameObjectName"></param>
        /// <param name="uiParams"></param>
        private void ReallyOpenUI(bool isCloseOthers, string uiName, bool isOpen, string gameObjectName,UI_TYPE UiType= UI_TYPE.none, params object[] uiParams)
        {
            if (isCloseOthers)
            {
                CloseUIAll();
            }
            // The first listed panel named uiName is reopened with the new parameters. UiType,
            // isOpen and gameObjectName are ignored on this path.
            foreach (var go in m_OpenedUIsList)
            {
                if (go.name == uiName)
                {
                    var ui = go.gameObject.GetComponent<G_BaseUI>();
                    if (ui != null)
                    {
                        ui.OpenUI(uiParams);
                    }
                    return;
                }
            }
            GameObject prefab;
            Transform uiRoot;

            // Example: uiName "Shop" with UI_TYPE.popups loads "Prefabs/Popups/Shop" under
            // "Popups". dynamic loads from Dynamics, and none or any other value loads from Other,
            // all under "Popups".
            switch (UiType)
            {
                case UI_TYPE.screens:
                    prefab = G_ResMgr.Instance().LoadRes("Prefabs/Screens/" + uiName) as GameObject;
                    uiRoot = GameObject.Find("Screens").transform;
                    break;
                case UI_TYPE.popups:
                    prefab = G_ResMgr.Instance().LoadRes("Prefabs/Popups/" + uiName) as GameObject;
                    uiRoot = GameObject.Find("Popups").transform;
                    break;
                case UI_TYPE.dynamic:
                    prefab = G_ResMgr.Instance().LoadRes("Prefabs/Dynamics/" + uiName) as GameObject;
                    uiRoot = GameObject.Find("Popups").transform;
                    break;
                case UI_TYPE.none:
                    prefab = G_ResMgr.Instance().LoadRes("Prefabs/Other/" + uiName) as GameObject;
                    uiRoot = GameObject.Find("Popups").transform;
                    break;
                default:
                    prefab = G_ResMgr.Instance().LoadRes("Prefabs/Other/" + uiName) as GameObject;
                    uiRoot = GameObject.Find("Popups").transform;
                    break;
            }
            if (prefab == null)
            {
                G_Log.LogError("can not find prefab in resource!");
                return;
            }

            var uiObject = Instantiate(prefab);
            if (uiRoot != null)
            {
                // Setting parent keeps the world transform, so local position and scale are reset
                // to place the panel at the root's origin at unit scale.
                uiObject.transform.parent = uiRoot;
                uiObject.transform.localPosition = Vector3.zero;
                uiObject.transform.localScale = Vector3.one;
            }
            uiObject.SetActive(isOpen);
            // 名字
            if (string.IsNullOrEmpty(gameObjectName))
            {
                // Using prefab.name drops the "(Clone)" suffix that Instantiate adds, so later
                // lookups by uiName find the panel when the prefab is named uiName.
                uiObject.name = prefab.name;
            }
            else
            {
                uiObject.name = gameObjectName;
            }


            // The panel is listed before OpenUI runs, so code inside OpenUI can already find it
            // through GetUIObject. OpenUI is called even when isOpen is false.
            m_OpenedUIsList.Add(uiObject);
            var baseUI = uiObject.GetComponent<G_BaseUI>();
            if (baseUI != null)
            {
                baseUI.OpenUI(uiParams);
            }


        }

     

        /// <summary>
        /// 关闭所有界面
        /// </summary>
        public void CloseUIAll()
        {
            // Walks backwards because ExecuteCloseUI removes each panel from m_OpenedUIsList.
            for (int i = m_OpenedUIsList.Count - 1; i >= 0; i--)
            {
                ExecuteCloseUI(m_OpenedUIsList[i]);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="uiName"></param>
        public void CloseUI(string uiName)
        {
            GameObject go = GetUIObject(uiName);
            if (go != null)
            {
                ExecuteCloseUI(go);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="go"></param>
        public void CloseUI(GameObject go)
        {
            // Only listed panels are closed; other objects are ignored without a log.
            if (IsOpenedUI(go))
            {
                ExecuteCloseUI(go);
            }
        }

        /// <summary>
        /// 执行关闭界面
        /// </summary>
        /// <param name="go"></param>
        private void ExecuteCloseUI(GameObject go)
        {
            if (go != null)
            {
                // The panel stays active until the next Update. Opening the same name during that
                // gap creates a new instance, since the old one is no longer listed.
                m_DirtyUIList.Add(go);
                m_OpenedUIsList.Remove(go);
            }
        }
        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="uiName"></param>
        public void ShowUI(string uiName)
        {
            GameObject go = GetUIObject(uiName);
            if (go != null)
            {
                G_BaseUI ui = go.gameObject.GetComponent<G_BaseUI>();
                if (ui != null)
                {
                    ui.ShowUI();
                }
            }
        }

        public void HideUI(string uiName)
        {
            GameObject go = GetUIObject(uiName);
            if (go != null)
            {
                G_BaseUI ui = go.gameObject.GetComponent<G_BaseUI>();
                if (ui != null)
                {
                    ui.HideUI();
                }
            }
        }
        /// <summary>
        /// Lists a panel created elsewhere, skipping it if any listed panel already has the same
        /// name.
        /// </summary>
        public void AddOpenedUIsList(GameObject uiGO)
        {
            foreach (var go in m_OpenedUIsList)
            {
                if (go.name == uiGO.name)
                {
                    return;
                }
            }
            m_OpenedUIsList.Add(uiGO);
        }
    }

}
