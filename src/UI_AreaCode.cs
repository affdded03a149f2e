/*
 * Builds the area code list once, on first show, from GetAreaCodeConfig, splitting each entry at
 * its first colon into the two values an AreaCodeItem shows. Clicking an item hands its index and
 * the full list to UI_Account.SetAreaCode and hides the list.
 */
using System.Collections.Generic;
using G_Engine;
using LitJson;
using UnityEngine;

public class UI_AreaCode : G_BaseUI
{
    #region FieldDefine

    #endregion

    #region FieldForLogic

    #endregion

    private bool m_bOnlyExecuteOnce;

    [SerializeField]
    private AreaCodeItem m_aItem;
    
    [SerializeField]
    private UIGrid m_uGrid;
    
    private List<string> m_sAreaCodeList;

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        RefreshUI();
    }
 
    public void RefreshUI()
    {
        if (m_bOnlyExecuteOnce)
        {
            return;
        }

        m_sAreaCodeList = GetAreaCodeConfig.GetAreaCodeConfigData();
        for (int i = 0; i < m_sAreaCodeList.Count; i++)
        {
            string cur = m_sAreaCodeList[i];
            // The first entry reuses the template item, and later ones are clones; all are added
            // to the grid.
            GameObject go = m_aItem.gameObject;
            
            if (i > 0)
            {
                go = Instantiate(m_aItem.gameObject);
            }

            m_uGrid.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
            // ClickAreaCodeItem reads the index back from this name: Substring(4) drops "Item", so
            // "Item12" gives 12.
            go.name = "Item" + i;
            go.GetComponent<AreaCodeItem>().RefreshData(cur.Substring(0, cur.IndexOf(":")),
                cur.Substring(cur.IndexOf(":") + 1));
        }
        
        m_bOnlyExecuteOnce = true;
    }

    public void ClickAreaCodeItem(GameObject gameObject)
    {
        G_UIMgr.Instance().GetUI<UI_Account>("UI_Account").
            SetAreaCode(int.Parse(gameObject.name.Substring(4)), m_sAreaCodeList);
        G_UIMgr.Instance().HideUI("UI_AreaCode");
    }
}
