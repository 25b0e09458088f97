/*
 * Parses harvest filter expressions of the form type, type:subtype, or either one followed by
 * parenthesized argument lists. Argument values can be words or double-quoted text. The static
 * constructor builds two regexes: one for the whole expression and one for a single argument.
 * Parse applies the first regex and wraps the Match in a HarvestFilterExpression, paired with a
 * flag that is true only when the regex covered the entire input. The expression object reads the
 * named groups, and Arguments runs the second regex on each captured argument.
 */
using System;
using System.Text.RegularExpressions;

// BNF notation:
// expression      = type | type:subtype | type(ArgList) | type:subtype(ArgList)
// ArgList         = Arg | Arg,...

class HarvestFilterExpressionParser
{
	public static Regex s_filterEx;
	public static Regex s_filterArgEx;

    static HarvestFilterExpressionParser()
    {
		string wordTerm				= @"[a-zA-Z][a-zA-Z0-9]*";
		// A quoted value allows only letters, digits, whitespace, '!', '?' and ':'. It matches
		// lazily up to the closing quote, and the quotes are not captured.
		string quotedStringTerm		= @"""(?<ArgValue>[A-Za-z0-9\s!?:]+?)""";
		string argValue				= @"((?<ArgValue>" + wordTerm + @")|(" + quotedStringTerm + @"))";

		string typeSpec				= @"(?<Type>" + wordTerm + @")" + @"(:(?<SubType>" + wordTerm + @"))?";   

		string argTerm				= @"(?<Arg>" + @"(?<ArgType>" + wordTerm + @")" + @"(:(" + argValue + @"))?" + @")";



		// The trailing * allows zero or more argument lists. Example: Level:Sub(name:"A B", color)
		// gives Type "Level", SubType "Sub" and two Arg captures, name:"A B" and color.
		string argListTerm			= @"(?<Args>" + @"\(\s*" + argTerm + @"(,\s*" + argTerm + ")*" + @"\)" + ")*"; 

		string expression			= @"\s*" + typeSpec + argListTerm + @"\s*"; 

        s_filterEx					= new Regex(expression);
		s_filterArgEx				= new Regex(argTerm);
    }

    public static Regex Filterex
    {
        get {return s_filterEx;}
	}

    internal static Regex FilterArgEx
    {
        get {return s_filterArgEx;}
	}

	public static Pair<bool, HarvestFilterExpression> Parse(string expression)
	{
		Match match = s_filterEx.Match(expression);

		// Leading and trailing whitespace is still accepted, because the pattern includes \s* on
		// both ends. The HarvestFilterExpression is built even when First is false.
		return new Pair<bool, HarvestFilterExpression>(match.Success && match.Index == 0 && match.Length == expression.Length, new HarvestFilterExpression(match, s_filterEx));
	}

	public static void Print()
	{
		System.Console.WriteLine(s_filterEx.ToString());
	}
}

class HarvestFilterExpression
{
	private Match	m_match;
	private Regex	m_regex;

	internal HarvestFilterExpression(Match match, Regex regex)
	{
		m_match		= match;
		m_regex		= regex;
	}

	public string Type
	{
		get 
		{
			Group group = m_match.Groups["Type"];
			if (group.Success)
            {
                return group.Value;
            }
            return string.Empty;
		}
	}

	public string SubType
	{
		get 
		{
			Group group = m_match.Groups["SubType"];
			if (group.Success)
            {
                return group.Value;
            }
            return string.Empty;
		}
	}

	public System.Collections.Generic.Dictionary<string, string> Arguments
	{
		get 
		{
			System.Collections.Generic.Dictionary<string, string> d = new System.Collections.Generic.Dictionary<string,string>();

			Group group = m_match.Groups["Arg"];
			if (group.Success)
            {     
				foreach (Capture c in group.Captures)
				{
					// Each Arg capture is matched again on its own, because the outer match keeps
					// one ArgValue group across all arguments.
					Match argumentMatch = HarvestFilterExpressionParser.FilterArgEx.Match(c.Value);
					if (argumentMatch.Success)
					{
						Group typeGroup = argumentMatch.Groups["ArgType"];
						if (typeGroup.Success)
						{
							string value = string.Empty;

							Group valueGroup = argumentMatch.Groups["ArgValue"];
							if (valueGroup.Success)
							{
								value = valueGroup.Value;
							}

							// An argument without a value maps to an empty string. A repeated
							// argument name keeps its last value. For the example above, this
							// gives name="A B" and color="".
							d[typeGroup.Value] = value;
						}
					}
				}
            }
			return d;
        }
	}

	public void Print()
	{
		System.Console.WriteLine("Match: " + m_match.Value);

		int matchCount = 0;

		// Groups includes group 0, the whole match, so the first line printed is the full
		// expression.
		foreach(Group group in m_match.Groups)
		{
			int captureCount = 0;

			++matchCount;

			System.Console.WriteLine("   Group {0}: '{1}'", matchCount, group.Value);

			foreach (Capture capture in group.Captures)
			{
				++captureCount;
				System.Console.WriteLine("      Capture {0}: '{1}'", captureCount, capture.Value);
			}
		}
	}

}
