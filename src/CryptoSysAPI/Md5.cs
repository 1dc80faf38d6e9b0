using System;
using System.IO;
using System.Text;

namespace CryptoSysAPI
{
	/// <summary>
	/// MD5 message digest: Init starts a new message, AddData appends text to it and HexDigest
	/// returns the digest of everything added since Init as 32 hex characters (lower case).
	/// </summary>
	public class Md5
	{
		private MemoryStream data = new MemoryStream();

		public static Md5 Instance()
		{
			return new Md5();
		}

		public bool Init()
		{
			data = new MemoryStream();
			return true;
		}

		public int AddData(string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			data.Write(bytes, 0, bytes.Length);
			return 0;
		}

		public string HexDigest()
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				byte[] digest = md5.ComputeHash(data.ToArray());
				return BitConverter.ToString(digest).Replace("-", "").ToLower();
			}
		}
	}
}
