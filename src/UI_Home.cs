/*
 * Drives a three-tab pet screen whose tabs show a home list, a gift list or a paged album of four
 * map pictures. OnShow puts the built-in home and gift lists into GDMgr.Instance, resets the album
 * page to 0 and opens the Home tab. Each tab click clears the grid clones through OnDisable,
 * records the mode in m_ePetHomeType and redraws from the GDMgr lists. Grid rows are named "Item"
 * plus their list index; click handlers parse that index back out, and OnDisable uses it to find
 * clones. The album page index m_iBottomPointIndex wraps over 0 to 2 and changes through the arrow
 * buttons or through a mostly horizontal mouse drag handled in OnGUI while the Album tab is open.
 */
using UnityEngine;
using System.Collections.Generic;
using G_Engine;
using Pat_Game;

public class UI_Home : G_BaseUI
{
    /// <summary>
    /// Last drag direction recognised in OnGUI; nullVector means none has been recognised since the
    /// last mouse-up.
    /// </summary>
    private enum slideVector
    {
        nullVector = 0,
        up,
        down,
        left,
        right
    }
  

    #region EnumInfo
    /// <summary>
    /// Tab mode kept in m_ePetHomeType; only Album lets OnGUI turn drags into page changes.
    /// </summary>
    public enum PetHomeType
    {
        Home = 0,
        Gift,
        Album,
        Count
    }

    public enum PetHomeItemType
    {
        Lock = 0,
        Unlock,
        Travel,
        TravelBack,
        Count
    }
    #endregion

    #region SerializeField
    /// <summary>
    /// Overlay flashed by StartEffectMask on every tab switch; the tween callback hides it again.
    /// </summary>
    [SerializeField]public UISprite effectMask;

	/// <summary>
	/// Template for home rows: it is itself the row at index 0, and only rows 1 and up are clones
	/// of it.
	/// </summary>
	[SerializeField]private PetHomeItem m_aItem;

	[SerializeField]private UIGrid m_uGrid;

	/// <summary>
	/// Template for gift rows, used the same way as m_aItem: row 0 is the template, later rows are
	/// clones.
	/// </summary>
	[SerializeField]private PetGiftItem m_aGiftItem;
	
	[SerializeField]private UIGrid m_uGiftGrid;

    /// <summary>
    /// Tab headers restyled by ResetArrowSprite; ClickHome, ClickGift and ClickAlbum pass 0, 1 and
    /// 2, which light sprite 1, 2 and 3.
    /// </summary>
    [SerializeField]private UISprite m_sArrowSprite1;

    [SerializeField]private UISprite m_sArrowSprite2;

    [SerializeField]private UISprite m_sArrowSprite3;

    /// <summary>
    /// Album slots A to D; RefreshUI_AlbumSprites sets their sprite and position for each page, and
    /// ClickAlbumSpriteA to D react to them.
    /// </summary>
    [SerializeField]private UISprite m_sAlbumSpriteA;

    [SerializeField]private UISprite m_sAlbumSpriteB;
    
    [SerializeField]private UISprite m_sAlbumSpriteC;
    
    [SerializeField]private UISprite m_sAlbumSpriteD;

    [SerializeField]private Transform m_tAlbums;

    /// <summary>
    /// Page dots; RefreshBottomPoints indexes the first BottomPointMaxNums (3) entries, so the
    /// array needs at least three.
    /// </summary>
    [SerializeField]public UISprite[] m_sBottomPoints;

    [SerializeField]private UISprite m_sBottomArrowLeft;
    
    [SerializeField]private UISprite m_sBottomArrowRight;

    [SerializeField]private Transform m_tBottomPoints;

    /// <summary>
    /// Shown for the Home and Gift tabs, hidden for Album.
    /// </summary>
    [SerializeField]private UISlider m_uPetHomeSlider;
    #endregion

    #region PrivateInfo
    #region PetHomeData

    /// <summary>
    /// Per-picture lists handed by reference to GDMgr.Instance.m_TravelAlbums when an album slot is
    /// clicked. The MapA, MapB and MapC lists belong to pages 0, 1 and 2, and their first two
    /// values equal that page index.
    /// </summary>
    List<int> m_MapA1LocalDatas = new List<int>()
    {
        0, 0, 
        1514, 266,
        0, 0, 0, 0
    };
    
