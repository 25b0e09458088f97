/*
 * Adds string helpers that work with inclusive and exclusive character indexes.
 */
using System;

namespace CompanionProductExtension
{
	static class StringExtensions
	{
		/// <summary>
		/// For example, "abcdef".Range(1, 4) returns "bcd".
		/// </summary>
		public static string Range(this string @this, int startIndexInclusive, int endIndexExclusive)
		{
			return @this.Substring(startIndexInclusive, endIndexExclusive - startIndexInclusive);
		}

		/// <summary>
		/// Returns the index of the last character of the first match, for example "hello" with
		/// "ll" gives 2+2-1=3.
		/// </summary>
		public static int EndIndexOf(this string @this, string value)
		{
			int startIndex = @this.IndexOf(value);

			if(-1 == startIndex)
			{
				return -1;
			}

			if (0 == startIndex && string.IsNullOrEmpty(value))
			{
				return 0;
			}

			return (startIndex + value.Length - 1);
		}
	}
}
