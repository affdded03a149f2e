/*
 * Abstract base for NGUI screens that forwards Unity's Awake, Start and Update to virtual On*
 * hooks for subclasses to override. Other code queues UI work with StartMainThreadHandle, which
 * raises a per-type flag; each frame Update calls OnUpdate, whose UpdateMainThreadHandle runs each
 * raised handler once and clears its flag. OpenUI, CloseUI, ShowUI and Rrefresh tie the object to
 * G_UIMgr, parenting it under that manager and calling the audio, open, close and localization
 * hooks in a fixed order. The other helpers map pet, gift and album ints to sprite names, offsets
 * and scales, build NGUI open and close tweens, and send brood, sell and store requests over
 * MSMgr's WebSocket.
 */
using UnityEngine;
using System;

namespace G_Engine
{
    /// <summary>
    /// Abstract, so only subclasses are attached to objects; they customize behaviour by overriding
    /// the protected virtual hooks rather than Unity's message methods.
    /// </summary>
    public abstract class G_BaseUI : MonoBehaviour
    {
        /// <summary>
        /// UI 中的本地化支持。
        /// </summary>
        [SerializeField] public UILabel[] LabelLocalGroup = null;
        /// <summary>
        /// Sprites whose atlas OnLocalization replaces with the current language atlas; null
        /// entries in the array are skipped there.
        /// </summary>
        [SerializeField] public UISprite[] FontSpriteGroup = null;

        /// <summary>
        /// 游戏令牌
        /// </summary>
        protected string m_sGameToken;
        /// <summary>
        /// 货币类型
        /// </summary>
        protected int m_iCurrencyType;
        /// <summary>
        /// 提示的回调
        /// </summary>
        protected Action<string> m_aYesAction;
        /// <summary>
        /// 提示的回调2
        /// </summary>
        protected Action<string> m_aYesAction2;
        /// <summary>
        /// 切割渲染逻辑处理
        /// </summary>
        protected enum MainThreadHandleType
        {
            /// <summary>
            /// Requesting None raises flag 0, which UpdateMainThreadHandle never checks, so no
            /// handler runs for it.
            /// </summary>
            None = 0,
            ChangeUI,
            ChangeUI2,
            ChangeUI3,
            ChangeUI4,
            ChangeUI5,
            ChangeUI6,
            ChangeUI7,
            ChangeUI8,
            RefreshUI,
            RefreshUI2,
            RefreshUI3,
            RefreshLabel,
            RefreshLabel2,
            Tips,
            Tips2,
            TipsOnly,
            NotifyTips,
            FeedSuccess,
            BuySuccess,
            SellSuccess,
            StoreSuccess,
            BroodSuccess,
            /// <summary>
            /// Count sizes the flag array at 23 slots, one per value from None to BroodSuccess;
            /// passing Count itself to StartMainThreadHandle indexes past the end and throws
            /// IndexOutOfRangeException.
            /// </summary>
            Count
        };
        /// <summary>
        /// Holds only the most recently requested type; several different requests in one frame
        /// still each run, because dispatch reads the flag array and not this field.
        /// </summary>
        protected MainThreadHandleType m_uCurMTHT;
        public const float TweenReadyTime = 0;

        /// <summary>
        /// 标记当前是否已经转到其它UI的正在切换。
        /// </summary>
        protected bool m_bChange = false;
        protected bool m_bChange2 = false;

        /// <summary>
        /// 切割渲染逻辑处理执行1次标记
        /// </summary>
        private bool[] m_bExecuteOnce = new bool[(int)MainThreadHandleType.Count];
        /// <summary>
        /// ERR错误提示信息
        /// </summary>
        protected string[] m_sTipsMsg = new string[3];

        /// <summary>
        /// Backing fields for CacheTransform and CacheGameObject; they stay null until the matching
        /// property is first read.
        /// </summary>
        private Transform m_CacheTransform = null;
        private GameObject m_CacheGameObject = null;

        /// <summary>
        /// 时间戳：前一帧的实时游戏时间（秒）
        /// </summary>
        private float m_fTimeAtLastFrame = 0.0f;
        /// <summary>
        /// 时间戳：当前帧的实时游戏时间（秒）
        /// </summary>
        private float m_fTimeAtCurrentFrame = 0.0f;
        /// <summary>
        /// 时间增量值
        /// </summary>
        private float m_fDeltaTime = 0.0f;

        /// <summary>
        /// The first read stores this component's transform, and later reads return that stored
        /// reference instead of looking it up again.
        /// </summary>
        public Transform CacheTransform
        {
            get
            {
                if (m_CacheTransform == null)
                {
                    m_CacheTransform = transform;
                }
                return m_CacheTransform;
            }
        }

        public GameObject CacheGameObject
        {
            get
            {
                if (m_CacheGameObject == null)
                {
                    m_CacheGameObject = gameObject;
                }
                return m_CacheGameObject;
            }
        }

        /// <summary>
        /// Reads the asset from the load request straight away; the as cast yields null when the
        /// loaded object is not a Texture.
        /// </summary>
        protected Texture GABTexture(string textureName)
        {
            return GDMgr.Instance.m_aAssetBundle.LoadAssetAsync<Texture>(textureName).asset as Texture;
        }

        /// <summary>
        /// 宠物类型
        /// </summary>
        protected enum PetType
        {
            Pig = 0,
            Sheep,
            Cow,
            Chicken,
            Dinosaur,
            Hamster,
            MachineS,
            MachineB,
            DinosaurS,
            WormK,
            DeerC,
            Count
        }

