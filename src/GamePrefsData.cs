/*
 * Holds the JSON payload classes for registration and login, constant resource folder paths, and
 * constant PlayerPrefs key names. RegisterData and LoginData serialize their public fields with
 * JsonUtility.ToJson. The key constants match the literal strings F_PlayerData uses for its stored
 * settings.
 */
using System;
using UnityEngine;


[Serializable]
class RegisterData
{
    public string PhoneNumber;
    public string VerificationCode;
    public string Password;
    public string InvitationCode;
    public string DeviceId;
    public string GameId;
    public string AreaCode;
    public int CmdType;
    /// <summary>
    /// JsonUtility uses the public field names as JSON keys, so renaming a field changes the
    /// payload sent.
    /// </summary>
    public string ToJson()
    {
        return JsonUtility.ToJson(this);
    }
}

class LoginData
{
    public string PhoneNumber;
    public string Password;
    public string DeviceId;
    public string GameId;
    public string AreaCode;
    public int CmdType;

    public string ToJson()
    {
        return JsonUtility.ToJson(this);
    }
}

public class F_LocalPath
{
    public const string ServerAssetBundlePath = ""; //服务器资源路径，测试用
    /// <summary>
    /// Each folder prefix ends in a slash, so an asset name can be appended directly.
    /// </summary>
    public const string Prefab = "Prefabs/";
    public const string UIScreensPrefab = "Prefabs/Screens/";
    public const string UIPopupsPrefab = "Prefabs/Popups/";
    public const string UIDynamicsPrefab = "Prefabs/Dynamics/";
    public const string UIPrefabOther = "Prefabs/Other/";
    public const string AudioPath = "Audio/";
    public const string Effect = "Prefabs/Effect/";
    public const string PetAnimationConfigPath = "PetAnimationConfig/";
    public const string EffectCloudConfigPath = "EffectCloudConfig/";
}

/// <summary>
/// SharedPreferences键名
/// </summary>
public class GamePrefsData
{
    /// <summary>
    /// These values equal the literal keys written in F_PlayerData. Changing one here does not
    /// change what F_PlayerData reads or writes.
    /// </summary>
    public const string GPD_GAME_TOKEN = "GPDGameToken";
    public const string GPD_DEVICED_ID = "GPDDeviceId";
    public const string GPD_GAME_ID = "GPDGameId";
    public const string GPD_USER_ID = "GPDUserId";
    public const string GPD_PHONE_NUMBER = "GPDPhoneNumber";
    public const string GPD_OPEN_MUSIC = "GPDOpenMusic";
    public const string GPD_WEBSOCKET_URL = "GPDWebSocketUrl";
    public const string GPD_HTTP_URL = "GPDHttpUrl";
    public const string GPD_CURCOIN_TYPE = "GPDCurCoinType";

    public const string GAME_MUSIC_EANBLED = "GameMusicEnabled";
    public const string GAME_MUSIC_VOLUME = "GameMusicVolume";
    public const string GAME_SOUND_EANBLED = "GameSoundEnabled";
    public const string GAME_SOUND_VOLUME = "GameSoundVolume";
}
