/*
 * Runs the main pet screen: network replies arrive through event handlers that parse their JSON,
 * store results in GDMgr.Instance and pass a MainThreadHandleType to StartMainThreadHandle, and
 * the override named after each type (HandleSellSuccess for SellSuccess and so on) updates widgets
 * or opens other screens. The first entry of GDMgr.Instance.m_iCurFeedPets drives the display: its
 * feedTimes against maxFeedTimes picks a growth stage, and that stage sets the progress bar
 * offset, the feed button and a frame animation loaded for the stage. Each realtime update
 * advances the pet's AI state, the frame and transition animations, the mood bubble and the
 * free-feed countdown. Requests go out through MSMgr.Instance().SendWebSocket.
 */
using System;
using System.Collections.Generic;
using G_Engine;
using UnityEngine;
using WebSocketSharp;
using com.analysdk.unity3d;
using LitJson;

namespace Pat_Game
{
    #region 宠物阶段优化方案
    ///位置（-570，0）Vector2指向
    ///饲养进度进度条填充比例：0——10  
    ///饲养进度文本进度：0——"10/100"
    ///位置（-513，0）Vector2指向
    ///饲养进度进度条填充比例：10——30
    ///饲养进度文本进度：10——"30/100"    
    ///位置（-400，0）Vector2指向
    ///饲养进度进度条填充比例：30——60
    ///饲养进度文本进度：30——"60/100" 
    ///位置（-230，0）Vector2指向
    ///饲养进度进度条填充比例：60——100 
    ///饲养进度文本进度：60——"100/100" 
    ///位置（0,0）
    #endregion

    /// <summary>
    /// 主界面UI类
    /// </summary>
    public class UI_MainScreen : G_BaseUI
    {
        /// <summary>
        /// Read by HandleSellSuccess after a successful sale: 1 re-requests the feed pets, 2
        /// re-requests the store pets, and any other value sends nothing.
        /// </summary>
        public int m_iSellPetType = 0;

        /// <summary>
        /// State value of the last UpdatePets reply; HandleRefreshUI uses it to choose between
        /// rebuilding the feed pet display (0) and refreshing the warehouse pet tab (1).
        /// </summary>
        int m_iUpdatePetsState = 0;
        /// <summary>
        /// Set by SendGetEggs before the request goes out, so HandleChangeUI knows the eggs were
        /// asked for by tapping the empty pet slot (true) or by the warehouse button (false).
        /// </summary>
        bool m_bClickFetTextrue = false;
        [SerializeField]
        public UITexture cloudTextureBg;
        TweenPosition m_tCloudTextureTween;

        [SerializeField]
        public UIPanel notifyTipsPanel;
        [SerializeField]
        public UILabel notifyTipsLabel;
        /// <summary>
        /// Tween on notifyTipsLabel, fetched in InitNotifyTips, that scrolls each tip across the
        /// panel.
        /// </summary>
        TweenPosition m_tNotifyTipsTween;
        /// <summary>
        /// Times the current tip has been scrolled; RefreshNotifyTips shows each tip twice before
        /// moving on.
        /// </summary>
        int m_iNotifyTipsPlayNum;
        /// <summary>
        /// Index into GDMgr.Instance.m_iNotifyTips of the tip being scrolled.
        /// </summary>
        int m_iNotifyTipsStrIndex;

        [SerializeField]
        public UILabel feedUpdateTimeLabel;
        /// <summary>
        /// Seconds left on the free-feed countdown, set from the GetFreeFeedTimeLeft reply and
        /// lowered by one per elapsed second in UpdateFeedUpdateTime.
        /// </summary>
        int m_iFeedUpdateTime = 0;

        [SerializeField]
        public UILabel coinsLabel;            //金币数量
        /// <summary>
        /// Coin balance text with any fractional part cut off, written by the UpdateCoins handler
        /// and shown by HandleRefreshLabel.
        /// </summary>
        string m_sCoins;

        /// <summary>
        /// Prefix of the transition overlay frames, "Change_Pet_" for smoke or "Change2_Pet_" for
        /// bomb; frame n is loaded as prefix plus n, counting from 1.
        /// </summary>
        string m_sPetChangeAnName;
        /// <summary>
        /// Seconds gathered toward the next one-second countdown tick.
        /// </summary>
        float totalTime;
        /// <summary>
        /// EggId of the last BuyGoods reply, handed to the hatch prompt in HandleBuySuccess; it is
        /// overwritten whatever the reply's ErrCode is.
        /// </summary>
        string m_sEggId;

        public bool CanStartPetTalk()
        {
            // False both when there is no feed pet and when ChangePetGrowthStage found the feed
            // count outside every stage range, since both end in PGS_Nothing.
            return m_ePetGrowthStage != PetGrowthStage.PGS_Nothing;
        }

        [SerializeField]
        public UISprite effectMask;
        [SerializeField]
        public UITexture fetTextureBg;
        [SerializeField]
        public UISprite petImgTipsSprite;
        [SerializeField]
        public UISprite petMood;

        [SerializeField]
        public UITexture gameBgTexture;       //游戏背景   
        [SerializeField]
        public UITexture nestBgTexture;       //游戏背景窝1
        [SerializeField]
        public UITexture nestTexture;
        [SerializeField]
        public UISprite boxIcon;             //宝箱图片
        [SerializeField]
        public UITexture fetTexture;          //宠物背景图片   

        [SerializeField]
        public UIPanel progressPanel;         //宠物进度面板 
        [SerializeField]
        public UILabel progressLabel;          //宠物进度文本

        [SerializeField]
        public UISprite feedSprite1;
        [SerializeField]
        public UISprite feedSprite2;
        [SerializeField]
        public UISprite feedSprite3;
        [SerializeField]
        public UILabel feedLabel;        //饲料价格    
        [SerializeField]
        public UISprite feedPetButton;        //给宠物喂食按钮
        /// <summary>
        /// Resting position of feedSprite1 for the FREE and PRICE button looks.
        /// </summary>
        private Vector3 m_vFeedSprite1InitPos = new Vector3(0, 30, 0);
        /// <summary>
        /// Position of feedSprite1 for the RECEIVE look, where it is the only element shown.
        /// </summary>
        private Vector3 m_vFeedSprite1MovePos = new Vector3(0, 5, 0);

        [SerializeField]
        public UISprite coinIconTop;           //货币种类icon

        /// <summary>
        /// Chosen by ChangePetGrowthStage from the feed counts; it selects the setup branch in
        /// ChangeFeedPetAnimation, the progress bar segment and which per-frame updates run.
        /// </summary>
        PetGrowthStage m_ePetGrowthStage = PetGrowthStage.PGS_Nothing;   //宠物成长之旅
        /// <summary>
        /// Set true whenever ChangePetGrowthStage lands in a stage and false when there is no feed
        /// pet or the count fits no range.
        /// </summary>
        public bool m_bChangePetGrowthStage;
        /// <summary>
        /// Stages in feeding order; Begin shows a still egg texture, while Egg, Init, Adult and
        /// Sell each load a looping frame animation.
        /// </summary>
        enum PetGrowthStage
        {
            PGS_Nothing = 0,      //没有
            PGS_Begin = 1,        //开始
            PGS_Egg = 2,          //蛋
            PGS_Init = 3,         //初始
            PGS_Adult = 4,        //成年
            PGS_Sell = 5,         //出售
        }

        /// <summary>
        /// UpdateTimerPetState moves only between Feed, Static and Static2, and only Feed advances
        /// the frame animation.
        /// </summary>
        PetAIState m_ePetAIState = PetAIState.PAS_Static;
        enum PetAIState
        {
            PAS_Static = 0,       //静止状态
            PAS_Static2 = 1,      //静止状态2
            PAS_Feed = 2,         //喂食状态
            PAS_Happy = 3,        //高兴
            PAS_Angry = 4,        //生气
            PAS_Sadness = 5,      //伤心
            PS_Sweat = 6,          //冒汗
        }

        PetChangeAniType m_ePetChangeAniType = PetChangeAniType.None;
        enum PetChangeAniType
        {
            None = 0,       //默认状态
            Bomb = 1,       //爆炸
            Smoke = 2,      //烟雾
        }

        #region       //宠物阶段常量
        /// <summary>
        /// Progress panel clip x offsets at the stage boundaries: A at no feeding, then B, C and D
        /// at the end of Begin, Egg and Init, and E when fully fed.
        /// </summary>
        public const int PetGrowthStageVector2_A = -570;
        public const int PetGrowthStageVector2_B = -513;
        public const int PetGrowthStageVector2_C = -400;
        public const int PetGrowthStageVector2_D = -230;
        public const int PetGrowthStageVector2_E = 0;

        /// <summary>
        /// Shares of maxFeedTimes per stage: A for Begin, B for Egg, C for Init, D for Adult,
        /// summing to 1; C also equals A plus B, the count where Init starts.
        /// </summary>
        public const float PetGrowthStageRatio_A = 0.1f;
        public const float PetGrowthStageRatio_B = 0.2f;
        public const float PetGrowthStageRatio_C = 0.3f;
        public const float PetGrowthStageRatio_D = 0.4f;
        /// <summary>
        /// A plus B plus C, the feed count at which Adult starts, used to rebase the count in
        /// ChangeFeedProgressState.
        /// </summary>
        public const float PetGrowthStageRatio_E = 0.6f;
        #endregion

        /// <summary>
        /// Frame list for the current stage from GetPetAnimationConfig; each entry gives a texture
        /// name and how long the frame stays up.
        /// </summary>
        protected PetAnimationConfig m_SpriteDataList;

