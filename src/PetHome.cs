/*
 * Holds one pet room record and turns a LitJson array into a list of them. ParsePetHomes reads Id,
 * PetType, PetHomeType and PetTravelTime from each element into a new PetHome.
 */
using System.Collections.Generic;
using LitJson;

public class PetHome
{
    public string id;       // 宠物房间标识符
    public int petType;     // 宠物类型标识符
    public int petHomeType; // 宠物房间类型标识符
    public long petTravelTime;

    public PetHome()
    {

    }

    public static List<PetHome> ParsePetHomes(JsonData jd)
    {
        List<PetHome> petHomeDateList = new List<PetHome>();

        foreach (JsonData petHome in jd)
        {
            PetHome petHomeData = new PetHome()
            {
                id       = petHome["Id"].ToString(),
                petType  = int.Parse(petHome["PetType"].ToString()),
                petHomeType = int.Parse(petHome["PetHomeType"].ToString()),
                petTravelTime = long.Parse(petHome["PetTravelTime"].ToString()),
            };
            petHomeDateList.Add(petHomeData);
        }
        return petHomeDateList;
    }

    public override string ToString()
    {
        return "Id: " + id + ", PetType: " + petType + ", PetHomeType: " + petHomeType + ", PetTravelTime: " + petTravelTime;
    }
}
