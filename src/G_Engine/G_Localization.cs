/*
 * Resolves display text from a language JSON resource and supplies the sprite atlas used for
 * localized images. Text lookups go through G_Json against the English language file, which is
 * loaded once and cached. The atlas is also loaded once from Resources and cached.
 */
using UnityEngine;

namespace G_Engine
{
    public class G_Localization
    {
        /// <summary>
        /// 英文语言包
        /// </summary>
        private static UIAtlas En_language_atlas = null;
        /// <summary>
        /// 中文语言包
        /// </summary>
        private static UIAtlas Cn_language_atlas = null;

        /// <summary>
        /// 获取本地化字符
        /// 纯数字的key按错误码处理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLocalization(string key)
        {
            // Keys containing Language_ are looked up as they are. The key must not be null,
            // because Contains is called on it. A key that is missing from the JSON yields an
            // empty string.
            if (key.Contains("Language_"))
            {
                return G_Json.GetJsonKeyString(StrLanguage, key);//返回本地化字符
            }
            int keyToNum = -1;
            // Purely numeric keys are treated as error codes, so "404" is looked up as
            // Language_Error_404. Any other key is returned unchanged.
            if (int.TryParse(key, out keyToNum))
            {
                string translKey = "Language_Error_" + key;
                return G_Json.GetJsonKeyString(StrLanguage, translKey);//返回本地化字符
            }
            return key;
        }

        private static string m_strLanguageChinese = string.Empty;
        private static string m_strLanguageEnglish = string.Empty;

        private static string StrLanguage//多语言
        {
            get
            {
                // The file is loaded only while the cache is empty. If the resource is missing,
                // the loader returns an empty string, so the load is tried again on every access.
                if (string.IsNullOrEmpty(m_strLanguageEnglish))
                {
                    m_strLanguageEnglish = G_Json.GetJsonPathString(G_LocalPath.LanguagePath_english);
                }
                return m_strLanguageEnglish;
            }
        }

        /// <summary>
        /// 类似  
        ///      localString format：  "begin {0} end",
        ///      开始 {0} 结束  
        /// 方法
        /// ==================================================
        /// string.Format(GetLocalization(key), 10), 运用此方法可取得结果为
        /// 开始 10 结束
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLocalization(string key, int arg0)
        {
            return string.Format(GetLocalization(key), arg0);
        }

        public static UIAtlas Language_Atlas
        {
            get
            {
                return GetLanguageAtlas();
            }
        }

        public static UIAtlas GetLanguageAtlas()
        {
            if(Cn_language_atlas == null)
            {
                Cn_language_atlas = Resources.Load("Language/Material/Language_chinese",typeof(UIAtlas)) as UIAtlas;
                // This runs only on the first load and releases assets that nothing references any
                // more.
                Resources.UnloadUnusedAssets();
            }
            return Cn_language_atlas;
        }
    }
}