        /// <summary>
        /// timer and index step the pet frame animation; index is also read by UpdateTimerPetState
        /// to pick its moment to rest.
        /// </summary>
        float timer = 0f;        
        int index = 0;
        /// <summary>
        /// timer2 and index2 step the transition overlay separately, so both animations can run
        /// together.
        /// </summary>
        float timer2 = 0f;
        int index2 = 0;
        /// <summary>
        /// petType times 3, so config keys +3, +2 and +1 give Egg, Init and Adult frames and
        /// dividing by 3 recovers petType; for petType 2 it is 6, loading keys 9, 8 and 7.
        /// </summary>
        int m_iPetAnimationType;
        /// <summary>
        /// Frame textures fetched once per stage through GABTexture, so PlayPetAnimation only swaps
        /// references each frame.
        /// </summary>
        List<Texture> m_lPetAniTextures = new List<Texture>();

        /// <summary>
        /// One flag per stage, A for Nothing through F for Sell; StartHatchFet sets them all and
        /// ChangeFeedPetAnimation clears one after running that stage's setup, so repeated
        /// RefreshUI calls on each feed do not restart the effects.
        /// </summary>
        bool StartPetAnimationA;
        bool StartPetAnimationB;
        bool StartPetAnimationC;
        bool StartPetAnimationD;
        bool StartPetAnimationE;
        bool StartPetAnimationF;

        float m_iLastTimeWidth = 0;
        float m_iLastTimeHeight = 0;

        public const int PetTextrueInitHeight = 804;
        public float speed = 0.01f;
        public float speed2 = 0.01f;

        /// <summary>
        /// Hides the mood bubble, transition overlay and flash mask on each OnShow, so nothing from
        /// an earlier showing stays on screen.
        /// </summary>
        void InitEffect()
        {
            petMood.gameObject.SetActive(false);
            fetTextureBg.gameObject.SetActive(false);
            effectMask.gameObject.SetActive(false);
        }

        void SetEffectCloudActive(bool value)
        {
        }

        void InitEffectCloud()
        {
        }

