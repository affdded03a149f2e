namespace G_Engine
{
    /// <summary>
    /// Paths are relative to a Resources folder, without file extension, as Resources.Load expects.
    /// LanguageOption_key is the PlayerPrefs key that LanguageAdapt reads.
    /// </summary>
    public class G_LocalPath
    {
        /// <summary>
        /// 多语言配置文件路径 中文
        /// </summary>
        public const string LanguagePath_chinese = "Language/Language_chinese";
        /// <summary>
        /// 多语言配置文件路径 英文
        /// </summary>
        public const string LanguagePath_english = "Language/Language_english";
        /// <summary>
        /// 多语言配置文件本地保存标示字段
        /// </summary>
        public const string LanguageOption_key = "LanguageOptionKey";
        /// <summary>
        /// 多语言配置文件本地保存标示字段默认值
        /// </summary>
        public const bool LanguageOption_system = false;

        /// <summary>
        /// 热补丁存取地址
        /// </summary>
        public static string HotUpdatePath = UnityEngine.Application.streamingAssetsPath;
        /// <summary>
        /// 资源包路径
        /// </summary>
        public static string AssetBundlePath = UnityEngine.Application.streamingAssetsPath;
    }
}
