using System.Collections.Generic;
using G_Engine;
using LitJson;

/// <summary>
/// One frame of a texture animation: the texture name and how long it shows, in seconds.
/// </summary>
public class AnimationFrame
{
    public string name;
    public float duration;

    /// <summary>
    /// Reads each element's name and duration. An empty array gives an empty list.
    /// </summary>
    public static List<AnimationFrame> ParseFrames(JsonData jd)
    {
        List<AnimationFrame> frameList = new List<AnimationFrame>();

        foreach (JsonData frame in jd)
        {
            frameList.Add(new AnimationFrame()
            {
                name = G_Json.GetJsonKeyString(frame, "name"),
                duration = G_Json.GetJsonKeyFloat(frame, "duration"),
            });
        }
        return frameList;
    }
}

/// <summary>
/// 宠物动画配置: the frames of one pet at one growth stage.
/// </summary>
public class PetAnimationConfig
{
    public List<AnimationFrame> Objects;
}

public class GetPetAnimationConfig
{
    /// <summary>
    /// Reads the text asset PetAnimationConfig/{id}, {"Objects":[{"name","duration"},...]}. Ids run
    /// from petType * 3 + 1 (adult), + 2 (young) to + 3 (egg).
    /// </summary>
    public static PetAnimationConfig GetPetAnimationConfigData(int id)
    {
        JsonData jd = JsonMapper.ToObject(G_Json.GetJsonPathString(F_LocalPath.PetAnimationConfigPath + id));
        return new PetAnimationConfig() { Objects = AnimationFrame.ParseFrames(jd["Objects"]) };
    }
}