        float GetCloudAlpha(int index)
        {
            switch (index)
            {
                case 0:
                    return 0.4f;
                case 1:
                    return 0.7f;
                case 2:
                    return 1f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Scale per cloud layer; RefreshEffectCloud multiplies it by 540 to get the cloud width
        /// used for the start point.
        /// </summary>
        float GetCloudLocalScale(int index)
        {
            switch (index)
            {
                case 0:
                    return 0.4f;
                case 1:
                    return 0.6f;
                case 2:
                    return 0.8f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Seconds one crossing takes per cloud layer; higher layers move slower.
        /// </summary>
        float GetCloudDuration(int index)
        {
            switch (index)
            {
                case 0:
                    return 8f;
                case 1:
                    return 9f;
                case 2:
                    return 10f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Sends a cloud across on a random path and, on finishing, calls itself again, so each
        /// pass picks a new direction and height.
        /// </summary>
        void RefreshEffectCloud(TweenPosition cloudTP, GameObject cloudGo, int index)
        {
            // Integer Random.Range excludes the upper bound, so this is 1 or 2, picking
            // right-to-left or left-to-right; randomY falls in 160 to 349.
            int random = UnityEngine.Random.Range(1, 3);
            int randomY = UnityEngine.Random.Range(160, 350);
            float duration = GetCloudDuration(index);

            // For index 1 the scale is 0.6, so cloudWidth is 324 and a right-to-left pass runs
            // from x 864 to x -540 over 9 seconds.
            float cloudWidth = 540 * GetCloudLocalScale(index);
            switch (random)
            {
                case 1:
                    cloudTP.from = new Vector3(540 + cloudWidth, -randomY, 0);
                    // The cloudWidth terms cancel, so the end x is -540.
                    cloudTP.to = new Vector3(-540 + cloudWidth - cloudWidth, -randomY, 0);
                    cloudTP.duration = duration;
                    // Turned 180 degrees about y for the right-to-left pass, against 0 for the
                    // other direction.
                    cloudGo.transform.localRotation = new Quaternion(0, 180, 0, 0);
                    cloudGo.GetComponent<UIC_Cloud>().ResetEffectCloud(index);
                    break;
                case 2:
                    cloudTP.from = new Vector3(-540 - cloudWidth, -randomY, 0);
                    cloudTP.to = new Vector3(540, -randomY, 0);
                    cloudTP.duration = duration;
                    cloudGo.transform.localRotation = new Quaternion(0, 0, 0, 0);
                    cloudGo.GetComponent<UIC_Cloud>().ResetEffectCloud(index);
                    break;
            }

            cloudTP.ResetToBeginning();
            cloudTP.PlayForward();
            // SetOnFinished replaces the earlier callback rather than adding one, so the loop
            // keeps a single callback per cloud.
            cloudTP.SetOnFinished(() =>
            {
                RefreshEffectCloud(cloudTP, cloudGo, index);
            });
        }

        /// <summary>
        /// Resets the play counters and stops the scroll without touching
        /// GDMgr.Instance.m_iNotifyTips, so tips queued before showing still play from the first
        /// one.
        /// </summary>
        void InitNotifyTips()
        {
            m_tNotifyTipsTween = notifyTipsLabel.GetComponent<TweenPosition>();
            m_tNotifyTipsTween.enabled = false;
            notifyTipsLabel.text = string.Empty;

            m_iNotifyTipsPlayNum = 0;
            m_iNotifyTipsStrIndex = 0;
        }

        /// <summary>
        /// Runs each time a tip arrives through HandleNotifyTips and again when each scroll ends;
        /// with two queued tips the order is tip 0, tip 0, tip 1, tip 1, then the queue is cleared
        /// and the panel hidden. A tip arriving mid-scroll also calls it, restarting the scroll and
        /// counting as a play.
        /// </summary>
        void RefreshNotifyTips()
        {
            // Nothing queued: stop and hide rather than index an empty list.
            if (GDMgr.Instance.m_iNotifyTips.Count == 0)
            {
                m_tNotifyTipsTween.enabled = false;
                notifyTipsLabel.text = string.Empty;
                notifyTipsPanel.gameObject.SetActive(false);
                return;
            }

            string tempStr = GDMgr.Instance.m_iNotifyTips[m_iNotifyTipsStrIndex];
            bool tempBool = false;
            // Two plays done: either the last tip finished and everything resets, or the next tip
            // starts with its count already at 1 for this play.
            if (m_iNotifyTipsPlayNum == 2)
            {
                if (m_iNotifyTipsStrIndex == GDMgr.Instance.m_iNotifyTips.Count - 1)
                {
                    GDMgr.Instance.m_iNotifyTips.Clear();
                    m_tNotifyTipsTween.enabled = false;
                    notifyTipsLabel.text = string.Empty;
                    notifyTipsPanel.gameObject.SetActive(false);

                    m_iNotifyTipsStrIndex = 0;
                    m_iNotifyTipsPlayNum = 0;
                    tempBool = false;
                    return;
                }
                else
                {
                    m_iNotifyTipsStrIndex++;
                    tempStr = GDMgr.Instance.m_iNotifyTips[m_iNotifyTipsStrIndex];
                    m_iNotifyTipsPlayNum = 1;
                    tempBool = true;
                }
            }
            else
            {
                // First or second play of the same tip.
                m_iNotifyTipsPlayNum++;
                tempBool = true;
            }

            if (!tempBool)
                return;

            notifyTipsLabel.text = tempStr;
            // Label width grows 36 per character plus 4; a 10-character tip is 364 wide and
            // scrolls from x 540 to x -904 in 5 seconds, fully leaving the panel.
            int width = 4 + 36 * tempStr.Length;
            notifyTipsLabel.SetDimensions(width, 70);
            m_tNotifyTipsTween.from = new Vector3(540, 0, 0);
            m_tNotifyTipsTween.to = new Vector3(-540 - width, 0, 0);
            m_tNotifyTipsTween.duration = 5f;
            m_tNotifyTipsTween.ResetToBeginning();
            m_tNotifyTipsTween.PlayForward();
            // Chains the next step to the end of this scroll.
            m_tNotifyTipsTween.SetOnFinished(() =>
            {
                RefreshNotifyTips();
            });
            notifyTipsPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// The disconnect event is held only while this component is enabled, unlike those added in
        /// OnAwake.
        /// </summary>
        public void OnDisable()
        {
            EventManager.m_NetRecEventForDisconnectConnect.OnCallBackEventString -= HandleNetRecEventForDisconnectConnect;
        }
        public void OnEnable()
        {
            EventManager.m_NetRecEventForDisconnectConnect.OnCallBackEventString += HandleNetRecEventForDisconnectConnect;
        }

        /// <summary>
        /// A non-empty Msg from the server goes to the Tips2 handling; an empty one does nothing.
        /// </summary>
        void HandleNetRecEventForDisconnectConnect(string strData)
        {
            string tempMsg = G_Json.GetJsonKeyString(strData, "Msg");
            // IsNullOrEmpty here is the extension method brought in by the WebSocketSharp using.
            if (!tempMsg.IsNullOrEmpty())
            {
                StartMainThreadHandle(MainThreadHandleType.Tips2, tempMsg);
            }
        }
        /// <summary>
        /// After the base handling, marks the socket closed on MSMgr and closes this screen.
        /// </summary>
        protected override void HandleTips2()
        {
            base.HandleTips2();
            MSMgr.Instance().m_bWebSocketClosed = true;
            this.CloseOnReply();
        }

        /// <summary>
        /// These handlers are added here and never removed in this class, so replies keep being
        /// handled while the screen is hidden.
        /// </summary>
        protected override void OnAwake()
        {
            EventManager.m_NetRecEventForUpdateCoins.OnCallBackEventParamList += HandleNetRecEventForUpdateCoins;
            EventManager.m_NetRecEventForUpdatePets.OnCallBackEventParamList += HandleNetRecEventForUpdatePets;
            EventManager.m_NetRecEventForUpdateEggs.OnCallBackEventParamList += HandleNetRecEventForUpdateEggs;
            EventManager.m_NetRecEventForUpdateGoods.OnCallBackEventParamList += HandleNetRecEventForUpdateGoods;
            EventManager.m_NetRecEventForUpdateFeedTimes.OnCallBackEventString += HandleNetRecEventForUpdateFeedTimes;
            EventManager.m_NetRecEventForGetFreeFeedTimeLeft.OnCallBackEventString += HandleNetRecEventForGetFreeFeedTimeLeft;
            EventManager.m_NetRecEventForOnServerDisonnect.OnCallBackEventVoid += HandleNetRecEventForOnServerDisonnect;
            EventManager.m_NetRecEventForOnServerUnreachable.OnCallBackEventVoid += HandleNetRecEventForOnServerUnreachable;
            EventManager.m_NetRecEventForRefreshNotifyTips.OnCallBackEventString += HandleNetRecEventForRefreshNotifyTips;
            EventManager.m_NetRecEventForFeed.OnCallBackEventString += HandleNetRecEventForFeed;
            EventManager.m_NetRecEventForBuyGoods.OnCallBackEventString += HandleNetRecEventForBuyGoods;
            EventManager.m_NetRecEventForLogin.OnCallBackEventString += HandleNetRecEventForLogin;

            EventManager.m_NetRecEventForSell.OnCallBackEventString += HandleNetRecEventForSell;
            EventManager.m_NetRecEventForStore.OnCallBackEventString += HandleNetRecEventForStore;
            EventManager.m_NetRecEventForBrood.OnCallBackEventString += HandleNetRecEventForBrood;
        }

        /// <summary>
        /// ErrCode 0 leads to HandleBroodSuccess; any other code shows ErrMsg as a tip.
        /// </summary>
        void HandleNetRecEventForBrood(string strData)
        {
            int tempErrCode = G_Json.GetJsonKeyInt(strData, "ErrCode");
            string tempErrMsg = G_Json.GetJsonKeyString(strData, "ErrMsg");
            if (tempErrCode == 0)
                StartMainThreadHandle(MainThreadHandleType.BroodSuccess, string.Empty);
            else
                StartMainThreadHandle(MainThreadHandleType.Tips, tempErrMsg);
            Debug.Log("B接收到Brood：" + tempErrCode);
        }

        /// <summary>
        /// Only closes the warehouse if it is showing; it sends no pet refresh of its own.
        /// </summary>
        protected override void HandleBroodSuccess()
        {
            if (G_UIMgr.Instance().GetUI<UI_Warehouse>("UI_Warehouse").gameObject.activeSelf)
                G_UIMgr.Instance().GetUI<UI_Warehouse>("UI_Warehouse").ClickClose();
        }

        /// <summary>
        /// Success re-requests a pet list through HandleSellSuccess; any non-zero code shows
        /// ErrMsg.
        /// </summary>
        void HandleNetRecEventForSell(string strData)
        {
            int tempErrCode = G_Json.GetJsonKeyInt(strData, "ErrCode");
            string tempErrMsg = G_Json.GetJsonKeyString(strData, "ErrMsg");
            switch (tempErrCode)
            {
                case 0:
                    StartMainThreadHandle(MainThreadHandleType.SellSuccess, string.Empty);                    
                    break;
                default:
                    StartMainThreadHandle(MainThreadHandleType.Tips, tempErrMsg);
                    break;
            }
        }

        /// <summary>
        /// Only codes 0 and 1 are acted on; any other ErrCode is dropped without a message.
        /// </summary>
        void HandleNetRecEventForStore(string strData)
        {
            int tempErrCode = G_Json.GetJsonKeyInt(strData, "ErrCode");
            string tempErrMsg = G_Json.GetJsonKeyString(strData, "ErrMsg");
            switch (tempErrCode)
            {
                case 0:
                    StartMainThreadHandle(MainThreadHandleType.StoreSuccess, string.Empty);
                    break;
                case 1:
                    StartMainThreadHandle(MainThreadHandleType.Tips, tempErrMsg);
                    break;
            }
        }

        /// <summary>
        /// The reply to these requests comes back through HandleNetRecEventForUpdatePets and
        /// redraws the matching view.
        /// </summary>
        protected override void HandleSellSuccess()
        {
            Debug.Log(" this.m_iSellPetType " + m_iSellPetType);
            switch (m_iSellPetType)
            {
                case 1:             //捣蛋宠物出售
                    SendGetPets();
                    break;
                case 2:             //商店宠物出售
                    SendGetStorePets();
                    break;
            }
        }

        /// <summary>
        /// Re-requests the feed pets, which ends in StartHatchFet redrawing the pet slot.
        /// </summary>
        protected override void HandleStoreSuccess()
        {
            SendGetPets();
        }

        /// <summary>
        /// A non-empty ErrMsg is shown and ends handling whatever the code; code 0 keeps Token and
        /// CurrencyType in fields for HandleChangeUI7, code 101 clears the token and closes the
        /// screen, and other codes do nothing.
        /// </summary>
        void HandleNetRecEventForLogin(string strData)
        {
            int tempErrCode = G_Json.GetJsonKeyInt(strData, "ErrCode");
            string tempErrMsg = G_Json.GetJsonKeyString(strData, "ErrMsg");

            if (!tempErrMsg.IsNullOrEmpty())
            {
                StartMainThreadHandle(MainThreadHandleType.Tips, tempErrMsg);
                return;
            }

            switch (tempErrCode)
            {
                case 0: //登录成功
                    m_sGameToken = G_Json.GetJsonKeyString(strData, "Token");
                    m_iCurrencyType = G_Json.GetJsonKeyInt(strData, "CurrencyType");
                    StartMainThreadHandle(MainThreadHandleType.ChangeUI7, string.Empty);
                    break;
                case 101: //已在线
                    m_sGameToken = string.Empty;
                    StartMainThreadHandle(MainThreadHandleType.ChangeUI8, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Copies the login values saved by the login handler into MSMgr.m_PlayerData, with the
        /// currency type as a string.
        /// </summary>
        protected override void HandleChangeUI7()
        {
            MSMgr.m_PlayerData.GameToken = m_sGameToken;
            MSMgr.m_PlayerData.CurCoinType = m_iCurrencyType.ToString();
        }

        protected override void HandleChangeUI8()
        {
            MSMgr.m_PlayerData.GameToken = string.Empty;
            this.CloseOnReply();
        }

        /// <summary>
        /// Code 2 opens the recharge screen and code 3 the buy-VCC screen; HandleFeedSuccess is
        /// empty, so feed counts on screen change only through the UpdateFeedTimes handler.
        /// </summary>
        void HandleNetRecEventForFeed(string strData)
        {
            int tempErrCode = G_Json.GetJsonKeyInt(strData, "ErrCode");
            string tempErrMsg = G_Json.GetJsonKeyString(strData, "ErrMsg");
            switch (tempErrCode)
            {
                case 0:
                    StartMainThreadHandle(MainThreadHandleType.FeedSuccess, string.Empty);
                    break;
                case 2:
                    StartMainThreadHandle(MainThreadHandleType.ChangeUI5, string.Empty);
                    break;
                case 3:
                    StartMainThreadHandle(MainThreadHandleType.ChangeUI6, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Same code mapping as the feed reply, with success going to HandleBuySuccess.
        /// </summary>
        void HandleNetRecEventForBuyGoods(string strData)
        {
            int tempErrCode = G_Json.GetJsonKeyInt(strData, "ErrCode");
            string tempErrMsg = G_Json.GetJsonKeyString(strData, "ErrMsg");
            m_sEggId = G_Json.GetJsonKeyString(strData, "EggId");
            switch (tempErrCode)
            {
                case 0:
                    StartMainThreadHandle(MainThreadHandleType.BuySuccess, string.Empty);
                    break;
                case 2:
                    StartMainThreadHandle(MainThreadHandleType.ChangeUI5, string.Empty);
                    break;
                case 3:
                    StartMainThreadHandle(MainThreadHandleType.ChangeUI6, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Skipped in the Windows and macOS editors; otherwise reports the purchase with the item's
        /// price and pet type.
        /// </summary>
        void AnalyTrackBuySuccessEvent()
        {
            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor))
            {
                return;
            }

            // m_sBugGoodsPos on the shop screen must hold an integer index into
            // GDMgr.Instance.m_lGoods.
            string tempPos = G_UIMgr.Instance().GetUI<UI_Shop>("UI_Shop").m_sBugGoodsPos;
            int payMoney = GDMgr.Instance.m_lGoods[int.Parse(tempPos)].price;
            int petType = GDMgr.Instance.m_lGoods[int.Parse(tempPos)].petType;
            AnalySDK.trackPayEvent(new ALSDKPayEvent { payMoney = payMoney, payContent = "购买：" + GetPetEgg(petType) + " 数量：1个" });
        }

        protected override void HandleFeedSuccess()
        {
        }

        /// <summary>
        /// The hatch prompt appears only while no pet is being fed; its yes action is
        /// m_aYesAction2, set to ShopSendBrood in OnStart, and it receives the bought egg's id.
        /// </summary>
        protected override void HandleBuySuccess()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
            {
                F_Tips.CreatePanelTips("现在开始孵化？", m_aYesAction2, true, m_sEggId);
            }

            AnalyTrackBuySuccessEvent();
        }

        /// <summary>
        /// Does nothing if the recharge screen's tween object is already active, so a repeated code
        /// 2 does not reopen it.
        /// </summary>
        protected override void HandleChangeUI5()
        {
            if (G_UIMgr.Instance().GetUI<UI_Recharge>("UI_Recharge").GetTweenObjectIsActiveAndEnabled())
                return;

            G_UIMgr.Instance().ShowUI("UI_Recharge");
        }

        protected override void HandleChangeUI6()
        {
            if (G_UIMgr.Instance().GetUI<UI_BuyVCC>("UI_BuyVCC").GetTweenObjectIsActiveAndEnabled())
                return;

            G_UIMgr.Instance().ShowUI("UI_BuyVCC");
        }

        /// <summary>
        /// Queues the message, then starts or continues the scrolling through HandleNotifyTips.
        /// </summary>
        void HandleNetRecEventForRefreshNotifyTips(string strData)
        {
            string tempMsg = G_Json.GetJsonKeyString(strData, "Msg");
            GDMgr.Instance.m_iNotifyTips.Add(tempMsg);
            StartMainThreadHandle(MainThreadHandleType.NotifyTips, string.Empty);
        }

        protected override void HandleNotifyTips()
        {
            RefreshNotifyTips();
        }

        void HandleNetRecEventForOnServerDisonnect()
        {
            StartMainThreadHandle(MainThreadHandleType.ChangeUI3, string.Empty);
        }

        /// <summary>
        /// First tries a token login; only when SendTokenLoginData returns false does the screen
        /// show the disconnect text and close.
        /// </summary>
        protected override void HandleChangeUI3()
        {
            //创建提示UI
            if (!MSMgr.Instance().SendTokenLoginData())
            {
                F_Tips.CreateTextTips("与服务断开连接");
                this.CloseOnReply();
            }
        }

        void HandleNetRecEventForOnServerUnreachable()
        {
            StartMainThreadHandle(MainThreadHandleType.ChangeUI4, string.Empty);
        }

        /// <summary>
        /// Unlike a disconnect there is no retry: the token is cleared and the screen closes.
        /// </summary>
        protected override void HandleChangeUI4()
        {
            //创建提示UI
            F_Tips.CreateTextTips("无法连接服务器");
            MSMgr.m_PlayerData.GameToken = string.Empty;
            this.CloseOnReply();
        }

        /// <summary>
        /// The countdown is taken only if PetId matches the first feed pet; a mismatch logs an
        /// error and leaves the countdown as it was.
        /// </summary>
        void HandleNetRecEventForGetFreeFeedTimeLeft(string strData)
        {
            string tempPetId = G_Json.GetJsonKeyString(strData, "PetId");
            int time = G_Json.GetJsonKeyInt(strData, "TimeLeft");
            string tempId = GDMgr.Instance.m_iCurFeedPets[0].id;

            if (tempId.Equals(tempPetId))
            {
                m_iFeedUpdateTime = time;
                StartMainThreadHandle(MainThreadHandleType.RefreshLabel2, string.Empty);
            }
            else
            {
                Debug.LogError("PetId 错误");
            }
            Debug.Log("GetFreeFeedTimeLeft");
        }

        /// <summary>
        /// At zero or below, the pet's sameDayFeedTimes is reset locally so the button returns to
        /// FREE and its collider is re-enabled.
        /// </summary>
        protected override void HandleRefreshLabel2()
        {
            if (m_iFeedUpdateTime < 1)
            {
                GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes = 0;
                ChangeFeedButtonState();
                ChangeFeedPetButton();
            }

            // Hours come from TotalHours cast to int, so a count above a day keeps counting hours;
            // 3725 seconds formats with 1, 2 and 5 into the localized pattern.
            TimeSpan ts1 = new TimeSpan(0, 0, m_iFeedUpdateTime);
            feedUpdateTimeLabel.text = string.Format(G_Localization.GetLocalization(feedUpdateTimeLabel.stringId), (int)ts1.TotalHours, ts1.Minutes, ts1.Seconds);
        }


        /// <summary>
        /// True only for Adult and Sell.
        /// </summary>
        public bool CanShowStarlight()
        {
            return m_ePetGrowthStage == PetGrowthStage.PGS_Adult || m_ePetGrowthStage == PetGrowthStage.PGS_Sell;
        }

        /// <summary>
        /// Runs every frame from OnRealtimeUpdate and needs a feed pet.
        /// </summary>
        void UpdateFeedUpdateTime()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            // When the countdown has run out after one or two feeds today, the count resets to 0
            // and the buttons refresh; since the count is then 0, this branch is not entered again
            // on later frames.
            if (GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes == 2 && m_iFeedUpdateTime < 1)
            {
                GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes = 0;
                ChangeFeedButtonState();
                ChangeFeedPetButton();
                return;
            }
            else if (GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes == 1 && m_iFeedUpdateTime < 1)
            {
                GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes = 0;
                ChangeFeedButtonState();
                ChangeFeedPetButton();
                return;
            }

            // A count at zero with no feeds used today stays idle.
            if (m_iFeedUpdateTime < 1)
                return;

            // Counts down one second per full second of frame time; totalTime restarts at 0 rather
            // than keeping the part past 1.
            totalTime += Time.deltaTime;
            if (totalTime >= 1f)
            {
                m_iFeedUpdateTime--;
                TimeSpan ts1 = new TimeSpan(0, 0, m_iFeedUpdateTime);
                feedUpdateTimeLabel.text = string.Format(G_Localization.GetLocalization(feedUpdateTimeLabel.stringId), (int)ts1.TotalHours, ts1.Minutes, ts1.Seconds);
                totalTime = 0f;
            }
        }

        /// <summary>
        /// Counters are updated only when PetId matches the first feed pet; the full check below
        /// uses the reply's FeedTimes even when it was not stored.
        /// </summary>
        void HandleNetRecEventForUpdateFeedTimes(string strData)
        {
            string tempPetId = G_Json.GetJsonKeyString(strData, "PetId");
            int sameFeedTime = G_Json.GetJsonKeyInt(strData, "SameDayFeedTimes");
            int feedTimes = G_Json.GetJsonKeyInt(strData, "FeedTimes");
            string tempId = GDMgr.Instance.m_iCurFeedPets[0].id;

            if (tempId.Equals(tempPetId))
            {
                GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes = sameFeedTime;
                GDMgr.Instance.m_iCurFeedPets[0].feedTimes = feedTimes;
            }
            else
            {
                Debug.LogError("PetId 错误");
            }

            // A fully fed pet goes to HandleRefreshUI3, any other count to HandleRefreshUI2.
            if (feedTimes == GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes)
            {
                StartMainThreadHandle(MainThreadHandleType.RefreshUI3, string.Empty);
            }
            else
            {
                StartMainThreadHandle(MainThreadHandleType.RefreshUI2, string.Empty);
            }

            Debug.Log("UpdateFeedTimes");
        }

        /// <summary>
        /// The stage must be worked out before RefreshUI, because its animation and progress steps
        /// read m_ePetGrowthStage.
        /// </summary>
        protected override void HandleRefreshUI2()
        {
            ChangePetGrowthStage();
            RefreshUI();
            ChangeFeedPetButton();
        }

        /// <summary>
        /// The button collider is off only when two feeds were used today and the pet is not fully
        /// fed; a fully fed pet keeps it on so the end screen can be reached.
        /// </summary>
        void ChangeFeedPetButton()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            if (GDMgr.Instance.m_iCurFeedPets[0].feedTimes == GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes)
            {
                feedPetButton.GetComponent<BoxCollider>().enabled = true;
            }
            else if (GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes == 2)
            {
                feedPetButton.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                feedPetButton.GetComponent<BoxCollider>().enabled = true;

            }
        }

        protected override void HandleRefreshUI3()
        {
            ChangePetGrowthStage();
            RefreshUI();
        }

        /// <summary>
        /// Replaces the whole goods list, then opens the shop if it is not already open.
        /// </summary>
        void HandleNetRecEventForUpdateGoods(params object[] paramList)
        {
            JsonData jsonData = (JsonData)paramList[0];
            GDMgr.Instance.m_lGoods = Goods.ParseGoods(jsonData["Goods"]);

            StartMainThreadHandle(MainThreadHandleType.ChangeUI2, string.Empty);
        }

        protected override void HandleChangeUI2()
        {
            if (G_UIMgr.Instance().GetUI<UI_Shop>("UI_Shop").GetTweenObjectIsActiveAndEnabled())
                return;

            G_UIMgr.Instance().ShowUI("UI_Shop");
        }

        /// <summary>
        /// Replaces the whole egg list, then HandleChangeUI decides which screen to open.
        /// </summary>
        void HandleNetRecEventForUpdateEggs(params object[] paramList)
        {
            JsonData jsonData = (JsonData)paramList[0];
            GDMgr.Instance.m_lEggs = Egg.ParseEggs(jsonData["Eggs"]);

            StartMainThreadHandle(MainThreadHandleType.ChangeUI, string.Empty);
        }

        /// <summary>
        /// A pet-slot tap with no eggs requests the goods, which opens the shop; otherwise the
        /// warehouse opens and the store pets are requested, unless the warehouse is already open,
        /// in which case nothing is sent.
        /// </summary>
        protected override void HandleChangeUI()
        {
            if (GDMgr.Instance.m_lEggs.Count == 0 && m_bClickFetTextrue)
            {
                SendGetGoods();
            }
            else
            {
                if (G_UIMgr.Instance().GetUI<UI_Warehouse>("UI_Warehouse").GetTweenObjectIsActiveAndEnabled())
                    return;

                G_UIMgr.Instance().ShowUI("UI_Warehouse");
                SendGetStorePets();
            }
        }

        /// <summary>
        /// Drops everything from the first dot on, truncating: "12.5" becomes "12", "9.99" becomes
        /// "9", and "300" is unchanged.
        /// </summary>
        void HandleNetRecEventForUpdateCoins(params object[] paramList)
        {
            JsonData jsonData = (JsonData)paramList[0];
            string tempCoins = jsonData["Coins"].ToString();
            m_sCoins = (tempCoins.IndexOf(".") == -1 ? tempCoins : tempCoins.Substring(0, tempCoins.IndexOf(".")));
            StartMainThreadHandle(MainThreadHandleType.RefreshLabel, string.Empty);
            Debug.Log("UpdateCoins");
        }

        /// <summary>
        /// Currency code "SWC" gets the SWC sprite at 46 by 70; any other code gets the ABA sprite
        /// at 70 by 70.
        /// </summary>
        protected override void HandleRefreshLabel()
        {
            string temp = GDMgr.Instance.GetCCN();
            if (temp.Equals("SWC"))
            {
                coinIconTop.spriteName = "SWC";
                coinIconTop.gameObject.GetComponent<UIWidget>().SetDimensions(46, 70);
            }
            else
            {
                coinIconTop.spriteName = "ABA";
                coinIconTop.gameObject.GetComponent<UIWidget>().SetDimensions(70, 70);
            }

            coinsLabel.text = m_sCoins;
        }

        /// <summary>
        /// State is read by serializing the payload back to text; 0 replaces the feed pets, 1 the
        /// sell pets, and any other value stores nothing but is still kept for HandleRefreshUI,
        /// which then does nothing.
        /// </summary>
        void HandleNetRecEventForUpdatePets(params object[] paramList)
        {
            JsonData jsonData = (JsonData)paramList[0];

            int tempState = G_Json.GetJsonKeyInt(jsonData.ToJson(), "State");

            List<Pet> tempPets = Pet.ParsePets(jsonData["Pets"]);

            if (tempState == 0)
                GDMgr.Instance.m_iCurFeedPets = tempPets;
            else if (tempState == 1)
                GDMgr.Instance.m_iCurSellPets = tempPets;

            m_iUpdatePetsState = tempState;

            StartMainThreadHandle(MainThreadHandleType.RefreshUI, string.Empty);
            Debug.Log("B接收到UpdatePets: " + GDMgr.Instance.m_iCurFeedPets.Count);
        }

        /// <summary>
        /// State 0 asks for the free-feed countdown of the first pet and rebuilds the pet slot;
        /// state 1 refreshes the warehouse only while it shows its pet tab.
        /// </summary>
        protected override void HandleRefreshUI()
        {
            switch (m_iUpdatePetsState)
            {
                case 0:
                    if (GDMgr.Instance.m_iCurFeedPets.Count != 0)
                        SendGetFreeFeedTimeLeft(GDMgr.Instance.m_iCurFeedPets[0].id);

                    StartHatchFet();
                    break;
                case 1:
                    if (G_UIMgr.Instance().GetUI<UI_Warehouse>("UI_Warehouse").gameObject.activeSelf
                        && G_UIMgr.Instance().GetUI<UI_Warehouse>("UI_Warehouse").m_eWarehousePropType == UI_Warehouse.WarehousePropType.WPT_Pet)
                        G_UIMgr.Instance().GetUI<UI_Warehouse>("UI_Warehouse").ClickPet();
                    break;
            }
        }



        /// <summary>
        /// m_aYesAction2 is assigned here so the hatch prompt in HandleBuySuccess has its action;
        /// the screen then hides itself until shown.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            m_aYesAction2 = ShopSendBrood;

            coinsLabel.text = string.Empty;

            InitEffectCloud();
            Rrefresh();
            this.HideUI();
        }

        /// <summary>
        /// Resets the tip scroller and effects on each showing, then runs
        /// ExecuteAfterSecondsOnTween after TweenReadyTime seconds.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            InitNotifyTips();

            InitEffect();

            G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTween);
        }

        void HideUIAccount()
        {
            G_UIMgr.Instance().GetUI<UI_Account>("UI_Account").transform.parent.GetComponent<UIPanel>().alpha = 0;
        }

        /// <summary>
        /// Showing this screen only runs OnShow; base.ShowUI is not called.
        /// </summary>
        public override void ShowUI()
        {
            OnShow();
        }

        /// <summary>
        /// Re-arming every stage flag makes ChangeFeedPetAnimation run the current stage's setup
        /// again, even when the stage has not changed.
        /// </summary>
        public void StartHatchFet()
        {
            StartPetAnimationA = true;
            StartPetAnimationB = true;
            StartPetAnimationC = true;
            StartPetAnimationD = true;
            StartPetAnimationE = true;
            StartPetAnimationF = true;

            // No feed pet: the empty-slot view with an empty progress bar and a bare button.
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Nothing;
                m_bChangePetGrowthStage = false;
                RefreshUIStart();
            }
            else
            {
                int petType = GDMgr.Instance.m_iCurFeedPets[0].petType;
                m_iPetAnimationType = petType * 3;
                ChangePetGrowthStage();
                RefreshUI();
            }
        }

        /// <summary>
        /// Puts the bar at its start offset A, fills both label values with 0 and sets the button
        /// to NONE.
        /// </summary>
        void RefreshUIStart()
        {
            ChangeFeedPetAnimation();
            progressPanel.clipOffset = new Vector2(PetGrowthStageVector2_A, 0);
            progressLabel.text = string.Format(G_Localization.GetLocalization(progressLabel.stringId), 0, 0);
            SetFeedButtonState(FEED_BUTTON_STATE.NONE);
        }

        /// <summary>
        /// Runs after ChangePetGrowthStage has set the stage, since the animation and progress
        /// steps depend on it.
        /// </summary>
        public void RefreshUI()
        {
            ChangeFeedPetAnimation();
            ChangeFeedProgressState();
            ChangeBoxState();
            ChangeFeedButtonState();
            ChangeFeedPetButton();
        }

        /// <summary>
        /// Does the one-time setup of the current stage, guarded by its flag, and for Begin and
        /// later starts the transition overlay that PlayPetChangeAnimation then steps.
        /// </summary>
        void ChangeFeedPetAnimation()
        {
            // Finish callbacks that remove the one-off tweens once the pet texture and the flash
            // mask have played them.
            EventDelegate.Callback onPetTweenFinished, onMaskTweenFinished;
            onPetTweenFinished = () =>
            {
                DestroyTween(fetTexture.gameObject);
            };
            onMaskTweenFinished = () =>
            {
                effectMask.gameObject.SetActive(false);
                DestroyTween(effectMask.gameObject);
            };

            // The hint sprite shows only for an empty slot.
            if (m_ePetGrowthStage == PetGrowthStage.PGS_Nothing)
            {
                petImgTipsSprite.gameObject.SetActive(true);
            }
            else
            {
                petImgTipsSprite.gameObject.SetActive(false);
            }
            switch (m_ePetGrowthStage)
            {
                // Empty slot: clears the pet component and shows the AddPet texture over the nest.
                case PetGrowthStage.PGS_Nothing:
                    {
                        if (StartPetAnimationA)
                        {
                            fetTexture.GetComponent<UIC_Pet>().Clear();
                            SetEffectCloudActive(true);

                            gameBgTexture.mainTexture = GABTexture("GameBg_Main");

                            nestBgTexture.gameObject.SetActive(true);
                            nestTexture.gameObject.SetActive(true);

                            fetTexture.mainTexture = GABTexture("AddPet");

                            OnTweenForDestroy(fetTexture.gameObject, TweenType.ScaleAndAlpha3, onPetTweenFinished);

                            StartPetAnimationA = false;
                        }
                    }
                    break;
                // Begin shows a still egg texture picked by petType with a flash and a smoke
                // overlay; no frame list is loaded for it.
                case PetGrowthStage.PGS_Begin:
                    {
                        if (StartPetAnimationB)
                        {
                            SetEffectCloudActive(true);

                            Handheld.Vibrate();
                            gameBgTexture.mainTexture = GABTexture("GameBg_Main");

                            nestBgTexture.gameObject.SetActive(true);
                            nestTexture.gameObject.SetActive(true);

                            fetTexture.mainTexture = GABTexture(GetPetEggTex(m_iPetAnimationType / 3));

                            effectMask.gameObject.SetActive(true);
                            OnTweenForDestroy(effectMask.gameObject, TweenType.ScaleAndAlpha4, onMaskTweenFinished);

                            ResetPetChangeAnimation(PetChangeAniType.Smoke);

                            OnTweenForDestroy(fetTexture.gameObject, TweenType.ScaleAndAlpha3, onPetTweenFinished);

                            StartPetAnimationB = false;
                        }
                    }
                    break;
                case PetGrowthStage.PGS_Egg:
                    {
                        if (StartPetAnimationC)
                        {
                            Handheld.Vibrate();

                            effectMask.gameObject.SetActive(true);
                            OnTweenForDestroy(effectMask.gameObject, TweenType.ScaleAndAlpha4, onMaskTweenFinished);
                            // Per pet type, NoNeedShowNest hides the front nest texture and keeps
                            // the nest background.
                            if (NoNeedShowNest(m_iPetAnimationType/3))
                            {
                                nestBgTexture.gameObject.SetActive(true);
                                nestTexture.gameObject.SetActive(false);
                            }
                            else
                            {
                                nestBgTexture.gameObject.SetActive(true);
                                nestTexture.gameObject.SetActive(true);
                            }


                            // Entering Feed with the frame counter reset restarts the loop at
                            // frame 0 under the new frame list.
                            m_ePetAIState = PetAIState.PAS_Feed;
                            ResetPetAnimation();
                            ResetPetChangeAnimation(PetChangeAniType.Smoke);

                            // Egg loads key m_iPetAnimationType plus 3 and fills the texture list
                            // in the same order as the config entries, so frame indexes match.
                            m_SpriteDataList = GetPetAnimationConfig.GetPetAnimationConfigData(m_iPetAnimationType + 3);
                            m_lPetAniTextures.Clear();
                            for (int i = 0; i < m_SpriteDataList.Objects.Count; i++)
                            {
                                m_lPetAniTextures.Add(GABTexture(m_SpriteDataList.Objects[i].name));
                            }
                            StartPetAnimationC = false;
                        }
                    }
                    break;
                case PetGrowthStage.PGS_Init:
                    {
                        if (StartPetAnimationD)
                        {
                            Handheld.Vibrate();

                            effectMask.gameObject.SetActive(true);
                            OnTweenForDestroy(effectMask.gameObject, TweenType.ScaleAndAlpha4, onMaskTweenFinished);

                            if (NoNeedShowNest(m_iPetAnimationType/3))
                            {
                                nestBgTexture.gameObject.SetActive(true);
                                nestTexture.gameObject.SetActive(false);
                            }
                            else
                            {
                                nestBgTexture.gameObject.SetActive(true);
                                nestTexture.gameObject.SetActive(true);
                            }


                            m_ePetAIState = PetAIState.PAS_Feed;
                            ResetPetAnimation();
                            ResetPetChangeAnimation(PetChangeAniType.Smoke);

                            // Init uses key plus 2.
                            m_SpriteDataList = GetPetAnimationConfig.GetPetAnimationConfigData(m_iPetAnimationType + 2);
                            m_lPetAniTextures.Clear();
                            for (int i = 0; i < m_SpriteDataList.Objects.Count; i++)
                            {
                                m_lPetAniTextures.Add(GABTexture(m_SpriteDataList.Objects[i].name));
                            }
                            StartPetAnimationD = false;
                        }
                    }
                    break;
                case PetGrowthStage.PGS_Adult:
                    {
                        if (StartPetAnimationE)
                        {

                            // Per pet type, NeedCorrectScale shrinks the pet texture to 0.9.
                            if (NeedCorrectScale(m_iPetAnimationType / 3))
                            {
                                fetTexture.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
                            }

                            SetEffectCloudActive(false);
                            Handheld.Vibrate();

                            effectMask.gameObject.SetActive(true);
                            OnTweenForDestroy(effectMask.gameObject, TweenType.ScaleAndAlpha4, onMaskTweenFinished);

                            nestBgTexture.gameObject.SetActive(true);
                            nestTexture.gameObject.SetActive(false);

                            m_ePetAIState = PetAIState.PAS_Feed;
                            ResetPetAnimation();
                            // Adult uses the bomb overlay instead of smoke and hides the front
                            // nest.
                            ResetPetChangeAnimation(PetChangeAniType.Bomb);

                            m_SpriteDataList = GetPetAnimationConfig.GetPetAnimationConfigData(m_iPetAnimationType + 1);
                            m_lPetAniTextures.Clear();
                            for (int i = 0; i < m_SpriteDataList.Objects.Count; i++)
                            {
                                m_lPetAniTextures.Add(GABTexture(m_SpriteDataList.Objects[i].name));
                            }
                            StartPetAnimationE = false;
                        }
                    }
                    break;
                // Sell uses the same frames as Adult, key plus 1, with no vibration, flash or
                // overlay.
                case PetGrowthStage.PGS_Sell:
                    {
                        if (StartPetAnimationF)
                        {

                            if (NeedCorrectScale(m_iPetAnimationType / 3))
                            {
                                fetTexture.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            }

                            SetEffectCloudActive(false);

                            nestBgTexture.gameObject.SetActive(true);
                            nestTexture.gameObject.SetActive(false);

                            m_ePetAIState = PetAIState.PAS_Feed;
                            ResetPetAnimation();

                            m_SpriteDataList = GetPetAnimationConfig.GetPetAnimationConfigData(m_iPetAnimationType + 1);
                            m_lPetAniTextures.Clear();
                            for (int i = 0; i < m_SpriteDataList.Objects.Count; i++)
                            {
                                m_lPetAniTextures.Add(GABTexture(m_SpriteDataList.Objects[i].name));
                            }
                            StartPetAnimationF = false;
                        }
                    }
                    break;

            }

        }

        /// <summary>
        /// Maps the feed count onto the bar within its stage's segment. With maxFeedTimes 100 and
        /// feedTimes 45 (Init) the count rebases to 15, each feed moves 170/30 ≈ 5.67, and the
        /// offset is -400 + 85 = -315.
        /// </summary>
        void ChangeFeedProgressState()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            int feedTimes=GDMgr.Instance.m_iCurFeedPets[0].feedTimes;
            int maxFeedTimes = GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes;

            Vector2 tempNewOffset = new Vector2(0, 0);
            float tempRatio = 0f;
            switch (m_ePetGrowthStage)
            {
                case PetGrowthStage.PGS_Nothing:
                case PetGrowthStage.PGS_Begin:
                    {
                        // Begin spans 57 units over 10% of max; with max 100, 5 feeds give -541.5.
                        // The Math.Abs result is int, but dividing by a float keeps the fraction.
                        tempRatio = Math.Abs(PetGrowthStageVector2_B - PetGrowthStageVector2_A) / (PetGrowthStageRatio_A * maxFeedTimes);
                        tempNewOffset = new Vector2(PetGrowthStageVector2_A + feedTimes * tempRatio, 0);
                    }
                    break;
                case PetGrowthStage.PGS_Egg:
                    {
                        // Egg counts from the end of Begin (10% of max) across 20% of max, 113
                        // units.
                        feedTimes = (int)(feedTimes - PetGrowthStageRatio_A * maxFeedTimes);
                        tempRatio = Math.Abs(PetGrowthStageVector2_C - PetGrowthStageVector2_B) / (PetGrowthStageRatio_B * maxFeedTimes);
                        tempNewOffset = new Vector2(PetGrowthStageVector2_B + feedTimes * tempRatio, 0);
                    }
                    break;
                case PetGrowthStage.PGS_Init:
                    {
                        // Init starts at 30% of max, which equals Begin plus Egg, so C serves both
                        // as the start and the span.
                        feedTimes = (int)(feedTimes - PetGrowthStageRatio_C * maxFeedTimes);
                        tempRatio = Math.Abs(PetGrowthStageVector2_D - PetGrowthStageVector2_C) / (PetGrowthStageRatio_C * maxFeedTimes);
                        tempNewOffset = new Vector2(PetGrowthStageVector2_C + feedTimes * tempRatio, 0);
                    }
                    break;
                case PetGrowthStage.PGS_Adult:
                    {
                        // Adult starts at 60% and spans 40%, 230 units; with max 100, 80 feeds
                        // rebase to 20 and give -230 + 115 = -115.
                        feedTimes = (int)(feedTimes - PetGrowthStageRatio_E * maxFeedTimes);
                        tempRatio = Math.Abs(PetGrowthStageVector2_E - PetGrowthStageVector2_D) / (PetGrowthStageRatio_D * maxFeedTimes);
                        tempNewOffset = new Vector2(PetGrowthStageVector2_D + feedTimes * tempRatio, 0);
                    }
                    break;
                case PetGrowthStage.PGS_Sell:
                    {
                        tempNewOffset = new Vector2(PetGrowthStageVector2_E, 0);
                    }
                    break;
            }

            progressPanel.clipOffset = tempNewOffset;
            // The label shows the pet's raw feedTimes out of maxFeedTimes, not the stage-relative
            // count.
            progressLabel.text = string.Format(G_Localization.GetLocalization(progressLabel.stringId), GDMgr.Instance.m_iCurFeedPets[0].feedTimes, maxFeedTimes);
        }

        /// <summary>
        /// Needs at least one feed pet. With maxFeedTimes 100 the ranges are Begin 0 to 10, Egg 11
        /// to 30, Init 31 to 60, Adult 61 to 99 and Sell exactly 100; negative counts or counts
        /// above max give Nothing.
        /// </summary>
        void ChangePetGrowthStage()
        {
            int feedTimes = GDMgr.Instance.m_iCurFeedPets[0].feedTimes;
            int maxFeedTimes = GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes;

            float tempRatioA = PetGrowthStageRatio_A * maxFeedTimes;
            float tempRatioB = PetGrowthStageRatio_B * maxFeedTimes;
            float tempRatioC = PetGrowthStageRatio_C * maxFeedTimes;
            float tempRatioD = PetGrowthStageRatio_D * maxFeedTimes;

            // Each bound truncates the float product to int before comparing, so the stage edges
            // land on whole feed counts.
            if (feedTimes >= 0 && feedTimes <= (int)tempRatioA)
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Begin;
                m_bChangePetGrowthStage = true;
            }
            else if (feedTimes > (int)tempRatioA && feedTimes <= (int)(tempRatioB + tempRatioA))
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Egg;
                m_bChangePetGrowthStage = true;
            }
            else if (feedTimes > (int)(tempRatioB + tempRatioA) && feedTimes <= (int)(tempRatioC + tempRatioB + tempRatioA))
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Init;
                m_bChangePetGrowthStage = true;
            }
            else if (feedTimes > (int)(tempRatioC + tempRatioB + tempRatioA) && feedTimes < (int)(tempRatioC + tempRatioB + tempRatioA + tempRatioD))
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Adult;
                m_bChangePetGrowthStage = true;
            }
            else if (feedTimes == (int)(tempRatioC + tempRatioB + tempRatioA + tempRatioD))
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Sell;
                m_bChangePetGrowthStage = true;
            }
            else
            {
                m_ePetGrowthStage = PetGrowthStage.PGS_Nothing;
                m_bChangePetGrowthStage = false;
            }
        }

        /// <summary>
        /// The treasure box icon shows until the pet is fully fed and hides at full.
        /// </summary>
        void ChangeBoxState()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            int feedTimes = GDMgr.Instance.m_iCurFeedPets[0].feedTimes;
            int maxFeedTimes = GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes;
            if (feedTimes != maxFeedTimes)
            {
                boxIcon.gameObject.SetActive(true);
                boxIcon.spriteName = "BoxIcon_Main";
            }
            else
            {
                boxIcon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fully fed always gives RECEIVE; otherwise today's feed count 0, 1 or 2 gives FREE, PRICE
        /// or FEEDED, and any other count leaves the button as it was.
        /// </summary>
        void ChangeFeedButtonState()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            int sameFeedNums = GDMgr.Instance.m_iCurFeedPets[0].sameDayFeedTimes;
            if (GDMgr.Instance.m_iCurFeedPets[0].feedTimes == GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes)
            {
                SetFeedButtonState(FEED_BUTTON_STATE.RECEIVE);
            }
            else
            {
                switch (sameFeedNums)
                {
                    case 0:
                        SetFeedButtonState(FEED_BUTTON_STATE.FREE);
                        break;
                    case 1:
                        SetFeedButtonState(FEED_BUTTON_STATE.PRICE);
                        break;
                    case 2:
                        SetFeedButtonState(FEED_BUTTON_STATE.FEEDED);
                        break;
                }
            }
        }

        enum FEED_BUTTON_STATE
        {
            NONE = 0,
            FREE = 1,
            PRICE = 2,
            FEEDED = 3,
            RECEIVE = 4
        }

        /// <summary>
        /// Sets which of the three sprites and the price label show, and the button sprite, for
        /// each look; only FEEDED uses the gray button.
        /// </summary>
        void SetFeedButtonState(FEED_BUTTON_STATE state)
        {
            string temp = GDMgr.Instance.GetCCN();
            switch (state)
            {
                case FEED_BUTTON_STATE.NONE:
                    feedSprite1.gameObject.SetActive(false);
                    feedSprite2.gameObject.SetActive(false);
                    feedSprite3.gameObject.SetActive(false);
                    feedLabel.gameObject.SetActive(false);
                    feedPetButton.spriteName = "ButtonFeed_Main";
                    break;
                case FEED_BUTTON_STATE.FREE:
                    feedSprite1.gameObject.SetActive(true);
                    feedSprite2.gameObject.SetActive(true);
                    feedSprite3.gameObject.SetActive(false);
                    feedLabel.gameObject.SetActive(false);
                    feedSprite1.spriteName = "FreeFont";
                    feedSprite2.spriteName = "FeeFont";
                    feedSprite1.transform.localPosition = m_vFeedSprite1InitPos;
                    feedPetButton.spriteName = "ButtonFeed_Main";
                    break;
                case FEED_BUTTON_STATE.PRICE:
                    feedSprite1.gameObject.SetActive(true);
                    feedSprite2.gameObject.SetActive(false);
                    feedSprite3.gameObject.SetActive(false);
                    feedLabel.gameObject.SetActive(true);
                    feedSprite1.spriteName = "FeeFont";
                    // Price is the cost followed by the currency code, so a cost of 5 with code
                    // "SWC" reads "5SWC".
                    feedLabel.text = GDMgr.Instance.m_iCurFeedPets[0].feedOnceCost.ToString() + temp;
                    feedSprite1.transform.localPosition = m_vFeedSprite1InitPos;
                    feedPetButton.spriteName = "ButtonFeed_Main";
                    break;
                case FEED_BUTTON_STATE.FEEDED:
                    feedSprite1.gameObject.SetActive(false);
                    feedSprite2.gameObject.SetActive(false);
                    feedSprite3.gameObject.SetActive(true);
                    feedLabel.gameObject.SetActive(false);
                    feedPetButton.spriteName = "ButtonFeed_Gray";
                    break;
                case FEED_BUTTON_STATE.RECEIVE:
                    feedSprite1.gameObject.SetActive(true);
                    feedSprite2.gameObject.SetActive(false);
                    feedSprite3.gameObject.SetActive(false);
                    feedLabel.gameObject.SetActive(false);
                    feedSprite1.spriteName = "FeedReceiveFont";
                    feedPetButton.spriteName = "ButtonFeed_Main";
                    feedSprite1.transform.localPosition = m_vFeedSprite1MovePos;
                    break;
            }
        }

        /// <summary>
        /// 0 is the value HandleNetRecEventForUpdatePets treats as the feed-pet list.
        /// </summary>
        public void SendGetPets()
        {
            C2S_GetPets c2s_GetPets = new C2S_GetPets();
            MSMgr.Instance().SendWebSocket(c2s_GetPets.CreateGetPetsMsg(0));
        }

        /// <summary>
        /// 1 is the value HandleNetRecEventForUpdatePets treats as the sell or store list.
        /// </summary>
        public void SendGetStorePets()
        {
            C2S_GetPets c2s_GetPets = new C2S_GetPets();
            MSMgr.Instance().SendWebSocket(c2s_GetPets.CreateGetPetsMsg(1));
        }

        /// <summary>
        /// The flag is stored before sending, so it is in place when HandleChangeUI handles the egg
        /// reply.
        /// </summary>
        public void SendGetEggs(bool clickFetTextrue)
        {
            m_bClickFetTextrue = clickFetTextrue;
            C2S_GetEggs c2s_GetEggs = new C2S_GetEggs();
            MSMgr.Instance().SendWebSocket(c2s_GetEggs.CreateGetEggsMsg());
        }

        public void SendGetGoods()
        {
            C2S_GetGoods c2s_GetGoods = new C2S_GetGoods();
            MSMgr.Instance().SendWebSocket(c2s_GetGoods.CreateGetGoodsMsg());
        }

        public void SendGetFreeFeedTimeLeft(string petId)
        {
            C2S_GetFreeFeedTimeLeft c2s_GetFreeFeedTimeLeft = new C2S_GetFreeFeedTimeLeft();
            MSMgr.Instance().SendWebSocket(c2s_GetFreeFeedTimeLeft.CreateGetFreeFeedTimeLeftMsg(petId));
        }

        /// <summary>
        /// Opening the warehouse starts with an egg request; the screen itself opens in
        /// HandleChangeUI.
        /// </summary>
        public void ClickWarehouseButton()
        {
            SendGetEggs(false);
        }

        public void ClickHomeButton()
        {
            G_UIMgr.Instance().ShowUI("UI_Home");
        }

        /// <summary>
        /// The shop opens only after the goods reply, in HandleChangeUI2.
        /// </summary>
        public void ClickShopButton()
        {
            SendGetGoods();
        }



        public void ClickActivityButton()
        {
            Application.OpenURL(GDMgr.Instance.m_sActivityUrl);
        }

        /// <summary>
        /// The settings, pet attribute, recharge and reward openers return early while that
        /// screen's tween object is active.
        /// </summary>
        public void ClickSettingButton()
        {
            if (G_UIMgr.Instance().GetUI<UI_Setting>("UI_Setting").GetTweenObjectIsActiveAndEnabled())
                return;

            G_UIMgr.Instance().ShowUI("UI_Setting");
        }

        /// <summary>
        /// Does nothing with no feed pet.
        /// </summary>
        public void ClickPetAttributes()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            if (G_UIMgr.Instance().GetUI<UI_PetAttr>("UI_PetAttr").GetTweenObjectIsActiveAndEnabled())
                return;

            G_UIMgr.Instance().ShowUI("UI_PetAttr");
        }

