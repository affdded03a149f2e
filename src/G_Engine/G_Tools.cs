/*
 * Static string helpers for Base64. The single variants use UTF-8 bytes; the double variants
 * encode or decode twice using Encoding.Default, which depends on the platform.
 */
using System;
using System.Text;
using UnityEngine;

namespace G_Engine
{
	public class G_Tools:MonoBehaviour
	{
		

		/// <summary>
		///  字符串encode
		/// </summary>
		/// <returns>返回encode后的字符串</returns>
		public static string Base64Encode (string message)
		{
			byte[] bytes = Encoding.GetEncoding ("utf-8").GetBytes (message);
			return Convert.ToBase64String (bytes);
		}

		/// <summary>
		/// 字符串decode
		/// </summary>
		/// <returns>返回decode后的字符串</returns>
		public static string Base64Decode (string message)
		{
			// Convert.FromBase64String throws FormatException for text that is not valid Base64.
			byte[] bytes = Convert.FromBase64String (message);
			return Encoding.GetEncoding ("utf-8").GetString (bytes);
		}
			
		/// <summary>
		/// 双重Base64Decode
		/// </summary>
		/// <returns>返回解码后的字符串</returns>
		public static string Base64DecodeDouble (string str)
		{
			byte[] bytesOne = Convert.FromBase64String (str);
			// The first decode yields Base64 text, which is decoded again. For example,
			// Base64EncodeDouble("hi") gives "YUdrPQ==", and decoding that twice returns "hi".
			bytesOne = Convert.FromBase64String (Encoding.Default.GetString (bytesOne));
			return Encoding.Default.GetString (bytesOne);
		}

		/// <summary>
		/// 双重Base64Encode
		/// </summary>
		/// <returns>返回编码后的字符串</returns>
		public static string Base64EncodeDouble (string str)
		{
			string tempResult = Convert.ToBase64String (Encoding.Default.GetBytes (str));
			return Convert.ToBase64String (Encoding.Default.GetBytes (tempResult));
		}









	}
}