    List<int> m_MapA2LocalDatas = new List<int>()
    {
        0, 0, 
        300, 287,
        0, 0, 0, 0
    };
    
    List<int> m_MapA3LocalDatas = new List<int>()
    {
        0, 0, 
        -40, 653,
        0, 0, 0, 0
    };
    
    List<int> m_MapA4LocalDatas = new List<int>()
    {
        0, 0, 
        -1298, 479,
        0, 0, 0, 0
    };
    
    List<int> m_MapB1LocalDatas = new List<int>()
    {
        1, 1, 
        -651, 706,
        0, 0, 0, 0
    };
    
    List<int> m_MapB2LocalDatas = new List<int>()
    {
        1, 1, 
        -307, 223,
        0, 0, 0, 0
    };
    
    List<int> m_MapB3LocalDatas = new List<int>()
    {
        1, 1, 
        43, 401,
        0, 0, 0, 0
    };
    
    List<int> m_MapB4LocalDatas = new List<int>()
    {
        1, 1, 
        532, 262,
        0, 0, 0, 0
    };

    List<int> m_MapC1LocalDatas = new List<int>()
    {
        2, 2, 
        538, 528,
        0, 0, 0, 0
    };
    
    List<int> m_MapC2LocalDatas = new List<int>()
    {
        2, 2, 
        -1, 228,
        0, 0, 0, 0
    };
    
    List<int> m_MapC3LocalDatas = new List<int>()
    {
        2, 2, 
        38, 628,
        0, 0, 0, 0
    };
    
    List<int> m_MapC4LocalDatas = new List<int>()
    {
        2, 2, 
        -563, 568,
        0, 0, 0, 0
    };
    
    /// <summary>
    /// Drag anchor in the coordinates of Event.current.mousePosition, where y grows downward; OnGUI
    /// moves it to end after each recognised step.
    /// </summary>
    Vector2 st = Vector2.zero;
    
    /// <summary>
    /// Latest pointer position sampled during a drag once timer passes offsetTime.
    /// </summary>
    Vector2 end = Vector2.zero;

    public float offsetTime = 0.01f;  //手势识别间隔（防止时间过长）

    /// <summary>
    /// Built-in home entries, petType 0 to 9; the first four cover all four PetHomeItemType states.
    /// OnShow places this list object itself in GDMgr.Instance.m_lPetHomes, so a change made
    /// through either reference shows in both.
    /// </summary>
    List<PetHome> m_PetHomeLocalDatas = new List<PetHome>()
	{
		new PetHome()
		{
		id = string.Empty,
		petType = 0,
		petHomeType = (int)PetHomeItemType.Unlock,
		petTravelTime = 1,
		},
        new PetHome()
        {
        id = string.Empty, 
        petType = 1,
        petHomeType = (int)PetHomeItemType.Travel, 
        petTravelTime = 2,
        },
        new PetHome() 
        {
        id = string.Empty,
        petType = 2,
        petHomeType = (int)PetHomeItemType.TravelBack,
        petTravelTime = 3,
        },
        new PetHome()
        {
        id = string.Empty,
        petType = 3, 
        petHomeType = (int)PetHomeItemType.Lock,
        petTravelTime = 4,
        },
		new PetHome() 
		{
		id = string.Empty, 
		petType = 4, 
		petHomeType = (int)PetHomeItemType.Unlock, 
		petTravelTime = 4,
		},
		new PetHome() 
		{
		id = string.Empty, 
		petType = 5, 
		petHomeType = (int)PetHomeItemType.Unlock, 
		petTravelTime = 4,
		},
		new PetHome() 
		{
		id = string.Empty, 
		petType = 6, 
		petHomeType = (int)PetHomeItemType.Unlock, 
		petTravelTime = 4,
		},
		new PetHome() 
		{
		id = string.Empty, 
		petType = 7, 
		petHomeType = (int)PetHomeItemType.Unlock, 
		petTravelTime = 4,
		},
		new PetHome() 
		{
		id = string.Empty, 
		petType = 8, 
		petHomeType = (int)PetHomeItemType.Unlock, 
		petTravelTime = 4,
		},
		new PetHome() 
		{
		id = string.Empty, 
		petType = 9, 
		petHomeType = (int)PetHomeItemType.Unlock, 
		petTravelTime = 4,
		}
	};
	#endregion