        public void ClickRecharge()
        {
            if (G_UIMgr.Instance().GetUI<UI_Recharge>("UI_Recharge").GetTweenObjectIsActiveAndEnabled())
                return;

            G_UIMgr.Instance().ShowUI("UI_Recharge");
        }

        public void ClickTreasureBox()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            if (G_UIMgr.Instance().GetUI<UI_Reward>("UI_Reward").GetTweenObjectIsActiveAndEnabled())
                return;
            
            // The reward screen's title sprite is set before it opens.
            G_UIMgr.Instance().GetUI<UI_Reward>("UI_Reward").rewardTopSprite.spriteName = "RewardFont";
            G_UIMgr.Instance().ShowUI("UI_Reward");
        }


        /// <summary>
        /// A fully fed pet opens the end screen; otherwise the pet talks, a mood bubble may appear
        /// and a feed request goes out.
        /// </summary>
        public void ClickFeedPet()
        {
            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
                return;

            if (GDMgr.Instance.m_iCurFeedPets[0].feedTimes == GDMgr.Instance.m_iCurFeedPets[0].maxFeedTimes)
            {
                G_UIMgr.Instance().ShowUI("UI_ChosePetEnd");
            }
            else
            {
                fetTexture.GetComponent<UIC_Pet>().Talk();

                DragEndFetTextrue();
                SendFeed(GDMgr.Instance.m_iCurFeedPets[0].id);
            }
        }

