/*
 * Warehouse panel with an egg tab and a pet tab that share one grid of WarehouseItem rows. The
 * serialized m_aItem is used as row 0 and cloned for the others, and the rows are named Item0,
 * Item1 and so on. OnDisable clears the clones before each tab switch or close. Clicking a row
 * parses its index from the name and opens a confirmation tip whose Yes action hatches the egg or
 * sells the pet by id. Every showing starts on the egg tab.
 */
using UnityEngine;
using G_Engine;
using Pat_Game;

public class UI_Warehouse : G_BaseUI
{
    public enum WarehousePropType
    {
        WPT_Egg,
        WPT_Pet,

        Count,
    }

    [SerializeField]
    public UISprite effectMask;

    public WarehousePropType m_eWarehousePropType;

    [SerializeField]
    private WarehouseItem m_aItem;
    [SerializeField]
    private UIGrid m_uGrid;

    [SerializeField]
    private UISprite m_tButtonGoShop;

    [SerializeField]
    private UISprite m_uChangeButtonEgg;
    [SerializeField]
    private UISprite m_uChangeButtonPet;

    /// <summary>
    /// Tab buttons: the selected tab sits at y -837 and the other drops to y -854.
    /// </summary>
    private Vector3 m_vButtonEggInitPos = new Vector3(139, -837, 0);  //m_vButtonEggInitPos
    private Vector3 m_vButtonEggMovePos = new Vector3(139, -854, 0);  //m_vButtonEggMovePos
    private Vector3 m_vButtonPetInitPos = new Vector3(362, -837, 0);  //m_vButtonPetInitPos
    private Vector3 m_vButtonPetMovePos = new Vector3(362, -854, 0);  //m_vButtonPetMovePos

    protected override void OnStart()
    {
        base.OnStart();
        Rrefresh();
        // Bound here so ClickWarehouseItem can pass them to the tip: hatching for eggs, selling
        // for pets.
        m_aYesAction = this.SendBrood;
        m_aYesAction2 = this.HandleSellPet;  

        HideUI();
    }

    protected override void OnShow()
    {
        //切换为蛋按钮选择时刷新
        ClickEgg();
        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTween);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void OnDisable()
    {
        // Destroys Item1 onward and keeps the template row. With children Item0 to Item3, the loop
        // runs i from 0 to 2 and finds Item1 to Item3. Destroy takes effect at the end of the
        // frame.
        for (int i = 0; i < m_uGrid.transform.childCount-1; i++)
        {
            if (m_uGrid.transform.Find("Item" + (i + 1)) != null)
                Destroy(m_uGrid.transform.Find("Item" + (i + 1)).gameObject);
        }

        // Resets the scroll view and asks the grid to reposition its rows on its next update.
        m_uGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        m_uGrid.repositionNow = true;
    }

    public void RefreshUI()
    {
        // With no eggs, the grid is hidden and the shop button is offered instead.
        if (GDMgr.Instance.m_lEggs.Count == 0)
        {
            m_uGrid.gameObject.SetActive(false);
            m_tButtonGoShop.gameObject.SetActive(true);
        }
        else
        {
            m_uGrid.gameObject.SetActive(true);
            m_tButtonGoShop.gameObject.SetActive(false);

            var eggs = GDMgr.Instance.m_lEggs;
            for (int i = 0; i < eggs.Count; i++)
            {
                Egg data = eggs[i];
                GameObject go = m_aItem.gameObject;
                // Row 0 reuses the template itself, and later rows are copies of it that carry
                // whatever state RefreshData just gave the template; this is why RefreshData
                // resets every tween.
                if (i > 0)
                {
                    go = Instantiate(m_aItem.gameObject);
                }

                m_uGrid.AddChild(go.transform);
                go.transform.localScale = Vector3.one;
                go.name = "Item" + i;
                // Egg rows pass the egg marker text that WarehouseItem checks, plus a rotation
                // range for its wobble.
                go.GetComponent<WarehouseItem>().RefreshData("蛋", GetPetEgg(data.petType), data.name, GetPetEggRotationRange(data.petType),"孵化");
            }
        }
    }
    public void RefreshUIForSellPet()
    {
        // Unlike the egg tab, an empty pet list hides the shop button too, leaving the grid area
        // empty.
        if (GDMgr.Instance.m_iCurSellPets.Count == 0)
        {
            m_uGrid.gameObject.SetActive(false);
            m_tButtonGoShop.gameObject.SetActive(false);
            return;
        }

        m_uGrid.gameObject.SetActive(true);
        m_tButtonGoShop.gameObject.SetActive(false);
        var pets = GDMgr.Instance.m_iCurSellPets;
        for (int i = 0; i < pets.Count; i++)
        {
            Pet data = pets[i];
            GameObject go = m_aItem.gameObject;
            if (i > 0)
            {
                go = Instantiate(m_aItem.gameObject);
            }

            m_uGrid.AddChild(go.transform);
            go.transform.localScale = Vector3.one;
            go.name = "Item" + i;
            // Pet rows pass a rotation range of 0, since only egg rows rotate.
            go.GetComponent<WarehouseItem>().RefreshData("宠", GetPetSell(data.petType), data.name, 0, "出售");
        }
    }