	#region PetGiftData
	/// <summary>
	/// Built-in gift entries with ids "1" to "9" and petGiftType 0 to 8. The list is shared with
	/// GDMgr.Instance.m_lPetGifts the same way, and ClickPetGiftsItem reads gift names from it by
	/// row index.
	/// </summary>
	List<PetGift> m_PetGiftLocalDatas = new List<PetGift>()
	{
		new PetGift() 
		{
        id = "1",
		petGiftType = 0, 
		petGiftName = "棒棒糖",
		petGiftNums = 0, 
		},
        new PetGift() 
        {
        id = "2",
        petGiftType = 1, 
        petGiftName = "爆米花",
        petGiftNums = 20, 
        },
        new PetGift() 
        {
        id = "3",
        petGiftType = 2, 
        petGiftName = "草莓蛋糕",
        petGiftNums = 30, 
        },
        new PetGift() 
        {
        id = "4",
        petGiftType = 3, 
        petGiftName = "咖啡杯",
        petGiftNums = 40,
        },
        new PetGift() 
        {
        id = "5",
        petGiftType = 4, 
        petGiftName = "绿茶蛋糕",
        petGiftNums = 50,
        },
        new PetGift() 
        {
        id = "6",
        petGiftType = 5, 
        petGiftName = "薯片",
        petGiftNums = 60, 
        },
        new PetGift() 
        {
        id = "7",
        petGiftType = 6, 
        petGiftName = "牙膏牙刷",
        petGiftNums = 70, 
        },
        new PetGift() 
        {
        id = "8",
        petGiftType = 7, 
        petGiftName = "芝士蛋糕",
        petGiftNums = 80, 
        },
        new PetGift() 
        {
        id = "9",
        petGiftType = 8, 
        petGiftName = "钟",
        petGiftNums = 90, 
        },
	};
    #endregion

    #region AlbumsInfo

    /// <summary>
    /// Resting positions of the four album slots on each page; RefreshUI_AlbumSprites moves the
    /// slots back to these whenever page 0, 1 or 2 is drawn.
    /// </summary>
    Vector3 m_vMapA_1InitPos = new Vector3(-172,360,0);
    Vector3 m_vMapA_2InitPos = new Vector3(265,300,0);
    Vector3 m_vMapA_3InitPos = new Vector3(-188,-300,0);
    Vector3 m_vMapA_4InitPos = new Vector3(244,-300,0);
    Vector3 m_vMapB_1InitPos = new Vector3(-172,279,0);
    Vector3 m_vMapB_2InitPos = new Vector3(265,258,0);
    Vector3 m_vMapB_3InitPos = new Vector3(-188,-230,0);
    Vector3 m_vMapB_4InitPos = new Vector3(244,-298,0);
    Vector3 m_vMapC_1InitPos = new Vector3(-138,397,0);
    Vector3 m_vMapC_2InitPos = new Vector3(226,203,0);
    Vector3 m_vMapC_3InitPos = new Vector3(-116,-144,0);
    Vector3 m_vMapC_4InitPos = new Vector3(200,-434,0);

    /// <summary>
    /// Album page count; ClickBottomArrowRight wraps at it and RefreshBottomPoints loops over it.
    /// </summary>
    public const int BottomPointMaxNums = 3;
    private slideVector currentVector;
    /// <summary>
    /// Sum of Time.deltaTime, added once for each MouseDrag event since the last recognised step;
    /// OnGUI compares it with offsetTime.
    /// </summary>
    private float timer;
    /// <summary>
    /// Current album page, 0 to 2; OnShow resets it to 0, and tab switches keep it.
    /// </summary>
    private int m_iBottomPointIndex;
    public PetHomeType m_ePetHomeType = PetHomeType.Home;

    public PetHomeItemType m_ePetHomeItemType = PetHomeItemType.Lock;

    Vector2 touchFirst = Vector2.zero;
    Vector2 touchSecond = Vector2.zero;
	#endregion
	#endregion

	#region InitFunction
    protected override void OnStart()
	{
		base.OnStart();
        Rrefresh();
		// The discard prompt in ClickPetGiftsItem receives m_aYesAction, so confirming that prompt
		// runs SendPetGiftDiscard.
		m_aYesAction = SendPetGiftDiscard;
		HideUI();
	}
    
