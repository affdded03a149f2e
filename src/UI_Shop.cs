/*
 * Lists the goods in GDMgr.m_lGoods as a grid of ShopItem rows, lets the player sort them by three
 * columns, and buys one. RefreshUI reuses the m_aItem template as row 0 and clones it for the
 * rest, naming each row "Item" plus its index. That index links a clicked row back to m_lGoods.
 * Sorting reorders m_lGoods in place, and RefreshUIData then rewrites each row, so row i shows
 * goods i. Server amount updates change the list and redraw through HandleChangeUI, and OnDisable
 * destroys the clones.
 */
using UnityEngine;
using System.Collections.Generic;
using G_Engine;
using Pat_Game;

public class UI_Shop : G_BaseUI
{
    [SerializeField]
    private ShopItem m_aItem;
    [SerializeField]
    private UIGrid m_uGrid;

    [SerializeField]
    private UISprite m_sArrowSprite1;
    [SerializeField]
    private UISprite m_sArrowSprite2;
    [SerializeField]
    private UISprite m_sArrowSprite3;

    /// <summary>
    /// Each flag holds the current direction for its column: true sorts ascending with the arrow
    /// turned 180 degrees, and false sorts descending with no rotation.
    /// </summary>
    private bool m_bArrowChange1 = false;
    private bool m_bArrowChange2 = false;
    private bool m_bArrowChange3 = false;

    public string m_sBugGoodsPos;

    protected override void OnAwake()
    {
        // Subscribed once on awake, so amount updates reach the goods list even while the panel is
        // hidden.
        EventManager.m_NetRecEventForUpdateGoodsAmount.OnCallBackEventString += HandleNetRecEventForUpdateGoodsAmount;
    }

    private void HandleNetRecEventForUpdateGoodsAmount(string strData)
    {
        int PetType = G_Json.GetJsonKeyInt(strData, "PetType");
        int Amount = G_Json.GetJsonKeyInt(strData, "Amount");
        // Every goods entry with the matching PetType gets the new Amount, so several entries of
        // one type all update. An unknown type changes nothing but still triggers a redraw.
        for (int i = 0; i < GDMgr.Instance.m_lGoods.Count; i++)
        {
            if (GDMgr.Instance.m_lGoods[i].petType == PetType)
            {
                GDMgr.Instance.m_lGoods[i].amount = Amount;
            }
        }
        // The redraw is requested as ChangeUI through StartMainThreadHandle, and HandleChangeUI
        // below answers it with RefreshUIData.
        StartMainThreadHandle(MainThreadHandleType.ChangeUI, string.Empty);
        Debug.Log("B接收到UpdateGoodsAmount");
    }

