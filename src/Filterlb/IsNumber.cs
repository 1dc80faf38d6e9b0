using System;
using System.Globalization;

namespace Filterlb
{
	/// <summary>
	/// Tells whether a text is a number (an optional sign, digits and at most one decimal point).
	/// </summary>
	public class IsNumber
	{
		public static bool IsNumeric(string text)
		{
			decimal value;
			return text != null && decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
		}
	}
}