	protected override void OnShow()
	{
		// Assigns the list objects themselves, not copies; RefreshUI_Home and RefreshUI_Gift read
		// them back through GDMgr.
		GDMgr.Instance.m_lPetHomes = this.m_PetHomeLocalDatas;
		GDMgr.Instance.m_lPetGifts = this.m_PetGiftLocalDatas;
        // Each open starts on album page 0 with its dot lit, and ClickHome then makes Home the
        // active tab.
        m_iBottomPointIndex = 0;
	    RefreshBottomPoints(m_iBottomPointIndex);
        ClickHome();
        ExecuteAfterSecondsOnTween(CacheGameObject ,TweenType.ScaleAndAlphaMove2);
    }

	public override void ShowUI()
	{
		OnShow();
	}

	/// <summary>
	/// Removes the rows built by the refresh methods and rewinds both scroll views. Row i is named
	/// "Item" plus i, and the loops look up Item1 to Item(childCount-1), so the template at Item0
	/// stays. With 10 rows, i runs 0 to 8 and destroys Item1 to Item9. Unity's Destroy takes effect
	/// at the end of the frame, so childCount does not shrink while the loops run.
	/// </summary>
	public void OnDisable()
	{
		for (int i = 0; i < m_uGrid.transform.childCount - 1; i++)
		{
			if (m_uGrid.transform.Find("Item" + (i + 1)) != null)
			{
				Destroy(m_uGrid.transform.Find("Item" + (i + 1)).gameObject);
			}
		}

		// Expects a UIScrollView on the grid's parent; ResetPosition scrolls back to the start,
		// and repositionNow makes the grid lay out its remaining children again.
		m_uGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		m_uGrid.repositionNow = true;
		
		for (int i = 0; i < m_uGiftGrid.transform.childCount - 1; i++)
		{
			if (m_uGiftGrid.transform.Find("Item" + (i + 1)) != null)
			{
				Destroy(m_uGiftGrid.transform.Find("Item" + (i + 1)).gameObject);
			}
		}
		
		m_uGiftGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		m_uGiftGrid.repositionNow = true;
	}
    #endregion

    #region RefreshUI
    /// <summary>
    /// Shows only the home grid and the slider. An empty list hides the grid and adds no rows.
    /// </summary>
    public void RefreshUI_Home()
   {
       m_uGiftGrid.gameObject.SetActive(false);
       m_tAlbums.gameObject.SetActive(false);
       m_tBottomPoints.gameObject.SetActive(false);
       m_uPetHomeSlider.gameObject.SetActive(true);
       
       if (GDMgr.Instance.m_lPetHomes.Count == 0)
		{
			m_uGrid.gameObject.SetActive(false);
			return;
		}
       
		m_uGrid.gameObject.SetActive(true);
		List<PetHome> tTempItems = GDMgr.Instance.m_lPetHomes;

		for (int i = 0; i < tTempItems.Count; i++)
		{
		    PetHome tTempItem = tTempItems[i];
			// Row 0 reuses the template; later rows are clones. A list of n entries therefore
			// gives the template plus n-1 clones.
			GameObject uGameObject = m_aItem.gameObject;

			if (i > 0)
			{
				uGameObject = Instantiate(m_aItem.gameObject);
			}

			m_uGrid.AddChild(uGameObject.transform);
			uGameObject.transform.localScale = Vector3.one;
			// The name carries the list index; ClickPetHomeItem and OnDisable depend on this
			// "Item" plus number pattern.
			uGameObject.name = "Item" + i;

            uGameObject.GetComponent<PetHomeItem>().RefreshData(
                GetPetHomeBg(tTempItem.petType),
                this.GetPetSell(tTempItem.petType),
                tTempItem.petHomeType,
                tTempItem.petTravelTime,
                this.GetPetHomePos(tTempItem.petType));
		}
	}
    
