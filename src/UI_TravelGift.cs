/*
 * Shows up to five travel gift icons per page from GDMgr's m_TravelGifts, which OnShow overwrites
 * with a fixed local list each time. m_iPageNumsIndex carries paging state between refreshes: 0
 * means the current page is the last, and 1 means more gifts remain. The gift button either shows
 * the panel again for the next page or closes it. Closing hands a fixed album entry to GDMgr and
 * opens UI_TravelAlbum, while receiving sends a sell request for the first fed pet instead.
 */
using UnityEngine;
using System.Collections.Generic;
using G_Engine;
using Pat_Game;

public class UI_TravelGift : G_BaseUI
{
    public UISprite TravelGiftButton;
    public UISprite[] TravelGifts;

    private int m_iPageNumsIndex;
    private int m_iCurTravelGiftNums;

    /// <summary>
    /// Six gifts, so the panel needs two pages: five gifts, then one.
    /// </summary>
    List<int> m_TravelGiftLocalDatas = new List<int>()
    {
        2,1,3,0,4,1
    };
    /// <summary>
    /// Album data read by UI_TravelAlbum: album 0, role 3, position (-87, 446, 0). Only the first
    /// five values are read there.
    /// </summary>
    List<int> m_MapA1LocalDatas = new List<int>()
    {
        0,3,-87,446,0, 0, 0, 0
    };

    public const int PageMaxNums = 5;

    protected override void OnAwake()
    {
        m_iPageNumsIndex = 0;
    }

    protected override void OnStart()
    {
        base.OnStart();
        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        GDMgr.Instance.m_TravelGifts = m_TravelGiftLocalDatas;
        RefreshUI();
        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTweenForTips);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        RefreshTravelGifts();
    }

    public void RefreshTravelGifts()
    {
        // Every slot is reactivated first, because the cases below only hide the unused ones.
        for (int i = 0; i < PageMaxNums; i++)
            TravelGifts[i].gameObject.SetActive(true);

        var gifts = GDMgr.Instance.m_TravelGifts;
        // The count is taken from the list only on the first page. On the second page it is the
        // remainder left by the default case.
        switch (m_iPageNumsIndex)
        {
            case 0:
                m_iCurTravelGiftNums = gifts.Count;
                break;
            default:
                break;
        }

        // Counts below five are laid out near the middle: 1 gift uses slot 2, 2 use slots 1 and 2,
        // 3 use slots 1 to 3, and 4 use slots 0 to 3.
        switch (m_iCurTravelGiftNums)
        {
            case 1:
                TravelGifts[0].gameObject.SetActive(false);
                TravelGifts[1].gameObject.SetActive(false);
                TravelGifts[2].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums]);
                TravelGifts[3].gameObject.SetActive(false);
                TravelGifts[4].gameObject.SetActive(false);
                m_iPageNumsIndex = 0;
                break;
            case 2:
                TravelGifts[0].gameObject.SetActive(false);
                TravelGifts[1].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums]);
                TravelGifts[2].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums + 1]);
                TravelGifts[3].gameObject.SetActive(false);
                TravelGifts[4].gameObject.SetActive(false);
                m_iPageNumsIndex = 0;
                break;
            case 3:
                TravelGifts[0].gameObject.SetActive(false);
                TravelGifts[1].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums]);
                TravelGifts[2].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums + 1]);
                TravelGifts[3].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums + 2]);
                TravelGifts[4].gameObject.SetActive(false);
                m_iPageNumsIndex = 0;
                break;
            case 4:
                TravelGifts[0].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums]);
                TravelGifts[1].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums + 1]);
                TravelGifts[2].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums + 2]);
                TravelGifts[3].spriteName = GetPetGift(gifts[m_iPageNumsIndex * PageMaxNums + 3]);
                TravelGifts[4].gameObject.SetActive(false);
                m_iPageNumsIndex = 0;
                break;
            case PageMaxNums:
                for (int i = 0; i < PageMaxNums; i++)
                {
                    var gift = gifts[m_iPageNumsIndex * PageMaxNums + i];
                    TravelGifts[i].spriteName = GetPetGift(gift);
                }
                m_iPageNumsIndex = 0;
                break;
            // More than five gifts: show the first five and keep the rest for the next page. With
            // six gifts this sets the index to 1 and the count to 1, so the next refresh goes to
            // case 1 and shows gifts[5] in slot 2.
            default:
                m_iPageNumsIndex = 1;
                m_iCurTravelGiftNums = gifts.Count - PageMaxNums;
                for (int i = 0; i < PageMaxNums; i++)
                {
                    var gift = gifts[i];
                    TravelGifts[i].spriteName = GetPetGift(gift);
                }
                break;
        }
    }

    public void ClickTravelGiftButton()
    {
        // Index 0 means there is no further page, so the button closes the panel. Index 1 means
        // gifts remain, so the panel is shown again to display them.
        switch (m_iPageNumsIndex)
        {
            case 0:
                ClickClose();
                break;
            case 1:
                G_MonoSingleton<G_UIMgr>.Instance().ShowUI("UI_TravelGift");
                break;
            default:
                break;
        }
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled())
            return;

        EventDelegate.Callback callBack = delegate
        {
            G_MonoSingleton<G_UIMgr>.Instance().HideUI("UI_TravelGift");
            DestroyTween();

            GDMgr.Instance.m_TravelAlbums = m_MapA1LocalDatas;
            G_MonoSingleton<G_UIMgr>.Instance().ShowUI("UI_TravelAlbum");
        };
        OnTween(TweenType.ScaleAndAlpha3, callBack);
    }

    public void ClickReceive()
    {
        if (GetTweenObjectIsActiveAndEnabled())
            return;

        EventDelegate.Callback callBack = delegate
        {
            G_MonoSingleton<G_UIMgr>.Instance().HideUI("UI_TravelGift");
            DestroyTween();
            // Sets sell type 1 before sending the sale; UI_Warehouse sets 2 for its own sales.
            G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_MainScreen>("UIMainScreen").m_iSellPetType = 1;
            SendSellPet(GDMgr.Instance.m_iCurFeedPets[0].id);
        };
        OnTween(TweenType.ScaleAndAlpha3, callBack);
    }
}
