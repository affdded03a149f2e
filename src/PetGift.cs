/*
 * Holds one pet snack entry and turns a LitJson array into a list of these entries. ParsePetGifts
 * reads four named keys from each element in order and builds a PetGift from them.
 */
using System.Collections.Generic;
using LitJson;

public class PetGift
{
    public string id;           // 宠物零食标识符
    public int    petGiftType;  // 宠物零食类型标识符
    public string petGiftName;  // 宠物零食名称
    public int    petGiftNums;  // 宠物零食数量

    public PetGift()
    {

    }

    public static List<PetGift> ParsePetGifts(JsonData jd)
    {
        List<PetGift> petGiftDateList = new List<PetGift>();

        // An element whose PetGiftType or PetGiftNums text is not a whole number makes int.Parse
        // throw, so the whole call fails and no partial list is returned.
        foreach (JsonData petGift in jd)
        {
            PetGift petGiftData = new PetGift()
            {
                id       = petGift["Id"].ToString(),
                petGiftType   = int.Parse(petGift["PetGiftType"].ToString()),
                petGiftName   = petGift["PetGiftName"].ToString(),
                petGiftNums   = int.Parse(petGift["PetGiftNums"].ToString()),
            };
            petGiftDateList.Add(petGiftData);
        }
        return petGiftDateList;
    }

    public override string ToString()
    {
        return "Id: " + id + ", PetGiftType: " + petGiftType + ", PetGiftName: " + petGiftName + ", PetGiftNums: " + petGiftNums;
    }
}
