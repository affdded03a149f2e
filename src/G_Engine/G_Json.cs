using UnityEngine;
using System.Collections;
using LitJson;
using System;
namespace G_Engine
{
    /// <summary>
    /// The typed readers return a default when the key is missing or the data is not a JSON object:
    /// empty string, null, 0 or false. A present value of the wrong JSON type throws from the cast
    /// instead.
    /// </summary>
    public class G_Json
    {
        /// <summary>
        /// 读取Resources下文本资源的内容
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetJsonPathString(string path)
        {
            // Path has no extension. A missing asset, or one that is not a TextAsset, yields an
            // empty string.
            TextAsset textAsset = Resources.Load(path) as TextAsset;
            if(null != textAsset)
            {
                return textAsset.text;
            }
            return string.Empty;
        }
        /// <summary>
        /// 判断对象是否为Dictionary类型,是否Dictionary中含有key
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool JsonDataContainsKey(JsonData data,string key)
        {
            // Only JSON objects are searched. Null, arrays and scalar values all report false.
            if(null == data)
            {
                return false;
            }
            if(false == data.IsObject)
            {
                return false;
            }
            System.Collections.IDictionary dicData = data as System.Collections.IDictionary;
            if(null == dicData)
            {
                return false;
            }
            if(dicData.Contains(key))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取json object字段里面基类string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetJsonKeyString(string strData,string key)
        {
            // Every string overload parses the full text on each call. To read several keys, parse
            // once and use the JsonData overloads.
            JsonData data = JsonMapper.ToObject(strData);
            return GetJsonKeyString(data, key);
        }

        /// <summary>
        /// 获取json object字段里面基类string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetJsonKeyString(JsonData data, string key)
        {
            if(JsonDataContainsKey(data,key))
            {
                // The explicit cast needs a JSON string. A number, boolean or object stored under
                // the key throws InvalidCastException.
                return (string)data[key];
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取json object字段里面基类string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetJsonKeyString(JsonData data, string key1,string key2)
        {
            // Two-level lookup data[key1][key2]. If either level is missing or is not an object,
            // the result is an empty string.
            if (JsonDataContainsKey(data, key1))
            {
                JsonData data1 = data[key1];
                if(JsonDataContainsKey(data1,key2))
                {
                    return (string)data1[key2];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取json object字段里面基类JsonData
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static JsonData GetJsonKeyJsonData(string strData, string key)
        {
            JsonData data = JsonMapper.ToObject(strData);
            return GetJsonKeyJsonData(data, key);
        }

        /// <summary>
        /// 获取json object字段里面基类JsonData
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static JsonData GetJsonKeyJsonData(JsonData data, string key)
        {
            // Returns null when the key is missing, so callers must check before indexing the
            // result.
            if (JsonDataContainsKey(data, key))
            {
                return data[key];
            }
            return null;
        }

        /// <summary>
        /// 获取json object字段里面基类JsonData
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static JsonData GetJsonKeyJsonData(JsonData data, string key1, string key2)
        {
            if (JsonDataContainsKey(data, key1))
            {
                JsonData data1 = data[key1];
                if (JsonDataContainsKey(data1, key2))
                {
                    return data1[key2];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取json object字段里面基类Int32
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetJsonKeyInt(string strData, string key)
        {
            JsonData data = JsonMapper.ToObject(strData);
            return GetJsonKeyInt(data, key);
        }

        /// <summary>
        /// 获取json object字段里面基类Int32
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetJsonKeyInt(JsonData data, string key)
        {
            if (JsonDataContainsKey(data, key))
            {
                // The int cast needs a value parsed as an int. A decimal such as 3.5, or a value
                // too large for int, throws.
                return (int)data[key];
            }
            return 0;
        }

        /// <summary>
        /// 获取json object字段里面基类Int32
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetJsonKeyInt(JsonData data, string key1,string key2)
        {
            if (JsonDataContainsKey(data, key1))
            {
                JsonData data1 = data[key1];
                if(JsonDataContainsKey(data1,key2))
                {
                    return (int)data1[key2];
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取json object字段里面基类float
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static float GetJsonKeyFloat(string strData, string key)
        {
            JsonData data = JsonMapper.ToObject(strData);
            return GetJsonKeyFloat(data, key);
        }

        /// <summary>
        /// 获取json object字段里面基类float
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static float GetJsonKeyFloat(JsonData data, string key)
        {
            if (JsonDataContainsKey(data, key))
            {
                // Going through the text form lets int, long and double values all parse. A
                // non-numeric string throws FormatException.
                return float.Parse(data[key].ToString());
            }
            return 0;
        }

        /// <summary>
        /// 获取json object字段里面基类Double
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Double GetJsonKeyDouble(string strData, string key)
        {
            JsonData data = JsonMapper.ToObject(strData);
            return GetJsonKeyDouble(data, key);
        }

        /// <summary>
        /// 获取json object字段里面基类Double
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Double GetJsonKeyDouble(JsonData data, string key)
        {
            if (JsonDataContainsKey(data, key))
            {
                // The double cast needs a value written with a decimal part. An integer literal
                // such as 3 is held as int and throws here.
                return (Double)data[key];
            }
            return 0;
        }

        /// <summary>
        /// 获取json object字段里面基类bool
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool GetJsonKeyBool(string strData, string key)
        {
            JsonData data = JsonMapper.ToObject(strData);
            return GetJsonKeyBool(data, key);
        }

        /// <summary>
        /// 获取json object字段里面基类bool
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool GetJsonKeyBool(JsonData data, string key)
        {
            // Only the JSON string "true" returns true, and a missing key returns false. A JSON
            // boolean true fails the string cast and throws.
            string tempStr = string.Empty;
            if (JsonDataContainsKey(data, key))
            {
                tempStr = (string)data[key];
            }
            if(tempStr == "true")
            {
                return true;
            }
            return false;
        }
    }
}
