using System;
using System.Globalization;

namespace ExchangeAdmin.UpdateFinancialYear
{
	/// <summary>
	/// Turns the dd/MM/yyyy dates typed on the financial-year page into forms the code uses.
	/// </summary>
	public class DateFormater
	{
		/// <summary>
		/// A dd/MM/yyyy date as yyyy-MM-dd, which Convert.ToDateTime and SQL take in any culture.
		/// </summary>
		public string getDateFormat(string date)
		{
			return ParseDMY(date).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The current financial year's end, a year after the previous year's end, as dd/MM/yyyy.
		/// </summary>
		public string autoCurrFinYear(string previousYearEnd)
		{
			return ParseDMY(previousYearEnd).AddYears(1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
		}

		private static DateTime ParseDMY(string date)
		{
			return DateTime.ParseExact(date.Trim(), new string[] { "dd/MM/yyyy", "d/M/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}
	}
}