        /// <summary>
        /// Sends the verification code currently typed into the UI_BuyVCC screen with the free flag
        /// set to false.
        /// </summary>
        public void SendFeed(string petId)
        {
            string tempSmsCode = G_UIMgr.Instance().GetUI<UI_BuyVCC>("UI_BuyVCC").m_uVerificationCode.value;
            bool tempIsFree = false;
            C2S_Feed c2s_Feed = new C2S_Feed();
            MSMgr.Instance().SendWebSocket(c2s_Feed.CreateFeedMsg(petId, tempSmsCode, tempIsFree));
            Debug.Log("发送方法>SendBrood<");
        }

        /// <summary>
        /// Nothing and Begin show no mood; later stages show one of four moods at random.
        /// </summary>
        public void DragEndFetTextrue()
        {
            switch (m_ePetGrowthStage)
            {
                case PetGrowthStage.PGS_Nothing:
                    break;
                case PetGrowthStage.PGS_Begin:
                    break;
                case PetGrowthStage.PGS_Egg:
                case PetGrowthStage.PGS_Init:
                case PetGrowthStage.PGS_Adult:
                case PetGrowthStage.PGS_Sell:
                    {
                        // This local index is separate from the frame field index; Range(1, 5)
                        // gives 1 to 4: 1 sweat, 2 sadness and 3 angry at 12 frames per second, 4
                        // happy at 9.
                        int index = UnityEngine.Random.Range(1, 5);
                        petMood.gameObject.SetActive(true);                            
                        petMood.GetComponent<UISpriteAnimation>().namePrefix = GetPetMoodAniName(index);
                        petMood.GetComponent<UISpriteAnimation>().framesPerSecond = GetPetMoodAniFramesPerSecond(index);
                        petMood.GetComponent<UISpriteAnimation>().ResetToBeginning();
                    }
                    break;
            }
        }