    /// <summary>
    /// Same steps as RefreshUI_Home, applied to the gift grid and the gift list.
    /// </summary>
    public void RefreshUI_Gift()
   {
       m_uGrid.gameObject.SetActive(false);
       m_tAlbums.gameObject.SetActive(false);
       m_tBottomPoints.gameObject.SetActive(false);
       m_uPetHomeSlider.gameObject.SetActive(true);
       
       if (GDMgr.Instance.m_lPetGifts.Count == 0)
		{
			m_uGiftGrid.gameObject.SetActive(false);
			return;
		}
       
		m_uGiftGrid.gameObject.SetActive(true);
		List<PetGift> tTempItems = GDMgr.Instance.m_lPetGifts;

		for (int i = 0; i < tTempItems.Count; i++)
		{
			PetGift tTempItem = tTempItems[i];
			GameObject uGameObject = m_aGiftItem.gameObject;

			if (i > 0)
			{
				uGameObject = Instantiate(m_aGiftItem.gameObject);
			}

			m_uGiftGrid.AddChild(uGameObject.transform);
			uGameObject.transform.localScale = Vector3.one;
			// ClickPetGiftsItem maps this name back to the same entry in
			// GDMgr.Instance.m_lPetGifts.
			uGameObject.name = "Item" + i;

			uGameObject.GetComponent<PetGiftItem>().RefreshData(
                tTempItem.petGiftType,
				tTempItem.petGiftName,
				tTempItem.petGiftNums);
		}
	}

    /// <summary>
    /// Swaps the grids for the album slots and dots, then draws the last selected page.
    /// </summary>
    public void RefreshUI_Album()
   {
       m_uGrid.gameObject.SetActive(false);
       m_uGiftGrid.gameObject.SetActive(false);
       
       m_tAlbums.gameObject.SetActive(true);
       m_tBottomPoints.gameObject.SetActive(true);
       m_uPetHomeSlider.gameObject.SetActive(false);

       RefreshUI_AlbumSprites(m_iBottomPointIndex);
    }

    /// <summary>
    /// Pages 0, 1 and 2 get the MapA, MapB and MapC pictures and their resting positions. Any other
    /// index sets all four slots to Map_0 and leaves their positions as they were.
    /// </summary>
    public void RefreshUI_AlbumSprites(int index)
    {
        switch (index)
        {
            case 0:
            {
                m_sAlbumSpriteA.spriteName = "MapA_1";
                m_sAlbumSpriteB.spriteName = "MapA_2";
                m_sAlbumSpriteC.spriteName = "MapA_3";
                m_sAlbumSpriteD.spriteName = "MapA_4";
                //重置精灵图片位置
                m_sAlbumSpriteA.transform.localPosition = m_vMapA_1InitPos;
                m_sAlbumSpriteB.transform.localPosition = m_vMapA_2InitPos;
                m_sAlbumSpriteC.transform.localPosition = m_vMapA_3InitPos;
                m_sAlbumSpriteD.transform.localPosition = m_vMapA_4InitPos;
            }
                break;
            case 1:
            {
                m_sAlbumSpriteA.spriteName = "MapB_1";
                m_sAlbumSpriteB.spriteName = "MapB_2";
                m_sAlbumSpriteC.spriteName = "MapB_3";
                m_sAlbumSpriteD.spriteName = "MapB_4";
                //重置精灵图片位置
                m_sAlbumSpriteA.transform.localPosition = m_vMapB_1InitPos;
                m_sAlbumSpriteB.transform.localPosition = m_vMapB_2InitPos;
                m_sAlbumSpriteC.transform.localPosition = m_vMapB_3InitPos;
                m_sAlbumSpriteD.transform.localPosition = m_vMapB_4InitPos;
            }
                break;
            case 2:
            {
                m_sAlbumSpriteA.spriteName = "MapC_1";
                m_sAlbumSpriteB.spriteName = "MapC_2";
                m_sAlbumSpriteC.spriteName = "MapC_3";
                m_sAlbumSpriteD.spriteName = "MapC_4";
                //重置精灵图片位置
                m_sAlbumSpriteA.transform.localPosition = m_vMapC_1InitPos;
                m_sAlbumSpriteB.transform.localPosition = m_vMapC_2InitPos;
                m_sAlbumSpriteC.transform.localPosition = m_vMapC_3InitPos;
                m_sAlbumSpriteD.transform.localPosition = m_vMapC_4InitPos;
            }
                break;
            default:
            {
                m_sAlbumSpriteA.spriteName = "Map_0";
                m_sAlbumSpriteB.spriteName = "Map_0";
                m_sAlbumSpriteC.spriteName = "Map_0";
                m_sAlbumSpriteD.spriteName = "Map_0";
            }
                break;
        }
    }
	#endregion

