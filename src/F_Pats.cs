/*
 * Defines a static table of pet kinds keyed by PatsType. Each entry is a Pat struct holding names,
 * prices, earnings and feeding figures, and only Pig is listed.
 */
using System.Collections.Generic;

public class F_Pats
{
    public enum PetShowRectType
    {
        PSRT_General = 0,       //普通
        PSRT_Special_High,      //特殊  高
        PSRT_Special_Width,     //特殊  宽
    }

    public struct Pat
    {
        public PatsType patsType;
        public string type;

        public string name;
        public string sPName;

        public float earnings;
        public int salePrice;
        public int buyPrice;
        public int days;
        public int feedTimes;
        public bool isNew;
    };

    /// <summary>
    /// Pat is a struct, so reading an entry gives a copy. Changing that copy does not change the
    /// table unless the entry is written back.
    /// </summary>
    public static Dictionary<PatsType, Pat> PatsDic = new Dictionary<PatsType, Pat>(){
        {
            PatsType.Pig, new Pat{patsType = PatsType.Pig, type = "pig", name = "宠物猪", sPName = "pigSprite",
                earnings = 130f, salePrice = 200, buyPrice = 75, days = 90, feedTimes = 10, isNew = true}
        },
    };

    public F_Pats() { }
}