    protected override void HandleChangeUI()
    {
        RefreshUIData();
    }

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        // m_aYesAction binds the string overload of SendBugGoods, which ClickShopItem hands to the
        // purchase prompt.
        m_aYesAction = SendBugGoods;
        HideUI();
    }

    protected override void OnShow()
    {
        RefreshUI();
        ExecuteAfterSecondsOnTween(CacheGameObject, TweenType.ScaleAndAlphaMove);

        // All three flags start true, so the first click on any column flips it to false and sorts
        // descending.
        m_bArrowChange1 = true;
        m_bArrowChange2 = true;
        m_bArrowChange3 = true;
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        if (GDMgr.Instance.m_lGoods.Count == 0)
        {
            m_uGrid.gameObject.SetActive(false);
            return;
        }
        m_uGrid.gameObject.SetActive(true);
        List<Goods> LGoods = GDMgr.Instance.m_lGoods;
        for (int i = 0; i < LGoods.Count; i++)
        {
            Goods iGoods = LGoods[i];
            GameObject AItem = m_aItem.gameObject;
            // Row 0 is the template itself, reparented into the grid, and only rows 1 and up are
            // new clones, which is why OnDisable spares Item0.
            if (i > 0)
            {
                AItem = Instantiate(m_aItem.gameObject);
            }
            m_uGrid.AddChild(AItem.transform);
            AItem.transform.localScale = Vector3.one;
            // The "Item" prefix is four characters long, which ClickShopItem relies on when it
            // cuts out the index with Substring(4); "Item3" gives "3".
            AItem.name = "Item" + i;
            AItem.GetComponent<ShopItem>().RefreshData(iGoods.hot, GetPetIcon(iGoods.petType), iGoods.name, iGoods.maxFeedTimes.ToString(), iGoods.reward.ToString(),
                iGoods.amount.ToString(), iGoods.price.ToString(), iGoods.feedOnceCost.ToString(), i);
        }
    }

    public void RefreshUIData()
    {
        List<Goods> LGoods = GDMgr.Instance.m_lGoods;
        // Assumes the grid already has at least as many children as m_lGoods has entries, as built
        // by RefreshUI.
        for (int i = 0; i < LGoods.Count; i++)
        {
            Goods iGoods = LGoods[i];
            m_uGrid.GetChild(i).GetComponent<ShopItem>().RefreshData(iGoods.hot, GetPetIcon(iGoods.petType), iGoods.name, iGoods.maxFeedTimes.ToString(), iGoods.reward.ToString(),
                iGoods.amount.ToString(), iGoods.price.ToString(), iGoods.feedOnceCost.ToString(), i);
        }
    }

    public void OnDisable()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop, which walks the names Item1 up to the last clone.
        for (int i = 0; i < m_uGrid.transform.childCount - 1; i++)
        {
            if (m_uGrid.transform.Find("Item" + (i + 1)) != null)
            {
                GameObject.Destroy(m_uGrid.transform.Find("Item" + (i + 1)).gameObject);
                m_uGrid.GetChild(i).GetComponent<ShopItem>().ClearData();
            }
        }
    }

    private bool CanClick()
    {
        // Sort clicks are accepted only when the last grid row sits at local x 0.
        return m_uGrid.GetChild(m_uGrid.transform.childCount - 1).GetComponent<ShopItem>().transform.localPosition.x == 0;
    }

    public void ClickGoWarehouse()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Shop");
            base.DestroyTween();
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").SendGetEggs(false);
        };

        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }
        EventDelegate.Callback onFinished = delegate ()
        {
            G_Engine.G_MonoSingleton<G_Engine.G_UIMgr>.Instance().HideUI("UI_Shop");
            base.DestroyTween();
        };

        OnTween(TweenType.ScaleAndAlpha, onFinished);
    }

    public void ClickShopItem(GameObject gameObject)
    {
        if (GetTweenObjectIsActiveAndEnabled()) { return; }

        m_sBugGoodsPos = gameObject.name.Substring(4);
        // Passes the prompt text, m_aYesAction, true and the row index, in the order
        // UI_Tips2.OnOpenUI reads its four parameters; its ClickYes hands the last one to the
        // action.
        F_Tips.CreatePanelTips("您是否购买此宠物？", m_aYesAction, true, gameObject.name.Substring(4));
    }

    public void ClickCultureNums()
    {
        if (GDMgr.Instance.m_lGoods.Count == 0)
        {
            return;
        }

        if (!CanClick())
        {
            return;
        }
        // ResetArrowSprite clears every arrow's rotation and highlight before this column's arrow
        // is set, but leaves the other columns' direction flags as they were.
        ResetArrowSprite(0);
        // After a fresh show, the first click turns true into false, keeps the arrow at 0 degrees
        // and sorts by maxFeedTimes high to low. A second click sorts low to high with the arrow
        // at 180.
        m_bArrowChange1 = !m_bArrowChange1;
        m_sArrowSprite1.transform.localRotation = Quaternion.Euler(0, 0, m_bArrowChange1 ? 180 : 0);
        if (m_bArrowChange1)
        {
            GDMgr.Instance.m_lGoods.Sort((Goods x, Goods y) => { return x.maxFeedTimes.CompareTo(y.maxFeedTimes); });
        }
        else
        {
            GDMgr.Instance.m_lGoods.Sort((Goods x, Goods y) => { return y.maxFeedTimes.CompareTo(x.maxFeedTimes); });
        }
        RefreshUIData();
    }

    public void ClickFinalPrice()
    {
        if (GDMgr.Instance.m_lGoods.Count == 0)
        {
            return;
        }

        if (!CanClick())
        {
            return;
        }
        ResetArrowSprite(1);
        m_bArrowChange2 = !m_bArrowChange2;
        m_sArrowSprite2.transform.localRotation = Quaternion.Euler(0, 0, m_bArrowChange2 ? 180 : 0);
        if (m_bArrowChange2)
        {
            GDMgr.Instance.m_lGoods.Sort((Goods x, Goods y) => { return x.reward.CompareTo(y.reward); });
        }
        else
        {
            GDMgr.Instance.m_lGoods.Sort((Goods x, Goods y) => { return y.reward.CompareTo(x.reward); });
        }
        RefreshUIData();
    }

    public void ClickBuyPrice()
    {
        if (GDMgr.Instance.m_lGoods.Count == 0)
        {
            return;
        }

        if (!CanClick())
        {
            return;
        }
        ResetArrowSprite(2);
        m_bArrowChange3 = !m_bArrowChange3;
        m_sArrowSprite3.transform.localRotation = Quaternion.Euler(0, 0, m_bArrowChange3 ? 180 : 0);
        if (m_bArrowChange3)
        {
            GDMgr.Instance.m_lGoods.Sort((Goods x, Goods y) => { return x.price.CompareTo(y.price); });
        }
        else
        {
            GDMgr.Instance.m_lGoods.Sort((Goods x, Goods y) => { return y.price.CompareTo(x.price); });
        }
        RefreshUIData();
    }

    private void ResetArrowSprite(int index)
    {
        m_sArrowSprite1.spriteName = "ShopArrow_Main";
        m_sArrowSprite2.spriteName = "ShopArrow_Main";
        m_sArrowSprite3.spriteName = "ShopArrow_Main";
        m_sArrowSprite1.transform.localRotation = Quaternion.identity;
        m_sArrowSprite2.transform.localRotation = Quaternion.identity;
        m_sArrowSprite3.transform.localRotation = Quaternion.identity;
        // An index outside 0 to 2 leaves all three arrows on the plain sprite.
        switch (index)
        {
            case 0:
                m_sArrowSprite1.spriteName = "ShopArrow_Press";
                break;
            case 1:
                m_sArrowSprite2.spriteName = "ShopArrow_Press";
                break;
            case 2:
                m_sArrowSprite3.spriteName = "ShopArrow_Press";
                break;
        }
    }

    public void SendBugGoods(string pos)
    {
        // The verification code is read from the UI_BuyVCC panel's input at send time.
        string vcc = G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_BuyVCC>("UI_BuyVCC").m_uVerificationCode.value;
        bool noPassword = false;
        // pos must parse as an int and be a valid index into m_lGoods as currently sorted; a
        // non-numeric string makes int.Parse throw.
        int petType = GDMgr.Instance.m_lGoods[int.Parse(pos)].petType;
        C2S_Buy iC2SBuy = new C2S_Buy();
        G_MonoSingleton<MSMgr>.Instance().SendWebSocket(iC2SBuy.CreateBuyMsg(petType, vcc, noPassword));
    }

    public void SendBugGoods()
    {
        // This parameterless form buys the row stored by the last ClickShopItem.
        SendBugGoods(m_sBugGoodsPos);
    }

    protected override void OnRealtimeUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
    }
}