        string GetPetMoodAniName(int index)
        {
            switch (index)
            {
                case 1:
                    return "Pet_Sweat_";
                case 2:
                    return "Pet_Sadness_";
                case 3:
                    return "Pet_Angry_";
                case 4:
                    return "Pet_Happy_";
                default:
                    return "Pet_Happy_";
            }
        }

        int GetPetMoodAniFramesPerSecond(int index)
        {
            switch (index)
            {
                case 1:
                    return 12;
                case 2:
                    return 12;
                case 3:
                    return 12;
                case 4:
                    return 9;
                default:
                    return 9;
            }
        }

        /// <summary>
        /// Only an empty slot reacts to a tap, by asking for eggs with the tap flag set.
        /// </summary>
        public void ClickFetTextrue()
        {

            if (GDMgr.Instance.m_iCurFeedPets.Count == 0)
            {
                SendGetEggs(true);
            }
        }

        public void ClickChangeFet()
        {
        }

        /// <summary>
        /// Feed ends with a 10 in 99 chance on each frame that index is on the second-to-last
        /// frame; Static then shows frameIndex, the last frame, and moves to Static2; Static2
        /// returns to Feed with a 10 in 999 chance each update. With 8 frames, Feed can stop only
        /// while frame 6 is up.
        /// </summary>
        void UpdateTimerPetState(int frameIndex)
        {
            switch (m_ePetAIState)
            {
                case PetAIState.PAS_Static2:
                    {
                        if (UnityEngine.Random.Range(1, 1000) <= 10)
                        {
                            m_ePetAIState = PetAIState.PAS_Feed;
                        }
                    }
                    break;
                case PetAIState.PAS_Static:
                    {
                        UpdatePetTextures(frameIndex);
                        m_ePetAIState = PetAIState.PAS_Static2;
                    }
                    break;
                case PetAIState.PAS_Feed:
                    {
                        bool value = UnityEngine.Random.Range(1, 100) <= 10;
                        bool value2 = index == m_SpriteDataList.Objects.Count - 2;
                        if (value && value2)
                        {
                            m_ePetAIState = PetAIState.PAS_Static;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only stages that loaded a frame list in ChangeFeedPetAnimation run the AI state step.
        /// </summary>
        void UpdatePetState()
        {
            switch (m_ePetGrowthStage)
            {
                case PetGrowthStage.PGS_Nothing:
                    break;
                case PetGrowthStage.PGS_Begin:
                    break;
                case PetGrowthStage.PGS_Egg:
                case PetGrowthStage.PGS_Init:
                case PetGrowthStage.PGS_Adult:
                case PetGrowthStage.PGS_Sell:
                    {
                        // Passes the last frame index as the resting frame for Static.
                        UpdateTimerPetState(m_SpriteDataList.Objects.Count - 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Begin and later stages step the transition overlay; only Feed also steps the pet frames,
        /// so Static and Static2 hold the current texture.
        /// </summary>
        void UpdatePetAnimation()
        {
            switch (m_ePetGrowthStage)
            {
                case PetGrowthStage.PGS_Nothing:
                    break;
                case PetGrowthStage.PGS_Begin:
                    PlayPetChangeAnimation();
                    break;
                case PetGrowthStage.PGS_Egg:
                case PetGrowthStage.PGS_Init:
                case PetGrowthStage.PGS_Adult:
                case PetGrowthStage.PGS_Sell:
                    {
                        PlayPetChangeAnimation();
                        switch (m_ePetAIState)
                        {
                            case PetAIState.PAS_Static:
                                break;
                            case PetAIState.PAS_Feed:
                                PlayPetAnimation();
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each frame stays up for its own configured duration; after the last frame, index wraps
        /// to 0.
        /// </summary>
        void PlayPetAnimation()
        {
            if (m_SpriteDataList == null || m_SpriteDataList.Objects.Count < 1)
                return;

            timer += Time.deltaTime;
            // The timer restarts at 0 rather than keeping the overshoot, so each frame lasts at
            // least its duration.
            if (timer > m_SpriteDataList.Objects[index].duration)
            {
                timer = 0f;
                if (index < m_SpriteDataList.Objects.Count - 1)
                    index++;
                else
                    index = 0;

                fetTexture.enabled = false;
                UpdatePetTextures(index);
                fetTexture.enabled = true;
            }
        }

        /// <summary>
        /// Steps only while the overlay is active; in this class only ResetPetChangeAnimation
        /// activates it, and each call here also sets the prefix before this reads it.
        /// </summary>
        void PlayPetChangeAnimation()
        {
            if(!fetTextureBg.gameObject.activeSelf)
                return;

            timer2 += Time.deltaTime;
            int tempAniMaxIndex = 0;
            float tempAniFrameDuration = 0f;
            // Smoke has 11 frames at 0.08 seconds, about 0.88 seconds in all; bomb has 14 at 0.04,
            // about 0.56 seconds.
            if (m_sPetChangeAnName.Equals("Change_Pet_"))
            {
                tempAniFrameDuration = 0.08f;
                tempAniMaxIndex = 11;
            }
            else
            {
                tempAniFrameDuration = 0.04f;
                tempAniMaxIndex = 14;
            }
            if (timer2 > tempAniFrameDuration)
            {
                timer2 = 0;
                // After the last frame, index2 returns to 0 and the overlay hides, so the effect
                // plays once per reset.
                if (index2 < tempAniMaxIndex - 1)
                    index2++;
                else
                {
                    index2 = 0;
                    fetTextureBg.gameObject.SetActive(false);
                }

                fetTextureBg.enabled = false;
                // Frame names count from 1, so index2 0 loads prefix plus "1".
                fetTextureBg.mainTexture = GABTexture(m_sPetChangeAnName + (index2 + 1).ToString());
                fetTextureBg.enabled = true;
            }
        }

        /// <summary>
        /// Restarts the overlay at frame 1 and places it per effect; PetChangeAniType.None would
        /// keep the earlier prefix and position.
        /// </summary>
        void ResetPetChangeAnimation(PetChangeAniType pcat)
        {
            timer2 = 0f;
            index2 = 0;
            fetTextureBg.gameObject.SetActive(true);
            switch (pcat)
            {
                case PetChangeAniType.Bomb:
                    m_sPetChangeAnName = "Change2_Pet_";
                    fetTextureBg.transform.localPosition = m_vPetChangeAniBombPos;
                    break;
                case PetChangeAniType.Smoke:
                    m_sPetChangeAnName = "Change_Pet_";
                    fetTextureBg.transform.localPosition = m_vPetChangeAniSmokePos;
                    break;
            }

            fetTextureBg.mainTexture = GABTexture(m_sPetChangeAnName + (1).ToString());
        }

        /// <summary>
        /// i must fall within m_lPetAniTextures, which holds one texture per config entry.
        /// </summary>
        void UpdatePetTextures(int i)
        {
            fetTexture.mainTexture = m_lPetAniTextures[i];
        }

        /// <summary>
        /// Restarts the pet frame loop at frame 0 with a fresh timer, done before each stage loads
        /// new frames.
        /// </summary>
        public void ResetPetAnimation()
        {
            timer = 0;
            index = 0;
        }

        /// <summary>
        /// Overlay positions: the bomb sits at the pet's height, and the smoke sits 60 lower.
        /// </summary>
        Vector3 m_vPetChangeAniBombPos = new Vector3(20, 0, 0);
        Vector3 m_vPetChangeAniSmokePos = new Vector3(20, -60, 0);

        /// <summary>
        /// For every stage, hides the mood bubble once its sprite animation reports it is no longer
        /// playing.
        /// </summary>
        void UpdatePetMoodState()
        {
            switch (m_ePetGrowthStage)
            {
                case PetGrowthStage.PGS_Nothing:
                case PetGrowthStage.PGS_Begin:
                case PetGrowthStage.PGS_Egg:
                case PetGrowthStage.PGS_Init:
                case PetGrowthStage.PGS_Adult:
                case PetGrowthStage.PGS_Sell:
                    if (petMood.gameObject.activeSelf && !petMood.GetComponent<UISpriteAnimation>().isPlaying)
                    {
                        petMood.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// The AI state is stepped before the animations, so the frame step sees this update's
        /// state.
        /// </summary>
        protected override void OnRealtimeUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            UpdatePetState();
            UpdatePetAnimation();
            UpdatePetMoodState();

            UpdateFeedUpdateTime();
        }

        /// <summary>
        /// Ignored while this screen's tween is running; clears the coin text, turns the account
        /// screen's effect back on, and hides the screen after the close tween ends.
        /// </summary>
        public void ClickClose()
        {
            if (GetTweenObjectIsActiveAndEnabled())
                return;

            coinsLabel.text = string.Empty;
            G_UIMgr.Instance().GetUI<UI_Account>("UI_Account").SetEffectPigActive(true);

            EventDelegate.Callback onFinished = () =>
            {
                G_UIMgr.Instance().HideUI("UIMainScreen");
                DestroyTween();
            };

            OnTween(TweenType.ScaleAndAlpha, onFinished);
        }

        /// <summary>
        /// The reply handlers close through here: a reply can come while the opening tween still
        /// plays, which ClickClose ignores, so that tween is stopped first.
        /// </summary>
        void CloseOnReply()
        {
            GetComponent<TweenScale>().enabled = false;
            GetComponent<TweenAlpha>().enabled = false;
            this.ClickClose();
        }
    }
}
