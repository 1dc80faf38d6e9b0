/*
 * Produces a random salt string from a cryptographic random generator.
 */
using System;
using System.Security.Cryptography;
 
namespace GeneratingSaltlb
{
    public class generatingsalt
    {  private RNGCryptoServiceProvider rgen;
       private string saltstring;
       public generatingsalt()
	   {
            saltstring = ""; 
		}
		public string returnrandomstring()
		{
			string randomstr;
            byte[] bytes = new Byte[20];
            rgen = new RNGCryptoServiceProvider(); 
            rgen.GetBytes(bytes);
            rgen.Dispose();
            // 20 bytes encode to 28 Base64 characters: seven 4-character groups, the last padded
            // with one '='.
            randomstr = Convert.ToBase64String(bytes);
            return randomstr;
		}

	}
}