    #region EventFunction
    /// <summary>
    /// Ignored while a tween object is active. Otherwise it starts the closing tween with a
    /// callback that clears the grid rows, hides UI_Home through the UI manager and destroys the
    /// tween, in that order.
    /// </summary>
    public void ClickClose()
	{
		if (GetTweenObjectIsActiveAndEnabled())
		{
			return;
		}
        
        EventDelegate.Callback callback = delegate()
        {
            this.OnDisable();
            G_UIMgr.Instance().HideUI("UI_Home");
            this.DestroyTween();
        };

        OnTween(TweenType.ScaleAndAlphaMove, callback);
    }

	public void ClickPetHomeItem(GameObject gameObject)
	{
		if (GetTweenObjectIsActiveAndEnabled())
		{
			return;
		}
		// Drops the four-character prefix of the row name, so "Item7" gives 7; a name with no
		// digits after the prefix makes int.Parse throw.
		int index = int.Parse(gameObject.name.Substring(4));

		switch (m_ePetHomeType)
		{
			case PetHomeType.Home:
				break;
			case PetHomeType.Gift:
				break;
			case PetHomeType.Album:
                break;
			default:
				break;
		}
	}
        
	public void ClickPetGiftsItem(GameObject gameObject)
	{
		if (GetTweenObjectIsActiveAndEnabled())
		{
			return;
		}
		// "Item3" gives 3, the gift at list index 3. Its name goes into the confirm prompt, whose
		// yes action is SendPetGiftDiscard.
		int index = int.Parse(gameObject.name.Substring(4));
		F_Tips.CreatePanelTips("是否确认丢弃：" + GDMgr.Instance.m_lPetGifts[index].petGiftName + "礼物", m_aYesAction, true, string.Empty);
	}

    public void SendPetGiftDiscard(string str)
	{
        Debug.Log("已经丢弃了：宠物礼物");
    }
    
	public void ClickGetPetGiftsItem(GameObject gameObject)
	{
		if (GetTweenObjectIsActiveAndEnabled())
		{
			return;
		}
		int index = int.Parse(gameObject.name.Substring(4));
        // Starts closing this UI, then asks G_Timer to open UI_TravelGift half a second later.
        ClickClose();
        G_Timer.ExecuteAfterSeconds(0.5f, ShowTravelGift);
    }

    private void ShowTravelGift()
    {
        G_UIMgr.Instance().ShowUI("UI_TravelGift");
    }

    #region BottomPointsFunction

    /// <summary>
    /// Activates the given mask and tweens it; the tween's callback deactivates the mask and
    /// destroys its tween.
    /// </summary>
    void StartEffectMask(UISprite effectMask)
    {
        EventDelegate.Callback callback = delegate()
        {
            effectMask.gameObject.SetActive(false);
            DestroyTween(effectMask.gameObject);
        };
        effectMask.gameObject.SetActive(true);
        OnTweenForDestroy(effectMask.gameObject, G_BaseUI.TweenType.ScaleAndAlpha4, callback);
    }

    /// <summary>
    /// Order matters: rows of the previous tab are cleared by OnDisable before the mode changes and
    /// the new tab draws. ClickGift and ClickAlbum follow the same steps with tab indices 1 and 2.
    /// </summary>
    public void ClickHome()
    {
        StartEffectMask(effectMask);
        ResetArrowSprite(0);
		OnDisable();
		m_ePetHomeType = PetHomeType.Home;
		RefreshUI_Home();
    }

    public void ClickGift()
    {
        StartEffectMask(effectMask);
        ResetArrowSprite(1);
		OnDisable();
		m_ePetHomeType = PetHomeType.Gift;
		RefreshUI_Gift();
    }

    public void ClickAlbum()
    {
        StartEffectMask(effectMask);
        ResetArrowSprite(2);
		OnDisable();
		m_ePetHomeType = PetHomeType.Album;
		RefreshUI_Album();
    }
#endregion