    public void ClickGoShop()
    {
        if (GetTweenObjectIsActiveAndEnabled())
            return;

        // Resets the scroll view before closing; this path does not call OnDisable, so the rows
        // are not destroyed.
        m_uGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        m_uGrid.repositionNow = true;
        EventDelegate.Callback callBack = delegate
        {
            G_MonoSingleton<G_UIMgr>.Instance().HideUI("UI_Warehouse");
            DestroyTween();
            G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").SendGetGoods();
        };
        OnTween(TweenType.ScaleAndAlpha, callBack);
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled())
            return;

        EventDelegate.Callback callBack = delegate
        {
            // Destroys the cloned rows before hiding, so the next opening rebuilds the grid from
            // the template.
            OnDisable();

            G_MonoSingleton<G_UIMgr>.Instance().HideUI("UI_Warehouse");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha, callBack);
    }

    public void ClickWarehouseItem(GameObject gameObject)
    {
        string unitName = GDMgr.Instance.GetCCN();
        // Item names are "Item" plus the index, so Substring(4) gives the index back: Item3 yields
        // 3. It indexes the egg list or the pet list, depending on the active tab.
        int i = int.Parse(gameObject.name.Substring(4));

        if (GetTweenObjectIsActiveAndEnabled())
            return;

        switch (m_eWarehousePropType)
        {
            case WarehousePropType.WPT_Egg:
                F_Tips.CreatePanelTips("是否开始孵化：" + GDMgr.Instance.m_lEggs[i].name + "？\n\n[c07939]可以获得：" + GDMgr.Instance.m_lEggs[i].reward + " " + unitName + "[-]", m_aYesAction, true, GDMgr.Instance.m_lEggs[i].id);
                break;
            case WarehousePropType.WPT_Pet:
                F_Tips.CreatePanelTips("确认出售当前宠物：" + GDMgr.Instance.m_iCurSellPets[i].name + "？\n\n[c07939]可以获得：" + GDMgr.Instance.m_iCurSellPets[i].reward + " " + unitName + "[-]", m_aYesAction2, true, GDMgr.Instance.m_iCurSellPets[i].id);            
                break;
            default:
                break;
        }
    }

    public void HandleSellPet(string petId)
    {
        // Sell type 2 is set before sending; UI_TravelGift sets 1 for its own sales.
        G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").m_iSellPetType = 2;
        SendSellPet(petId);
    }

    /// <summary>
    /// Shows the mask and plays a ScaleAndAlpha4 tween on it. When that tween finishes, the mask is
    /// hidden and its tween removed.
    /// </summary>
    private void StartEffectMask(UISprite effectMask)
    {
        //隐藏前效果
        EventDelegate.Callback callBack = delegate
        {
            effectMask.gameObject.SetActive(false);
            DestroyTween(effectMask.gameObject);
        };

        effectMask.gameObject.SetActive(true);
        OnTweenForDestroy(effectMask.gameObject, TweenType.ScaleAndAlpha4, callBack);
    }


    public void ClickEgg()
    {
        StartEffectMask(effectMask);

        OnDisable();
        m_eWarehousePropType = WarehousePropType.WPT_Egg;
        m_uChangeButtonEgg.transform.localPosition = m_vButtonEggInitPos;
        m_uChangeButtonPet.transform.localPosition = m_vButtonPetMovePos;
        // The tab at its initial position gets depth 13 and draws above the other tab at 12. Here
        // the egg tab is raised.
        m_uChangeButtonEgg.gameObject.GetComponent<UIWidget>().depth = m_uChangeButtonEgg.transform.localPosition.Equals(m_vButtonEggInitPos) ? 13 : 12;
        m_uChangeButtonPet.gameObject.GetComponent<UIWidget>().depth = m_uChangeButtonPet.transform.localPosition.Equals(m_vButtonPetInitPos) ? 13 : 12;
        RefreshUI();
    }

    public void ClickPet()
    {
        StartEffectMask(effectMask);

        OnDisable();
        m_eWarehousePropType = WarehousePropType.WPT_Pet;
        m_uChangeButtonEgg.transform.localPosition = m_vButtonEggMovePos;
        m_uChangeButtonPet.transform.localPosition = m_vButtonPetInitPos;
        // Same rule as in ClickEgg, now raising the pet tab.
        m_uChangeButtonEgg.gameObject.GetComponent<UIWidget>().depth = m_uChangeButtonEgg.transform.localPosition.Equals(m_vButtonEggInitPos) ? 13 : 12;
        m_uChangeButtonPet.gameObject.GetComponent<UIWidget>().depth = m_uChangeButtonPet.transform.localPosition.Equals(m_vButtonPetInitPos) ? 13 : 12;
        RefreshUIForSellPet();
    }

    /// <summary>
    /// UI更新(不受影响)
    /// </summary>
    protected override void OnRealtimeUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
    }
}
