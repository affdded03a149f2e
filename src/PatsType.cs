/// <summary>
/// 宠物种类 (key of F_Pats.PatsDic)
/// </summary>
public enum PatsType
{
    Pig = 0,
}