    #region AlbumFunction
    /// <summary>
    /// Picks the first-picture list of the current page (A for 0, B for 1, C for any other value),
    /// stores it in GDMgr.Instance.m_TravelAlbums and opens UI_TravelAlbum. Slots B to D do the
    /// same with their own lists.
    /// </summary>
    public void ClickAlbumSpriteA()
    {
        GDMgr.Instance.m_TravelAlbums = (m_iBottomPointIndex == 0) ? m_MapA1LocalDatas : (m_iBottomPointIndex == 1) ? m_MapB1LocalDatas : m_MapC1LocalDatas;
        G_UIMgr.Instance().ShowUI("UI_TravelAlbum");
    }
    public void ClickAlbumSpriteB()
    {
        GDMgr.Instance.m_TravelAlbums = (m_iBottomPointIndex == 0) ? m_MapA2LocalDatas : (m_iBottomPointIndex == 1) ? m_MapB2LocalDatas : m_MapC2LocalDatas;
        G_UIMgr.Instance().ShowUI("UI_TravelAlbum");
    }
    public void ClickAlbumSpriteC()
    {
        GDMgr.Instance.m_TravelAlbums = (m_iBottomPointIndex == 0) ? m_MapA3LocalDatas : (m_iBottomPointIndex == 1) ? m_MapB3LocalDatas : m_MapC3LocalDatas;
        G_UIMgr.Instance().ShowUI("UI_TravelAlbum");
    }
    public void ClickAlbumSpriteD()
    {
        GDMgr.Instance.m_TravelAlbums = (m_iBottomPointIndex == 0) ? m_MapA4LocalDatas : (m_iBottomPointIndex == 1) ? m_MapB4LocalDatas : m_MapC4LocalDatas;
        G_UIMgr.Instance().ShowUI("UI_TravelAlbum");
    }

    /// <summary>
    /// Steps back one page with wrap-around: 0 becomes -1 and then 2. Dots and pictures are then
    /// redrawn.
    /// </summary>
    public void ClickBottomArrowLeft()
    {
        m_iBottomPointIndex--;
        if (m_iBottomPointIndex == -1)
        {
            m_iBottomPointIndex = 2;
        }
        RefreshBottomPoints(m_iBottomPointIndex);
        RefreshUI_AlbumSprites(m_iBottomPointIndex);
    }

    /// <summary>
    /// Steps forward one page: 2 becomes 3, which equals BottomPointMaxNums, and wraps to 0.
    /// </summary>
    public void ClickBottomArrowRight()
    {
        m_iBottomPointIndex++;
        if (m_iBottomPointIndex == BottomPointMaxNums)
        {
            m_iBottomPointIndex = 0;
        }
        RefreshBottomPoints(m_iBottomPointIndex);
        RefreshUI_AlbumSprites(m_iBottomPointIndex);
    }
    #endregion
    //刷新整个下面的选择点的按钮时候为选中状态
    public void RefreshBottomPoints(int index)
    {
        // Each pass sets every dot plain and then lights the dot at index, so exactly that dot
        // ends up lit. An index outside the array throws.
        for (int i = 0; i < BottomPointMaxNums; i++)
        {
            m_sBottomPoints[i].spriteName = "PetHomeButtonPoint";
            m_sBottomPoints[index].spriteName = "PetHomeButtonPointWhite";
        }
    }

    /// <summary>
    /// The chosen tab gets the lit sprite and depth 14, and NGUI draws higher depth on top. Tabs
    /// to its right are turned 180 degrees about y, which mirrors them. An index outside 0 to 2
    /// changes nothing.
    /// </summary>
    private void ResetArrowSprite(int index)
    {
        // Unchosen tabs get lower depth the farther they are from the chosen one. For index 0 the
        // depths are 14, 13, 12; for index 1 they are 13, 14, 13; for index 2 they are 12, 13, 14.
        switch (index)
        {
            case 0:
                m_sArrowSprite1.spriteName = "PetHomeTopItem_Light";
                m_sArrowSprite1.transform.localRotation = Quaternion.identity;
                m_sArrowSprite1.GetComponent<UIWidget>().depth = 14;
                
                m_sArrowSprite2.spriteName = "PetHomeTopItem";
                m_sArrowSprite2.transform.localRotation = Quaternion.Euler(0, 180, 0);
                m_sArrowSprite2.GetComponent<UIWidget>().depth = 13;
                
                m_sArrowSprite3.spriteName = "PetHomeTopItem";
                m_sArrowSprite3.transform.localRotation = Quaternion.Euler(0, 180, 0);
                m_sArrowSprite3.GetComponent<UIWidget>().depth = 12;
                break;
            case 1:
                m_sArrowSprite1.spriteName = "PetHomeTopItem";
                m_sArrowSprite1.transform.localRotation = Quaternion.identity;
                m_sArrowSprite1.GetComponent<UIWidget>().depth = 13;
                
                m_sArrowSprite2.spriteName = "PetHomeTopItem_Light";
                m_sArrowSprite2.transform.localRotation = Quaternion.identity;
                m_sArrowSprite2.GetComponent<UIWidget>().depth = 14;
                
                m_sArrowSprite3.spriteName = "PetHomeTopItem";
                m_sArrowSprite3.transform.localRotation = Quaternion.Euler(0, 180, 0);
                m_sArrowSprite3.GetComponent<UIWidget>().depth = 13;
                break;
            case 2:
                m_sArrowSprite1.spriteName = "PetHomeTopItem";
                m_sArrowSprite1.transform.localRotation = Quaternion.identity;
                m_sArrowSprite1.GetComponent<UIWidget>().depth = 12;
                
                m_sArrowSprite2.spriteName = "PetHomeTopItem";
                m_sArrowSprite2.transform.localRotation = Quaternion.identity;
                m_sArrowSprite2.GetComponent<UIWidget>().depth = 13;
                
                m_sArrowSprite3.spriteName = "PetHomeTopItem_Light";
                m_sArrowSprite3.transform.localRotation = Quaternion.identity;
                m_sArrowSprite3.GetComponent<UIWidget>().depth = 14;
                break;
        }
    }
    #endregion

