using System.Collections.Generic;
using LitJson;

public class Goods
{
    public int    petType;       // 宠物类型标识符
    public string name;          // 商品名称
    public bool   hot;           // 热卖
    public int    price;         // 购买价格
    public int    amount;        // 剩余数量
    public int    maxFeedTimes;  // 最大喂养次数
    public float  reward;        // 养成奖励
    public float  feedOnceCost;  // 单次喂养价格

    public Goods()
    {

    }

    /// <summary>
    /// Reads each element's PetType, Name, Hot, Price, Amount, MaxFeedTimes, Reward and
    /// FeedOnceCost. Values go through ToString then Parse, so one malformed value throws and no
    /// list is returned. An empty array gives an empty list.
    /// </summary>
    public static List<Goods> ParseGoods(JsonData jd)
    {
        List<Goods> goodsDateList = new List<Goods>();

        foreach (JsonData goods in jd)
        {
            Goods goodsData = new Goods()
            {
                petType      = int.Parse(goods["PetType"].ToString()),
                name         = goods["Name"].ToString(),
                hot          = bool.Parse(goods["Hot"].ToString()),
                price        = int.Parse(goods["Price"].ToString()),
                amount       = int.Parse(goods["Amount"].ToString()),
                maxFeedTimes = int.Parse(goods["MaxFeedTimes"].ToString()),
                reward       = float.Parse(goods["Reward"].ToString()),
                feedOnceCost = float.Parse(goods["FeedOnceCost"].ToString()),
            };
            goodsDateList.Add(goodsData);
        }
        return goodsDateList;
    }
}
