using System.Collections.Generic;
using G_Engine;
using LitJson;

/// <summary>
/// 云特效配置: the frames of one cloud animation.
/// </summary>
public class EffectCloudConfig
{
    public List<AnimationFrame> Objects;
}

public class GetEffectCloudConfig
{
    /// <summary>
    /// Reads the text asset EffectCloudConfig/{id} (ids 1 to 3), {"Objects":[{"name","duration"},...]}.
    /// </summary>
    public static EffectCloudConfig GetEffectCloudConfigData(int id)
    {
        JsonData jd = JsonMapper.ToObject(G_Json.GetJsonPathString(F_LocalPath.EffectCloudConfigPath + id));
        return new EffectCloudConfig() { Objects = AnimationFrame.ParseFrames(jd["Objects"]) };
    }
}
