using System.Collections.Generic;
using LitJson;

public class Pet
{
    public string id;               // 宠物标识符
    public string name;             // 宠物名称
    public int    petType;          // 宠物类型标识符
    public int    feedTimes;        // 已喂养次数
    public int    maxFeedTimes;     // 最大喂养次数
    public int    sameDayFeedTimes; // 当天喂养次数
    public float  reward;           // 养成奖励
    public float  feedOnceCost;     // 单次喂养价格

    public Pet()
    {

    }

    /// <summary>
    /// Reads each element's Id, Name, PetType, FeedTimes, MaxFeedTimes, SameDayFeedTimes, Reward
    /// and FeedOnceCost. Numbers go through ToString then Parse, so one non-numeric value throws
    /// and no list is returned. An empty array gives an empty list.
    /// </summary>
    public static List<Pet> ParsePets(JsonData jd)
    {
        List<Pet> petDateList = new List<Pet>();

        foreach (JsonData pet in jd)
        {
            Pet petData = new Pet()
            {
                id               = pet["Id"].ToString(),
                name             = pet["Name"].ToString(),
                petType          = int.Parse(pet["PetType"].ToString()),
                feedTimes        = int.Parse(pet["FeedTimes"].ToString()),
                maxFeedTimes     = int.Parse(pet["MaxFeedTimes"].ToString()),
                sameDayFeedTimes = int.Parse(pet["SameDayFeedTimes"].ToString()),
                reward           = float.Parse(pet["Reward"].ToString()),
                feedOnceCost     = float.Parse(pet["FeedOnceCost"].ToString()),
            };
            petDateList.Add(petData);
        }
        return petDateList;
    }
}
