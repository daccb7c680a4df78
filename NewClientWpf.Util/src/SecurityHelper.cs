/*
 * Encodes text in a base64-style form whose 64-character alphabet is first shuffled by a key, and
 * decodes that form back to bytes. The one-argument encoder takes the UTF-8 bytes of the text and
 * uses the current local date, formatted year-month-day, as the key. Decoding therefore needs that
 * same date string passed as szkey. Encoder and decoder build the shuffled alphabet in the same
 * way, which is what lets the output round-trip.
 */
using System;
using System.Text;
using System.Collections.Generic;
using log4net;

namespace NewClientWpf.Util
{
	public class SecurityHelper
	{
		public SecurityHelper() { }
		public static readonly SecurityHelper Instance = new SecurityHelper();

		public string KeyBase64Encode(string encryptText)
		{
			byte[] data = Encoding.UTF8.GetBytes(encryptText);

			string key = DateTime.Now.ToString("yyyy-MM-dd");
			return this.KeyBase64Encode(data, (uint)data.Length, key, key.Length);
		}

		string KeyBase64Encode(byte[] bytes_to_encode, uint in_len, string szkey, int nkeyLen)    //加密函数
		{
			string base64_table = "MNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/ABCDEFGHIJKL";
			char[] base64table = base64_table.ToCharArray();

			int charnum = 0;
			int charnum1 = 0;
			int i;
			// Each adjacent pair of key characters swaps the alphabet entries at their character
			// codes modulo 64. A ten-character date key makes nine swaps, and a one-character key
			// makes none.
			for (i = 0; i < nkeyLen - 1; i++)
			{
				charnum = (int)(szkey[i]) % 64;
				charnum1 = (int)(szkey[i + 1]) % 64;
				char temp = base64table[charnum];
				base64table[charnum] = base64table[charnum1];
				base64table[charnum1] = temp;
			}

			base64_table = new string(base64table);

			string ret = string.Empty;
			i = 0;
			int j = 0;
			byte[] char_array_3 = new byte[3];
			byte[] char_array_4 = new byte[4];

			// Bytes are taken in groups of three, and each 24-bit group becomes four 6-bit indices
			// into the shuffled alphabet.
			while (in_len-- != 0)   //这里要注意
			{
				char_array_3[i] = bytes_to_encode[j];
				j++;
				i++;
				if (i == 3)    //每三个处理一次
				{
					char_array_4[0] = (byte)((char_array_3[0] & 0xfc) >> 2);
					char_array_4[1] = (byte)((((char_array_3[0] & 0x3)) << 4) + ((char_array_3[1] & 0xf0) >> 4));
					char_array_4[2] = (byte)((((char_array_3[1] & 0xf)) << 2) + ((char_array_3[2] & 0xc0) >> 6));
					char_array_4[3] = (byte)(char_array_3[2] & 0x3f);

					for (i = 0; (i < 4); i++)
						ret += base64_table[char_array_4[i]];
					i = 0;
				}
			}

			// For two leftover bytes 0x4D 0x61, the missing third byte is zero and the indices
			// come out as 19, 22 and 4. Three characters are written, one more than the leftover
			// count, and one '=' pads the group to four.
			if (i != 0)//在第一个循环中不能整除3的情况下才会执行此循环
			{
				for (j = i; j < 3; j++)  //不足位数补0
					char_array_3[j] = (byte)0;

				//类似上
				char_array_4[0] = (byte)((char_array_3[0] & 0xfc) >> 2);
				char_array_4[1] = (byte)((((char_array_3[0] & 0x3)) << 4) + ((char_array_3[1] & 0xf0) >> 4));
				char_array_4[2] = (byte)((((char_array_3[1] & 0xf)) << 2) + ((char_array_3[2] & 0xc0) >> 6));
				char_array_4[3] = (byte)(char_array_3[2] & 0x3f);

				for (j = 0; (j < i + 1); j++)//注意这个j从0开始，到余数位数加1
					ret += base64_table[char_array_4[j]];

				while ((i++ < 3))//位数不足3，这一步与补0不同，注意
					ret += '=';
			}

			return ret;
		}

		/// <summary>
		/// The key and its length must match the ones the encoder used, or the alphabet positions
		/// will not line up.
		/// </summary>
		public List<byte> KeyBase64Decode(String encoded_string, string szkey, int nkeyLen)   //定义解密函数
		{
			string base64_table = "MNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/ABCDEFGHIJKL";
			char[] base64table = base64_table.ToCharArray();
			int charnum = 0;
			int charnum1 = 0;

			int i;
			for (i = 0; i < nkeyLen - 1; i++)
			{
				charnum = (int)(szkey[i]) % 64;
				charnum1 = (int)(szkey[i + 1]) % 64;
				char temp = base64table[charnum];
				base64table[charnum] = base64table[charnum1];
				base64table[charnum1] = temp;

			}

			base64_table = new string(base64table);

			int in_len = encoded_string.Length;
			i = 0;
			int j = 0;
			int in_ = 0;
			byte[] char_array_4 = new byte[4];
			byte[] char_array_3 = new byte[3];

			List<byte> ret = new List<byte>();

			//与加密相反
			while (in_len-- != 0 && (encoded_string[in_] != '=') && is_base64(encoded_string[in_]))
			{
				char_array_4[i++] = (byte)encoded_string[in_];
				in_++;
				if (i == 4)
				{
					// Each character is mapped back to its position in the shuffled alphabet
					// before the four 6-bit values are packed into three bytes.
					for (i = 0; i < 4; i++)
						char_array_4[i] =
							(byte)base64_table.IndexOf((char)char_array_4[i]);

					char_array_3[0] = (byte)((char_array_4[0] << 2) + ((char_array_4[1] & 0x30) >> 4));
					char_array_3[1] = (byte)(((char_array_4[1] & 0xf) << 4) + ((char_array_4[2] & 0x3c) >> 2));
					char_array_3[2] = (byte)(((char_array_4[2] & 0x3) << 6) + char_array_4[3]);

					for (i = 0; i < 3; i++)
						ret.Add(char_array_3[i]);
					i = 0;
				}
			}

			// A trailing group of i characters yields i - 1 bytes: two characters give one byte
			// and three give two.
			if (i != 0)
			{
				for (j = i; j < 4; j++)
					char_array_4[j] = 0;

				for (j = 0; j < 4; j++)
					char_array_4[j] = (byte)base64_table.IndexOf((char)char_array_4[j]);


				char_array_3[0] = (byte)((char_array_4[0] << 2) + ((char_array_4[1] & 0x30) >> 4));
				char_array_3[1] = (byte)(((char_array_4[1] & 0xf) << 4) + ((char_array_4[2] & 0x3c) >> 2));
				char_array_3[2] = (byte)(((char_array_4[2] & 0x3) << 6) + char_array_4[3]);

				for (j = 0; (j < i - 1); j++) ret.Add(char_array_3[j]);

			}

			return ret;
		}

		static bool is_base64(char c)
		{
			return (char.IsLetterOrDigit(c) || (c == '+') || (c == '/'));
		}
	}
}
