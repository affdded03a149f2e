/*
 * Lazily created singleton holding configuration lists and per-session state, which other code
 * fills and reads directly through public fields. Clear empties the lists between sessions. GetCCN
 * turns the stored coin type string into a currency label.
 */
using System.Collections.Generic;
using UnityEngine;


public class GDMgr
{
    private static GDMgr m_gInstance = null;
    public static GDMgr Instance
    {
        get
        {
            if (m_gInstance == null)
            {
                m_gInstance = new GDMgr();
            }
            return m_gInstance;
        }
    }

    /// <summary>
    /// With the constructor private, Instance is the only way to obtain a GDMgr.
    /// </summary>
    private GDMgr() { }

    // 出行相关配置
    public List<int> m_TravelAlbums = new List<int>();
    public List<int> m_TravelGifts = new List<int>();

    // 邀请码
    public string m_sInvitationCode = string.Empty;
    public int m_iInvitationReward;

    // 礼物配置表
    public List<PetGift> m_lPetGifts = new List<PetGift>();

    // 小屋配置表
    public List<PetHome> m_lPetHomes = new List<PetHome>();

    // 服务器
    public List<Server> m_lServers = new List<Server>();

    // 类型定义
    public enum CoinType
    {
        CT_SWC = 0,
        CT_ABA,

        Count
    }

    // 类型定义
    public enum ServerType
    {
        ST_SWC = 0,
        ST_ABA,

        Count
    }

    public List<Egg> m_lEggs = new List<Egg>();
    public List<Goods> m_lGoods = new List<Goods>();

    // 当前喂食宠物信息
    public List<Pet> m_iCurFeedPets = new List<Pet>();
    public List<Pet> m_iCurSellPets = new List<Pet>();

    public string GetCCN() {
        // int.Parse throws on a non-numeric string. A number outside the enum falls to default, so
        // "0" gives SWC, "1" gives ABA and "5" gives SWC.
        switch ((CoinType)int.Parse(MSMgr.m_PlayerData.CurCoinType)) {
            case CoinType.CT_SWC:
                return "SWC";
            case CoinType.CT_ABA:
                return "ABA";
            default:
                return "SWC";
        }
    }

    public AssetBundle m_aAssetBundle;
    public AssetBundleCreateRequest m_aABRequest;

    public string m_sActivityUrl;            // 活动地址
    public string m_sPlatformUrl;            // 平台地址
    public string m_sFeedPetUrl;             // 喂食宠物

    // 喂食通知Tips
    public List<string> m_iNotifyTips = new List<string>();

    void Start()
    {

    }

    void Update()
    {
 
    }

    /// <summary>
    /// Empties only the lists. The invitation code and reward, the URLs and the asset bundle fields
    /// keep their values.
    /// </summary>
    public void Clear() {
        m_TravelAlbums.Clear();
        m_TravelGifts.Clear();
        m_lPetGifts.Clear();
        m_lPetHomes.Clear();
        m_lEggs.Clear();
        m_lGoods.Clear();
        m_iCurFeedPets.Clear();
        m_lServers.Clear();
        m_iCurSellPets.Clear();
        m_iNotifyTips.Clear();
    }
}
