using System;

namespace Filterlb
{
	/// <summary>
	/// Cleans text typed into a form before it is looked up or hashed: removes the characters
	/// that can break out of markup or a SQL statement (&lt; &gt; " ; and the comment mark --).
	/// Single quotes stay; callers double them themselves. A null input gives "".
	/// </summary>
	public class filter
	{
		public string getfilter(string input)
		{
			if (input == null)
				return "";
			string output = input.Replace("--", "");
			foreach (char c in new char[] { '<', '>', '"', ';' })
				output = output.Replace(c.ToString(), "");
			return output;
		}
	}
}
