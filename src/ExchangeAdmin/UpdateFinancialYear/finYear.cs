/*
 * Holds a from-date and to-date pair as strings, both set to empty by the constructor.
 */
using System.Data.SqlClient;
using System.Web.UI;
using CryptoSysAPI;
using System.Security.Cryptography;
using logUtility;
using Message;

namespace ExchangeAdmin.UpdateFinancialYear
{
	public class finYear
	{
		public string fromDt,toDt;

		public finYear()
		{
			fromDt = "";
			toDt = "";
		}
	}
}
