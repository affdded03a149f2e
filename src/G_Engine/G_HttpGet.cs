/*
 * Builds HTTP GET query strings from string dictionaries. Keys can be wrapped as strParams[key],
 * and several dictionaries can be merged into one before a dictionary is turned into a
 * ?key=value&... string.
 */
using System.Collections.Generic;
using System.Text;

namespace G_Engine
{
    public class G_HttpGet
    {
        public static string GetData(string strParams, Dictionary<string, string> data)
        {
            StringBuilder query = new StringBuilder();
            query.Append("?");
            foreach (KeyValuePair<string, string> keyValuePair in data)
            {
                // Each pair becomes strParams[key]=value&, in dictionary enumeration order. For
                // strParams "user" and {id:5, name:a}, the result after the trailing & is dropped
                // is ?user[id]=5&user[name]=a.
                query.Append(strParams + "[" + keyValuePair.Key + "]=" + keyValuePair.Value + "&");
            }
            // Drops the trailing ampersand. With an empty dictionary this removes the question
            // mark instead, so the method returns an empty string.
            query.Remove(query.Length - 1, 1);
            return query.ToString();
        }

        /// <summary>
        /// 为每一个key字符前加入strParams字符串
        /// </summary>
        /// <param name="strParams"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Dictionary<string,string> DataSwitch(string strParams,Dictionary<string, string> data)
        {
            Dictionary<string, string> temp = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> keyValuePair in data)
            {
                // Distinct source keys give distinct wrapped keys, so Add cannot hit a duplicate
                // here.
                temp.Add(strParams + "[" + keyValuePair.Key + "]", keyValuePair.Value);
            }
            return temp;
        }

        public static string GetData(Dictionary<string, string> data)
        {
            StringBuilder query = new StringBuilder();
            query.Append("?");
            foreach (KeyValuePair<string, string> keyValuePair in data)
            {
                query.Append(keyValuePair.Key + "=" + keyValuePair.Value + "&");
            }
            query.Remove(query.Length - 1, 1);
            return query.ToString();
        }

        /// <summary>
        /// 字典联合
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Dictionary<string, string> DataUnion(params Dictionary<string, string>[] data)
        {
            Dictionary<string, string> temp = new Dictionary<string, string>();
            for (int i = 0; i < data.Length; i++)
            {
                // Add throws ArgumentException when a key appears in more than one input, so the
                // inputs must have disjoint keys.
                foreach (KeyValuePair<string, string> keyValuePair in data[i])
                    temp.Add(keyValuePair.Key, keyValuePair.Value);
            }
            return temp;
        }
    }
}
