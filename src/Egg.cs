using System.Collections.Generic;
using LitJson;

public class Egg
{
    public string id;       // 宠物蛋标识符
    public string name;     // 宠物蛋名称
    public int    petType;  // 宠物类型标识符
    public float  reward;   // 养成奖励

    public Egg()
    {

    }

    /// <summary>
    /// Reads each element's Id, Name, PetType and Reward. Numbers go through ToString then Parse,
    /// so one non-numeric value throws and no list is returned. An empty array gives an empty list.
    /// </summary>
    public static List<Egg> ParseEggs(JsonData jd)
    {
        List<Egg> eggDateList = new List<Egg>();

        foreach (JsonData egg in jd)
        {
            Egg eggData = new Egg()
            {
                id      = egg["Id"].ToString(),
                name    = egg["Name"].ToString(),
                petType = int.Parse(egg["PetType"].ToString()),
                reward  = float.Parse(egg["Reward"].ToString()),
            };
            eggDateList.Add(eggData);
        }
        return eggDateList;
    }
}