	#region onUpdate
    protected override void OnRealtimeUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
    }

    /// <summary>
    /// Turns a mouse drag into album page steps, but only while the Album tab is open and
    /// UI_TravelAlbum is not active. Once timer passes offsetTime during a drag, the move st - end
    /// is classed by whichever of x and y is larger in size.
    /// </summary>
    void OnGUI()
    {
        //开启专辑界面才响应
        if (m_ePetHomeType != PetHomeType.Album || G_UIMgr.Instance().GetUI<UI_TravelAlbum>("UI_TravelAlbum").isActiveAndEnabled)
        {
            return;
        }
        // 当有鼠标点击发生的时候 Event.current.type == EventType.MouseDown
        if (Event.current.type == EventType.MouseDown)
        {
            // 记录点击的位置
            st = Event.current.mousePosition;
        }
        // 这里应该是顺序执行的，所以和这下面是先执行当一帧中的鼠标点击事件述职，然后才执行鼠标拖拽
        if (Event.current.type == EventType.MouseDrag)
        {
            // 在拖拽的过程中 计算是否达到了手势方向判定的时间
            timer += Time.deltaTime;
            // 如果已经超过了时间
            if (timer > offsetTime)
            {
                // 结束点击位置
                end = Event.current.mousePosition;
                // 求出差
                Vector2 current = st - end;
                // 判断出手势 左右下上
                float xx = current.x;
                float yy = current.y;
                // Example: st (300,100) and end (200,110) give (100,-10). Since -10 < 100 and -10
                // > -100, this leftward move calls ClickBottomArrowLeft. A rightward move gives a
                // negative x and calls ClickBottomArrowRight. Mostly vertical moves only record up
                // or down, and an exact diagonal matches no branch.
                if (yy < xx && yy > -xx)
                {
                    // Repeating the recognised direction returns before timer and st are reset.
                    // The page therefore changes once per direction until the direction changes or
                    // the mouse-up clears currentVector.
                    if (currentVector == slideVector.right)
                    {
                        return;
                    }
                    ClickBottomArrowLeft();
                    currentVector = slideVector.right;

                }
                else if (yy > xx && yy < -xx) //对应的另外一个方向的左移一样的操作
                {
                    if (currentVector == slideVector.left)
                    {
                        return;
                    }

                    ClickBottomArrowRight();
                    currentVector = slideVector.left;
                }
                else if (yy > xx && yy > -xx)
                {
                    if (currentVector == slideVector.up)
                    {
                        return;
                    }
                    currentVector = slideVector.up;
                }
                else if (yy < xx && yy < -xx)
                {
                    if (currentVector == slideVector.down)
                    {
                        return;
                    }
                    currentVector = slideVector.down;
                }
                // 重置timer
                timer = 0;
                // 重置start
                st = end;
            }
        }
        // 当先鼠标抬起事件发生时候 Event.current.type == EventType.MouseUp
        if (Event.current.type == EventType.MouseUp)
        {
            // 重置手势方向
            currentVector = slideVector.nullVector;
        }
    }
    #endregion
}