        /// <summary>
        /// 获得宠物的图标
        /// </summary>
        protected string GetPetIcon(int petType)
        {
            // Each of the 11 PetType values has its own head sprite; any other int, such as 11
            // (Count) or -1, gets the Pig head.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return "PetHead_Pig";
                case PetType.Sheep:
                    return "PetHead_Sheep";
                case PetType.Cow:
                    return "PetHead_Cow";
                case PetType.Chicken:
                    return "PetHead_Chicken";
                case PetType.Dinosaur:
                    return "PetHead_Dinosaur";
                case PetType.Hamster:
                    return "PetHead_Hamster";
                case PetType.MachineS:
                    return "PetHead_MachineS";
                case PetType.MachineB:
                    return "PetHead_MachineB";
                case PetType.DinosaurS:
                    return "PetHead_DinosaurS";
                case PetType.WormK:
                    return "PetHead_WormK";
                case PetType.DeerC:
                    return "PetHead_DeerC";
                default:
                    return "PetHead_Pig";
            }
        }

        /// <summary>
        /// 获得宠物蛋的精灵
        /// </summary>
        protected string GetPetEgg(int petType)
        {
            // Same mapping rule as GetPetIcon with the PetEgg_ prefix; out-of-range ints return
            // the Pig egg sprite.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return "PetEgg_Pig";
                case PetType.Sheep:
                    return "PetEgg_Sheep";
                case PetType.Cow:
                    return "PetEgg_Cow";
                case PetType.Chicken:
                    return "PetEgg_Chicken";
                case PetType.Dinosaur:
                    return "PetEgg_Dinosaur";
                case PetType.Hamster:
                    return "PetEgg_Hamster";
                case PetType.MachineS:
                    return "PetEgg_MachineS";
                case PetType.MachineB:
                    return "PetEgg_MachineB";
                case PetType.DinosaurS:
                    return "PetEgg_DinosaurS";
                case PetType.WormK:
                    return "PetEgg_WormK";
                case PetType.DeerC:
                    return "PetEgg_DeerC";
                default:
                    return "PetEgg_Pig";
            }
        }

        /// <summary>
        /// 获得宠物蛋的Texture
        /// </summary>
        protected string GetPetEggTex(int petType)
        {
            // Texture names put the pet name before Egg rather than using a prefix, e.g. 4 gives
            // DinosaurEgg; unmatched ints give PigEgg.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return "PigEgg";
                case PetType.Sheep:
                    return "SheepEgg";
                case PetType.Cow:
                    return "CowEgg";
                case PetType.Chicken:
                    return "ChickenEgg";
                case PetType.Dinosaur:
                    return "DinosaurEgg";
                case PetType.Hamster:
                    return "HamsterEgg";
                case PetType.MachineS:
                    return "MachineSEgg";
                case PetType.MachineB:
                    return "MachineBEgg";
                case PetType.DinosaurS:
                    return "DinosaurSEgg";
                case PetType.WormK:
                    return "WormKEgg";
                case PetType.DeerC:
                    return "DeerCEgg";
                default:
                    return "PigEgg";
            }
        }

        /// <summary>
        /// 是否需要对Texture进行修正Scale
        /// </summary>
        protected bool NeedCorrectScale(int petType)
        {
            // Only Sheep (1) returns true; every other int, including out-of-range ones, returns
            // false.
            switch ((PetType)petType)
            {
                case PetType.Sheep:
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// 是否不需要ShowNest
        /// </summary>
        protected bool NoNeedShowNest(int petType)
        {
            // Only DeerC (10) returns true; all other ints return false.
            switch ((PetType)petType)
            {
                case PetType.DeerC:
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// 获得宠物出售的图
        /// </summary>
        protected string GetPetSell(int petType)
        {
            // Several sell names differ from the enum names: MachineS gives PetSell_MachineA,
            // DinosaurS gives PetSell_DinosaurB and WormK gives PetSell_Overlord, so these names
            // cannot be built from the enum text.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return "PetSell_Pig";
                case PetType.Sheep:
                    return "PetSell_Sheep";
                case PetType.Cow:
                    return "PetSell_Cow";
                case PetType.Chicken:
                    return "PetSell_Chicken";
                case PetType.Dinosaur:
                    return "PetSell_Dinosaur";
                case PetType.Hamster:
                    return "PetSell_Hamster";
                case PetType.MachineS:
                    return "PetSell_MachineA";
                case PetType.MachineB:
                    return "PetSell_MachineB";
                case PetType.DinosaurS:
                    return "PetSell_DinosaurB";
                case PetType.WormK:
                    return "PetSell_Overlord";
                case PetType.DeerC:
                    return "PetSell_DeerC";
                default:
                    return "PetSell_Pig";
            }
        }

        /// <summary>
        /// 获得宠物小屋的背景图
        /// </summary>
        protected string GetPetHomeBg(int petType)
        {
            // DeerC has no case here, so 10 falls to the default and returns the Pig background,
            // as do out-of-range ints.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return "PetHome_Pig";
                case PetType.Sheep:
                    return "PetHome_Sheep";
                case PetType.Cow:
                    return "PetHome_Cow";
                case PetType.Chicken:
                    return "PetHome_Chick";
                case PetType.Dinosaur:
                    return "PetHome_Dinosaur";
                case PetType.Hamster:
                    return "PetHome_Hamster";
                case PetType.MachineS:
                    return "PetHome_MachineS";
                case PetType.MachineB:
                    return "PetHome_MachineB";
                case PetType.DinosaurS:
                    return "PetHome_DinosaurS";
                case PetType.WormK:
                    return "PetHome_WormK";
                default:
                    return "PetHome_Pig";
            }
        }

        /// <summary>
        /// 获得宠物小屋里的宠物位置
        /// </summary>
        protected Vector3 GetPetHomePos(int petType)
        {
            // DeerC (10) and out-of-range ints reach the default (17, 40, 0), which differs from
            // Pig's (0, 40, 0).
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return new Vector3(0, 40, 0);
                case PetType.Sheep:
                    return new Vector3(-30, -10, 0);
                case PetType.Cow:
                    return new Vector3(-20, 90, 0);
                case PetType.Chicken:
                    return new Vector3(-20, -150, 0);
                case PetType.Dinosaur:
                    return new Vector3(0, -80, 0);
                case PetType.Hamster:
                    return new Vector3(10, -120, 0);
                case PetType.MachineS:
                    return new Vector3(-30, -130, 0);
                case PetType.MachineB:
                    return new Vector3(0, -50, 0);
                case PetType.DinosaurS:
                    return new Vector3(-30, -50, 0);
                case PetType.WormK:
                    return new Vector3(10, -130, 0);
                default:
                    return new Vector3(17, 40, 0);
            }
        }

        /// <summary>
        /// Three album maps; the album helpers below fall back to MapA's entry for unknown ints,
        /// except GetAlbumDimensions, which falls back to MapC's size.
        /// </summary>
        protected enum AlbumBgType
        {
            MapA = 0,
            MapB,
            MapC,
            Count
        }

        /// <summary>
        /// 获得旅行快照的背景
        /// </summary>
        protected string GetAlbumBg(int albumBgType)
        {
            switch ((AlbumBgType)albumBgType)
            {
                case AlbumBgType.MapA:
                    return "TravelAlbumBg_Venice";
                case AlbumBgType.MapB:
                    return "TravelAlbumBg_Rome";
                case AlbumBgType.MapC:
                    return "TravelAlbumBg_London";
                default:
                    return "TravelAlbumBg_Venice";
            }
        }

        /// <summary>
        /// 获得旅行快照的标题
        /// </summary>
        protected string GetAlbumTitle(int albumBgType)
        {
            // Each case looks up its key in G_Localization at call time, so the returned text
            // follows whatever language is current when this is called.
            switch ((AlbumBgType)albumBgType)
            {
                case AlbumBgType.MapA:
                    return G_Localization.GetLocalization("Language_MapA_Title");
                case AlbumBgType.MapB:
                    return G_Localization.GetLocalization("Language_MapB_Title");
                case AlbumBgType.MapC:
                    return G_Localization.GetLocalization("Language_MapC_Title");
                default:
                    return G_Localization.GetLocalization("Language_MapA_Title");
            }
        }

        /// <summary>
        /// 获得旅行快照的诗词
        /// </summary>
        protected string GetAlbumVerse(int albumBgType)
        {
            switch ((AlbumBgType)albumBgType)
            {
                case AlbumBgType.MapA:
                    return G_Localization.GetLocalization("Language_MapA_Verse");
                case AlbumBgType.MapB:
                    return G_Localization.GetLocalization("Language_MapB_Verse");
                case AlbumBgType.MapC:
                    return G_Localization.GetLocalization("Language_MapC_Verse");
                default:
                    return G_Localization.GetLocalization("Language_MapA_Verse");
            }
        }

        /// <summary>
        /// 获得旅行快照的诗词2
        /// </summary>
        protected string GetAlbumVerse2(int albumBgType)
        {
            // Only MapB has a second verse; MapA, MapC and unknown ints return string.Empty, so an
            // empty result means there is no second verse.
            switch ((AlbumBgType)albumBgType)
            {
                case AlbumBgType.MapA:
                    return string.Empty;
                case AlbumBgType.MapB:
                    return G_Localization.GetLocalization("Language_MapB_Verse2");
                case AlbumBgType.MapC:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 获得旅行快照背景的长宽
        /// </summary>
        protected Vector2 GetAlbumDimensions(int albumBgType)
        {
            // All three maps share height 1038 and differ in width: 4022 for MapA, 2286 for MapB
            // and 2150 for MapC; unknown ints reuse MapC's size.
            switch ((AlbumBgType)albumBgType)
            {
                case AlbumBgType.MapA:
                    return new Vector2(4022, 1038);
                case AlbumBgType.MapB:
                    return new Vector2(2286, 1038);
                case AlbumBgType.MapC:
                    return new Vector2(2150, 1038);
                default:
                    return new Vector2(2150, 1038);
            }
        }

        /// <summary>
        /// 获得旅行快照里宠物的缩放比例
        /// </summary>
        protected float GetAlbumPetScale(int petType)
        {
            // Every branch, the default included, returns 0.5, so the result does not depend on
            // petType.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return 0.5f;
                case PetType.Sheep:
                    return 0.5f;
                case PetType.Cow:
                    return 0.5f;
                case PetType.Chicken:
                    return 0.5f;
                case PetType.Dinosaur:
                    return 0.5f;
                case PetType.Hamster:
                    return 0.5f;
                case PetType.MachineS:
                    return 0.5f;
                case PetType.MachineB:
                    return 0.5f;
                case PetType.DinosaurS:
                    return 0.5f;
                case PetType.WormK:
                    return 0.5f;
                default:
                    return 0.5f;
            }
        }

        /// <summary>
        /// 获得宠物蛋孵化时摇晃的幅度
        /// </summary>
        protected int GetPetEggRotationRange(int petType)
        {
            // Per-pet magnitudes ranging from 10 to 70, the largest for MachineB (7); unknown ints
            // and Count give 10.
            switch ((PetType)petType)
            {
                case PetType.Pig:
                    return 20;
                case PetType.Sheep:
                    return 10;
                case PetType.Cow:
                    return 30;
                case PetType.Chicken:
                    return 10;
                case PetType.Dinosaur:
                    return 50;
                case PetType.Hamster:
                    return 10;
                case PetType.MachineS:
                    return 60;
                case PetType.MachineB:
                    return 70;
                case PetType.DinosaurS:
                    return 40;
                case PetType.WormK:
                    return 10;
                case PetType.DeerC:
                    return 50;
                default:
                    return 10;
            }
        }

        /// <summary>
        /// 获得宠物礼物类型
        /// </summary>
        public enum PetGiftType
        {
            Lollipop = 0,       // 棒棒糖
            Popcorn,            // 爆米花
            StrawberryCake,     // 草莓蛋糕
            CoffeeCup,          // 咖啡杯
            TeaCake,            // 茶点
            PotatoChips,        // 薯片
            Toothpaste,         // 牙膏
            CheeseCake,         // 起司蛋糕
            Clock,              // 闹钟
            Count
        }

        /// <summary>
        /// Unlike the pet helpers, an unmatched value such as 9 (Count) returns string.Empty rather
        /// than a fallback sprite name.
        /// </summary>
        protected string GetPetGift(int petGiftType)
        {
            switch ((PetGiftType)petGiftType)
            {
                case PetGiftType.Lollipop:
                    return "Gift_Lollipop";
                case PetGiftType.Popcorn:
                    return "Gift_Popcorn";
                case PetGiftType.StrawberryCake:
                    return "Gift_StrawberryCake";
                case PetGiftType.CoffeeCup:
                    return "Gift_CoffeeCup";
                case PetGiftType.TeaCake:
                    return "Gift_TeaCake";
                case PetGiftType.PotatoChips:
                    return "Gift_PotatoChips";
                case PetGiftType.Toothpaste:
                    return "Gift_Toothpaste";
                case PetGiftType.CheeseCake:
                    return "Gift_CheeseCake";
                case PetGiftType.Clock:
                    return "Gift_Clock";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 开始主线程逻辑处理       
        /// </summary>
        /// <param name="mtht">主线程逻辑处理类型.</param>
        /// <param name="errMsg">ERR错误提示信息.</param>
        protected void StartMainThreadHandle(MainThreadHandleType mtht, string errMsg = "")
        {
            // Raising a flag rather than queuing means repeated requests for one type before the
            // next Update collapse into a single handler call.
            m_bExecuteOnce[(int)mtht] = true;
            m_uCurMTHT = mtht;
            // Tips maps to slot 0, Tips2 to 1 and TipsOnly to 2. Any other type leaves the slots
            // alone, so a pending tip keeps its text.
            int tmpIndex = mtht == MainThreadHandleType.Tips ? 0 : mtht == MainThreadHandleType.Tips2 ? 1 : mtht == MainThreadHandleType.TipsOnly ? 2 : -1;
            // If two Tips requests arrive before the next Update, the second errMsg overwrites the
            // first, and only that text is shown.
            if (tmpIndex >= 0)
                m_sTipsMsg[tmpIndex] = errMsg;
        }

        /// <summary>
        /// Called from OnUpdate, on the main thread, so handlers may touch Unity
        /// objects. Handlers run in enum order. Each flag is cleared after its handler returns, so
        /// a handler that requests its own type again has that request cleared.
        /// </summary>
        protected virtual void UpdateMainThreadHandle()
        {
            // Because checks run top to bottom, a handler that raises a later type, e.g.
            // HandleChangeUI requesting RefreshUI, has that handler run later in this same pass;
            // raising an earlier type waits for the next frame.
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI])
            {
                HandleChangeUI();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI2])
            {
                HandleChangeUI2();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI2] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI3])
            {
                HandleChangeUI3();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI3] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI4])
            {
                HandleChangeUI4();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI4] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI5])
            {
                HandleChangeUI5();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI5] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI6])
            {
                HandleChangeUI6();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI6] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI7])
            {
                HandleChangeUI7();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI7] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI8])
            {
                HandleChangeUI8();
                m_bExecuteOnce[(int)MainThreadHandleType.ChangeUI8] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.RefreshUI])
            {
                HandleRefreshUI();
                m_bExecuteOnce[(int)MainThreadHandleType.RefreshUI] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.RefreshUI2])
            {
                HandleRefreshUI2();
                m_bExecuteOnce[(int)MainThreadHandleType.RefreshUI2] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.RefreshUI3])
            {
                HandleRefreshUI3();
                m_bExecuteOnce[(int)MainThreadHandleType.RefreshUI3] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.RefreshLabel])
            {
                HandleRefreshLabel();
                m_bExecuteOnce[(int)MainThreadHandleType.RefreshLabel] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.RefreshLabel2])
            {
                HandleRefreshLabel2();
                m_bExecuteOnce[(int)MainThreadHandleType.RefreshLabel2] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.Tips])
            {
                HandleTips();
                m_bExecuteOnce[(int)MainThreadHandleType.Tips] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.Tips2])
            {
                HandleTips2();
                m_bExecuteOnce[(int)MainThreadHandleType.Tips2] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.TipsOnly])
            {
                HandleTipsOnly();
                m_bExecuteOnce[(int)MainThreadHandleType.TipsOnly] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.NotifyTips])
            {
                HandleNotifyTips();
                m_bExecuteOnce[(int)MainThreadHandleType.NotifyTips] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.FeedSuccess])
            {
                HandleFeedSuccess();
                m_bExecuteOnce[(int)MainThreadHandleType.FeedSuccess] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.BuySuccess])
            {
                HandleBuySuccess();
                m_bExecuteOnce[(int)MainThreadHandleType.BuySuccess] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.SellSuccess])
            {
                HandleSellSuccess();
                m_bExecuteOnce[(int)MainThreadHandleType.SellSuccess] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.StoreSuccess])
            {
                HandleStoreSuccess();
                m_bExecuteOnce[(int)MainThreadHandleType.StoreSuccess] = false;
            }
            if (m_bExecuteOnce[(int)MainThreadHandleType.BroodSuccess])
            {
                HandleBroodSuccess();
                m_bExecuteOnce[(int)MainThreadHandleType.BroodSuccess] = false;
            }
        }

        /// <summary>
        /// Empty by default; subclasses override the handlers they request. Requesting a type whose
        /// handler is not overridden just clears its flag with no effect.
        /// </summary>
        protected virtual void HandleChangeUI()
        {

        }

        protected virtual void HandleChangeUI2()
        {

        }

        protected virtual void HandleChangeUI3()
        {

        }

        protected virtual void HandleChangeUI4()
        {

        }

        protected virtual void HandleChangeUI5()
        {

        }

        protected virtual void HandleChangeUI6()
        {

        }

        protected virtual void HandleChangeUI7()
        {

        }

        protected virtual void HandleChangeUI8()
        {

        }

        protected virtual void HandleRefreshUI()
        {

        }

        protected virtual void HandleRefreshUI2()
        {

        }

        protected virtual void HandleRefreshUI3()
        {

        }

        protected virtual void HandleRefreshLabel()
        {

        }

        protected virtual void HandleRefreshLabel2()
        {

        }

        /// <summary>
        /// Shows the text in slot 0, filled by a Tips request; the slot keeps that text after it is
        /// displayed.
        /// </summary>
        protected virtual void HandleTips()
        {
            F_Tips.CreateTextTips(m_sTipsMsg[0]);
        }

        /// <summary>
        /// Shows slot 1, filled by a Tips2 request.
        /// </summary>
        protected virtual void HandleTips2()
        {
            F_Tips.CreateTextTips(m_sTipsMsg[1]);
        }

        /// <summary>
        /// Shows slot 2, filled by a TipsOnly request.
        /// </summary>
        protected virtual void HandleTipsOnly()
        {
            F_Tips.CreateTextTips(m_sTipsMsg[2]);
        }

        /// <summary>
        /// NotifyTips and the success handlers default to empty bodies; unlike the three Tips
        /// handlers, they show nothing unless overridden.
        /// </summary>
        protected virtual void HandleNotifyTips()
        {

        }

        protected virtual void HandleFeedSuccess()
        {

        }

        protected virtual void HandleBuySuccess()
        {

        }

        protected virtual void HandleSellSuccess()
        {

        }

        protected virtual void HandleStoreSuccess()
        {

        }

        protected virtual void HandleBroodSuccess()
        {

        }

        /// <summary>
        /// Unity calls these message methods by name; they only forward to the virtual hooks, so
        /// subclasses override OnAwake, OnStart and OnUpdate instead of redeclaring these.
        /// </summary>
        private void Awake()
        {
            OnAwake();
        }

        void Start()
        {
            OnStart();
        }


        void Update()
        {
            // OnUpdate receives the scaled Time.deltaTime and runs the queued handlers before the
            // realtime delta below is computed.
            OnUpdate(Time.deltaTime);

            // Zero marks the first frame: seeding the last time with the current time makes the
            // first realtime delta 0 instead of the whole time since startup.
            if (m_fTimeAtLastFrame == 0.0f)
            {
                // 在游戏开始时初始化
                m_fTimeAtLastFrame = Time.realtimeSinceStartup;
            }
            // 计算时间增量值
            m_fTimeAtCurrentFrame = Time.realtimeSinceStartup;
            // Example: last 10.000 s and now 10.016 s give 0.016; realtimeSinceStartup ignores
            // Time.timeScale, so this delta keeps growing while timeScale is 0.
            m_fDeltaTime = m_fTimeAtCurrentFrame - m_fTimeAtLastFrame;
            m_fTimeAtLastFrame = m_fTimeAtCurrentFrame;

            // Subclasses that need time which keeps running while timeScale is 0 override
            // OnRealtimeUpdate.
            OnRealtimeUpdate(m_fDeltaTime);
        }

        /// <summary>
        /// 打开 UI
        /// </summary>
        /// <param name="uiObjParams">允许传入的参数</param>
        public void OpenUI(params object[] uiObjParams)
        {
            // A root-level UI is moved under the G_UIMgr singleton's transform; an existing parent
            // is kept.
            if (CacheTransform.parent == null)
            {
                CacheTransform.SetParent(G_MonoSingleton<G_UIMgr>.Instance().transform);
            }

            // Order is open audio, then OnOpenUI with the caller's params, then OnLocalization, so
            // labels set up in OnOpenUI still receive localized text afterwards.
            OnPlayOpenUIAudio();

            OnOpenUI(uiObjParams);

            OnLocalization();
        }

        /// <summary>
        /// 关闭 UI
        /// </summary>
        public void CloseUI()
        {
            // Close audio plays first, then OnCloseUI runs, and only after both is the object
            // passed to G_UIMgr.CloseUI.
            OnPlayCloseUIAudio();

            OnCloseUI();

            G_MonoSingleton<G_UIMgr>.Instance().CloseUI(CacheGameObject);
        }

        public virtual void ShowUI()
        {
            // Activation comes before OnShow, so the hook runs with the object active; HideUI only
            // deactivates and calls no hook.
            CacheGameObject.SetActive(true);

            OnShow();
        }

        public void HideUI()
        {
            CacheGameObject.SetActive(false);
        }

        public void Rrefresh()
        {
            // 这里确保UI被放置在G_UIMgr统一管理下.
            if (CacheTransform.parent == null)
            {
                CacheTransform.SetParent(G_MonoSingleton<G_UIMgr>.Instance().transform);
            }

            // Unlike OpenUI, this plays no audio and calls no open or localization hook; it only
            // ensures the parenting and adds the object to G_UIMgr's opened list.
            G_MonoSingleton<G_UIMgr>.Instance().AddOpenedUIsList(CacheGameObject);
        }

        protected virtual void OnAwake()
        {
            
        }

        protected virtual void OnStart()
        {
            // Network callbacks are registered before the first localization and the
            // language-change subscription; an override that skips base.OnStart loses all three.
            RegistorNetWorkCallBack();

            OnLocalization();

            //注册切换多语言事件
            EventManager.m_GlobalEvent_ChangeLanguage.OnCallBackEventVoid += OnLocalization;
        }

        /// <summary>
        /// 每帧对UI的操作
        /// </summary>
        protected virtual void OnUpdate(float deltaTime)
        {
            // Overrides must call base.OnUpdate, or requests queued through StartMainThreadHandle
            // never run.
            UpdateMainThreadHandle();
        }

        protected virtual void OnRealtimeUpdate(float deltaTime)
        {

        }

        /// <summary>
        /// 打开UI，在这里加载资源、初始化必要设置
        /// </summary>
        protected virtual void OnOpenUI(params object[] uiObjParams)
        {

        }

        /// <summary>
        /// 关闭UI，在这里清理资源
        /// </summary>
        protected virtual void OnCloseUI()
        {

        }

        /// <summary>
        /// 播放打开UI时的音效
        /// </summary>
        protected virtual void OnPlayOpenUIAudio()
        {

        }

        /// <summary>
        /// 播放关闭UI时的音效
        /// </summary>
        protected virtual void OnPlayCloseUIAudio()
        {

        }

        /// <summary>
        /// UI显示
        /// </summary>
        protected virtual void OnShow()
        {

        }

        /// <summary>
        /// Tween UI 类型
        /// </summary>
        protected enum TweenType
        {
            None = 0,
            ScaleAndAlpha3,
            ScaleAndAlpha,
            ScaleAndAlpha2,
            ScaleAndAlpha4,
            ScaleAndAlphaMove,
            ScaleAndAlphaMove2
        }

        /// <summary>
        /// 聚焦效果delete
        /// </summary>
        protected virtual void OnTweenForDestroy(GameObject tweenObject, TweenType tweenType, EventDelegate.Callback oCallback)
        {
            // Each call adds new TweenScale and TweenAlpha components, so repeated calls on one
            // object stack extra tweens; ScaleAndAlphaMove, ScaleAndAlphaMove2 and None reach the
            // default branch, leaving both at their default settings with no callback attached.
            TweenScale oScale = tweenObject.AddComponent<TweenScale>();
            TweenAlpha oAlpha = tweenObject.AddComponent<TweenAlpha>();

            switch (tweenType)
            {
                // Only the scale tween is configured in this case; the alpha tween is added but
                // keeps its default settings.
                case TweenType.ScaleAndAlpha3:
                    oScale.from = new Vector3(0.9f, 0.9f, 0.9f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 1.0f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响

                    // Keys rise to 1.5 at 0.1 of the run, dip to 0.7 at 0.2 and hold 1.0 from 0.3
                    // on; NGUI blends from*(1-v)+to*v, so 1.5 gives 0.9*(-0.5)+1.5 = 1.05 and 0.7
                    // gives 0.97, a bounce that settles within the first 0.3 s of the 1 s run.
                    oScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.1f, 1.5f, 0f, 1f),
                        new Keyframe(0.2f, 0.7f, 0f, 1f), new Keyframe(0.3f, 1.0f, 0f, 1f), new Keyframe(0.4f, 1.0f, 0f, 1f),
                        new Keyframe(0.5f, 1.0f, 0f, 1f));                      // 动画曲线

                    // The callback sits on the scale tween here, so it fires when the 1 s bounce
                    // ends.
                    oScale.AddOnFinished(oCallback);

                    break;
                // Both tweens last 0.5 s, so the callback on the alpha tween fires when the scale
                // tween ends as well.
                case TweenType.ScaleAndAlpha:
                    oScale.from = new Vector3(0.98f, 0.98f, 0.98f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 0.5f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响

                    oAlpha.from = 0f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 0.5f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    oAlpha.AddOnFinished(oCallback);

                    break;
                // Same as ScaleAndAlpha except that the scale starts at 0.9 rather than 0.98.
                case TweenType.ScaleAndAlpha2:
                    oScale.from = new Vector3(0.9f, 0.9f, 0.9f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 0.5f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响

                    oAlpha.from = 0f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 0.5f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    oAlpha.AddOnFinished(oCallback);
                    break;
                // The only case that fades out: alpha goes from 1 to 0 over 1 s and carries the
                // callback, while the added scale tween stays unset.
                case TweenType.ScaleAndAlpha4:
                    // 无需放大动画
                    oAlpha.from = 1f;
                    oAlpha.to = 0f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 1.0f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    oAlpha.AddOnFinished(oCallback);

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 聚焦效果create
        /// </summary>
        protected virtual void OnTween(GameObject tweenObject, TweenType tweenType)
        {
            // Requires a UIPanel on this UI's own object even when tweenObject is another object,
            // otherwise this line throws; its alpha is zeroed so the panel starts hidden.
            CacheGameObject.GetComponent<UIPanel>().alpha = 0;

            // All three tween components are added for every type, including types that configure
            // only some of them; the reversing overload below relies on finding all three.
            TweenScale oScale = tweenObject.AddComponent<TweenScale>();
            TweenAlpha oAlpha = tweenObject.AddComponent<TweenAlpha>();
            TweenPosition oPos = tweenObject.AddComponent<TweenPosition>();

            switch (tweenType)
            {
                // Alpha starts at 0.5 instead of 0, and both tweens run for 1 s.
                case TweenType.ScaleAndAlpha3:
                    oScale.from = new Vector3(0.9f, 0.9f, 0.9f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 1.0f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响

                    // Keys peak at 1.6 at 0.1 and dip to 0.6 at 0.2, a stronger bounce than the
                    // 1.5 and 0.7 curve in OnTweenForDestroy; with the 0.9 start this gives about
                    // 1.06 and 0.96.
                    oScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.1f, 1.6f, 0f, 1f), new Keyframe(0.2f, 0.6f, 0f, 1f), new Keyframe(0.3f, 1.0f, 0f, 1f),
                        new Keyframe(0.4f, 1.0f, 0f, 1f), new Keyframe(0.5f, 1.0f, 0f, 1f));       // 动画曲线

                    oAlpha.from = 0.5f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 1.0f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    break;
                case TweenType.ScaleAndAlpha:
                    oScale.from = new Vector3(0.98f, 0.98f, 0.98f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 0.5f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响


                    oAlpha.from = 0f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 0.5f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    break;
                case TweenType.ScaleAndAlphaMove:
                    oScale.from = new Vector3(0.98f, 0.98f, 0.98f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 0.5f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响


                    oAlpha.from = 0f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 0.5f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    // The slide lasts 0.25 s, half the 0.5 s of the scale and alpha tweens, so the
                    // move in from x 1089 finishes while the fade is still running.
                    oPos.from = new Vector3(1089f, 0f, 0f);
                    oPos.to = new Vector3(0f, 0f, 0f);
                    oPos.style = UITweener.Style.Once;                        // 一次性             
                    oPos.duration = 0.25f;                                     // 动画周期
                    oPos.ignoreTimeScale = true;                              // 不受时间影响

                    break;
                case TweenType.ScaleAndAlphaMove2:
                    oScale.from = new Vector3(0.98f, 0.98f, 0.98f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 0.5f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响


                    oAlpha.from = 0f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 0.5f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    // Mirror of ScaleAndAlphaMove: the slide starts from x -1089, so the panel
                    // enters from the other side.
                    oPos.from = new Vector3(-1089f, 0f, 0f);
                    oPos.to = new Vector3(0f, 0f, 0f);
                    oPos.style = UITweener.Style.Once;                        // 一次性             
                    oPos.duration = 0.25f;                                     // 动画周期
                    oPos.ignoreTimeScale = true;                              // 不受时间影响
                    break;
                case TweenType.ScaleAndAlpha2:
                    oScale.from = new Vector3(0.9f, 0.9f, 0.9f);
                    oScale.to = new Vector3(1.0f, 1.0f, 1.0f);
                    oScale.style = UITweener.Style.Once;                        // 一次性             
                    oScale.duration = 0.5f;                                     // 动画周期
                    oScale.ignoreTimeScale = true;                              // 不受时间影响

                    oAlpha.from = 0f;
                    oAlpha.to = 1f;
                    oAlpha.style = UITweener.Style.Once;                        // 一次性             
                    oAlpha.duration = 0.5f;                                     // 动画周期
                    oAlpha.ignoreTimeScale = true;                              // 不受时间影响

                    break;
                // ScaleAndAlpha4 and None have no case here, so the three added tweens keep their
                // default settings.
                default:
                    break;
            }
        }

        /// <summary>
        /// 聚焦效果create
        /// </summary>
        protected virtual void OnTween(TweenType tweenType)
        {
            // Targets this UI's own object, the same one whose UIPanel alpha is zeroed.
            OnTween(CacheGameObject, tweenType);
        }

        /// <summary>
        /// 聚焦效果destroy
        /// </summary>
        protected virtual void OnTween(GameObject tweenObject, TweenType tweenType, EventDelegate.Callback oCallback)
        {
            // Call only after the create overload has run on the same object; each of the three
            // tweens then plays backwards toward its from value, so a UI opened with
            // ScaleAndAlphaMove slides back out to x 1089, and a missing component makes its
            // PlayReverse call throw.
            TweenScale oScale = tweenObject.GetComponent<TweenScale>();
            TweenAlpha oAlpha = tweenObject.GetComponent<TweenAlpha>();
            TweenPosition oPos = tweenObject.GetComponent<TweenPosition>();
            oScale.PlayReverse();
            oAlpha.PlayReverse();
            oPos.PlayReverse();

            // The callback is attached to the alpha tween for the five opening types, so it fires
            // after 1 s for ScaleAndAlpha3 and after 0.5 s for the others; ScaleAndAlpha4 and None
            // attach nothing, so oCallback never runs for them.
            switch (tweenType)
            {
                case TweenType.ScaleAndAlpha3:
                    oAlpha.AddOnFinished(oCallback);
                    break;
                case TweenType.ScaleAndAlpha:
                    oAlpha.AddOnFinished(oCallback);
                    break;
                case TweenType.ScaleAndAlpha2:
                    oAlpha.AddOnFinished(oCallback);
                    break;
                case TweenType.ScaleAndAlphaMove:
                    oAlpha.AddOnFinished(oCallback);
                    break;
                case TweenType.ScaleAndAlphaMove2:
                    oAlpha.AddOnFinished(oCallback);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 聚焦效果destroy
        /// </summary>
        protected virtual void OnTween(TweenType tweenType, EventDelegate.Callback oCallback)
        {
            OnTween(CacheGameObject, tweenType, oCallback);
        }

        /// <summary>
        /// 删除动画组件
        /// </summary>
        public virtual void DestroyTween(GameObject tweenObject)
        {
            // A null object is logged as an error and otherwise ignored.
            if (tweenObject == null)
            {
                Debug.LogError(" tweenObject is null");
                return;
            }

            TweenScale oScale = tweenObject.GetComponent<TweenScale>();
            TweenAlpha oAlpha = tweenObject.GetComponent<TweenAlpha>();
            TweenPosition oPos = tweenObject.GetComponent<TweenPosition>();

            // Destroy removes the components at the end of the frame, so a GetComponent later in
            // the same frame still finds them.
            Destroy(oScale);
            Destroy(oAlpha);
            Destroy(oPos);
        }

        /// <summary>
        /// 删除动画组件
        /// </summary>
        public virtual void DestroyTween()
        {
            DestroyTween(CacheGameObject);
        }

        /// <summary>
        /// 获取动画组件活跃性
        /// </summary>
        public virtual bool GetTweenObjectIsActiveAndEnabled(GameObject tweenObject)
        {
            // Returns false when neither tween exists; when both exist, returns true only if both
            // are active and enabled.
            if (tweenObject.GetComponent<TweenScale>() == null &&
                tweenObject.GetComponent<TweenAlpha>() == null)
            {
                return false;
            }

            bool oScaleIsActiveAndEnabled = tweenObject.GetComponent<TweenScale>().isActiveAndEnabled;
            bool oAlphaIsActiveAndEnabled = tweenObject.GetComponent<TweenAlpha>().isActiveAndEnabled;

            return (oScaleIsActiveAndEnabled && oAlphaIsActiveAndEnabled);
        }

        /// <summary>
        /// 获取动画组件活跃性
        /// </summary>
        public virtual bool GetTweenObjectIsActiveAndEnabled()
        {
            return GetTweenObjectIsActiveAndEnabled(CacheGameObject);
        }

        /// <summary>
        /// 秒后执行
        /// </summary>
        protected virtual void ExecuteAfterSecondsOnTween()
        {
            // Uses the 0.5 s ScaleAndAlpha open tween; the Tips variant below uses the 1 s
            // ScaleAndAlpha3 bounce.
            ExecuteAfterSecondsOnTween(CacheGameObject, TweenType.ScaleAndAlpha);
        }

        protected virtual void ExecuteAfterSecondsOnTweenForTips()
        {
            ExecuteAfterSecondsOnTween(CacheGameObject, TweenType.ScaleAndAlpha3);
        }

        /// <summary>
        /// 秒后执行
        /// </summary>
        protected virtual void ExecuteAfterSecondsOnTween(GameObject tweenObject, TweenType tweenType)
        {
            // The tween starts at once, with no delay in this method, and then this UI's own
            // object is activated, even when tweenObject is a different object.
            OnTween(tweenObject, tweenType);

            CacheGameObject.SetActive(true);
        }

        protected virtual void RegistorNetWorkCallBack()
        {

        }

        protected void ShopSendBrood(string eggId)
        {
            // The shop, found by the name UI_Shop, is closed through its ClickClose before the
            // brood request goes out.
            G_MonoSingleton<G_UIMgr>.Instance().GetUI<UI_Shop>("UI_Shop").ClickClose();

            SendBrood(eggId);
        }

        /// <summary>
        /// The senders share one shape: a new C2S message object builds the payload from the id,
        /// and MSMgr's WebSocket sends it.
        /// </summary>
        protected void SendBrood(string eggId)
        {
            C2S_Brood tmpMsgBrood = new C2S_Brood();
            G_MonoSingleton<MSMgr>.Instance().SendWebSocket(tmpMsgBrood.CreateBroodMsg(eggId));
        }

        protected void SendSellPet(string petId)
        {
            // Sell and store take a pet id rather than an egg id, and neither closes any UI first.
            C2S_Sell tmpSellPet = new C2S_Sell();
            G_MonoSingleton<MSMgr>.Instance().SendWebSocket(tmpSellPet.CreateSellMsg(petId));
        }

        protected void SendStorePet(string petId)
        {
            C2S_Store tmpStorePet = new C2S_Store();
            G_MonoSingleton<MSMgr>.Instance().SendWebSocket(tmpStorePet.CreateStoreMsg(petId));
        }

        protected virtual void OnLocalization()
        {
            // Each label's text is replaced with the localization of its mStringId, so running
            // this again after a language change overwrites the old text; null entries are
            // skipped.
            foreach (var item in LabelLocalGroup)
            {
                if (item != null)
                {
                    item.text = G_Localization.GetLocalization(item.mStringId);
                }
            }

            foreach (var item in FontSpriteGroup)
            {
                // Each non-null sprite receives the shared G_Localization.Language_Atlas.
                if (item != null)
                {
                    // 我们默认图集都会在:Language文件夹下
                    item.atlas = G_Localization.Language_Atlas;

                    // MakePixelPerfect resizes the sprite to its native size in the newly assigned
                    // atlas.
                    item.MakePixelPerfect();
                }
            }
        }
    }
}
