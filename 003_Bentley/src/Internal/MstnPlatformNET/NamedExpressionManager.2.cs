/*
 * Provides a single shared registry and front end for named expressions: one lazily created
 * instance holds the list of expression providers and the expression evaluator, and the static
 * members reach both through Instance. The string-level evaluation and assignment entry points
 * accept either an inline expression of the form "[SymbolSet,...]body", split by
 * GetInlineExpression, or the name of a stored expression found by GetExpressionFromDgnlibFile,
 * and pass the text and its required symbol sets to the evaluator. Expressions and keywords are
 * read from XML and saved to the master DGN file, and the Serialize methods write the same element
 * layout the Load methods read. Native file handles arrive as IntPtr and are cast to DgnFile
 * pointers before being passed on.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Runtime.InteropServices;

using Bentley.ECObjects.Expressions;
using Bentley.ECObjects.SchemaPersistence;
using Bentley.ECObjects.XML;

using Bentley.DgnPlatform;

namespace Bentley.Internal.MstnPlatformNET
{
	public partial class NamedExpressionManager
	{
		/// <summary>
		/// Created on first access to Instance; holds the provider list and evaluator that the
		/// static members share.
		/// </summary>
		private static NamedExpressionManager s_NamedExpressionManager = null;
		/// <summary>
		/// Built on first use of InlineExpressionRegex and reused by every later
		/// ReplaceExpressionsInString call.
		/// </summary>
		private static Regex s_inlineExpressionRegex = null;

		/// <summary>
		/// Stays null until the ExpressionEvaluator setter runs; while null, EvaluateExpression and
		/// ProcessAssignmentExpression return null, which the Evaluate helpers turn into their
		/// default value and the one-argument ProcessAssignmentExpression into false.
		/// </summary>
		private IExpressionEvaluator m_ExpressionEvaluator;
		/// <summary>
		/// Searched in insertion order by GetExpressionFromProvider, so an earlier provider wins
		/// when two of them can resolve the same name.
		/// </summary>
		private List<INamedExpressionProvider> m_NamedExpressionProviders;

		///-------------------------------------------------------------------------------------
		private NamedExpressionManager()
		{
			m_ExpressionEvaluator = null;
			m_NamedExpressionProviders = new List<INamedExpressionProvider>();
		}
		///-------------------------------------------------------------------------------------
		static public NamedExpressionManager Instance
		{
			get
			{
				// The first access creates the instance; every later access returns that same
				// object.
				if (null == s_NamedExpressionManager)
				{
					s_NamedExpressionManager = new NamedExpressionManager();
				}
				return s_NamedExpressionManager;
			}
		}
		///-------------------------------------------------------------------------------------
		static public Regex InlineExpressionRegex
		{
			get
			{
				if (null == s_inlineExpressionRegex)
				{
					// Matches text wrapped in double braces and captures what is inside; the
					// capture cannot contain '{', so in "A {{x}} B {{y}}" the two expressions
					// match separately, capturing "x" and "y".
					s_inlineExpressionRegex = new Regex(@"\{\{([^{]+)\}\}");
				}
				return s_inlineExpressionRegex;
			}
		}
		///-------------------------------------------------------------------------------------
		static public List<INamedExpressionProvider> NamedExpressionProviders
		{
			// Returns the live list the manager searches, so providers added through it skip the
			// duplicate-name check in AddExpressionProvider.
			get { return Instance.m_NamedExpressionProviders; }
		}
		///-------------------------------------------------------------------------------------
		static public NamedExpression GetExpressionFromProvider(String name)
		{
			// Asks each provider in list order and returns the first non-null result; the result
			// is null when no provider knows the name or the list is empty.
			foreach (INamedExpressionProvider provider in Instance.m_NamedExpressionProviders)
			{
				NamedExpression providerNamedExpression = provider.GetExpressionByName(name);
				if (null != providerNamedExpression)
					return providerNamedExpression;
			}
			return null;
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public bool AddExpressionProvider(INamedExpressionProvider provider)
		{
			foreach (INamedExpressionProvider exists in Instance.m_NamedExpressionProviders)
			{
				// Names compare case-insensitively under the current culture, so a provider named
				// "Site" is rejected with false, leaving the list unchanged, when "SITE" is
				// already registered.
				if (string.Equals(exists.Name, provider.Name, System.StringComparison.CurrentCultureIgnoreCase))
					return false;
			}
			Instance.m_NamedExpressionProviders.Add(provider);
			return true;
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public bool RemoveExpressionProvider(String providersName)
		{
			foreach (INamedExpressionProvider exists in Instance.m_NamedExpressionProviders)
			{
				// Only the first provider whose name matches, under the same case-insensitive
				// rule, is removed; returning right after Remove keeps the foreach from continuing
				// over the changed list.
				if (string.Equals(exists.Name, providersName, System.StringComparison.CurrentCultureIgnoreCase))
				{
					Instance.m_NamedExpressionProviders.Remove(exists);
					return true;
				}
			}
			return false;
		}
		///-------------------------------------------------------------------------------------
		static public IExpressionEvaluator ExpressionEvaluator
		{
			get { return Instance.m_ExpressionEvaluator; }
			// Replacing the evaluator affects every later evaluation and assignment made through
			// this class.
			set { Instance.m_ExpressionEvaluator = value; }
		}
		///-------------------------------------------------------------------------------------
		static public object EvaluateExpression(string expression, object contextObject, StringCollection requiredSymbolSets)
		{
			// A missing evaluator yields null rather than an exception, and callers read null as
			// no result.
			if (null == Instance.m_ExpressionEvaluator)
			{
				return null;
			}

			return Instance.m_ExpressionEvaluator.EvaluateExpression(expression, contextObject, requiredSymbolSets);
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public bool ProcessAssignmentExpression(string expression)
		{
			// Blank input fails before any parsing.
			if (string.IsNullOrWhiteSpace(expression))
				return false;

			StringCollection requiredSymbolSets = new StringCollection();
			// An inline form fills requiredSymbolSets; for a plain name this returns null, or an
			// empty string when nothing follows ']', and in both cases the whole string is then
			// looked up as a stored expression.
			string inlineExpr = NamedExpressionManager.GetInlineExpression(expression, requiredSymbolSets);
			
			object result;
			if (!string.IsNullOrEmpty(inlineExpr))
			{
				// The three-argument call binds to the overload below; success means only that the
				// evaluator returned a non-null object.
				result = NamedExpressionManager.ProcessAssignmentExpression(inlineExpr, null, requiredSymbolSets);
			}
			else
			{
				// Passes no dgnlib name, whereas EvaluateAsCriteria and EvaluateAsInt pass on the
				// caller's.
				var namedExpress = NamedExpressionManager.GetExpressionFromDgnlibFile(expression, null, false);
				if (null == namedExpress)
					return false;

				result = NamedExpressionManager.ProcessAssignmentExpression(namedExpress.Expression, null, namedExpress.RequiredSymbolSets);
			}

			return result != null;
		}
		///-------------------------------------------------------------------------------------
		static public object ProcessAssignmentExpression(string expression, object contextObject, StringCollection requiredSymbolSets)
		{
			if (null == Instance.m_ExpressionEvaluator)
			{
				return null;
			}

			return Instance.m_ExpressionEvaluator.ProcessAssignmentExpression(expression, contextObject, requiredSymbolSets);
		}
		///-------------------------------------------------------------------------------------
		static public unsafe NamedExpression GetExpressionByNameAndFilePtr(string name, IntPtr preferredDgnFileObjPtr, [MarshalAs(UnmanagedType.U1)] bool limitSearchToPreferredFile)
		{
			// A null or empty name returns null without touching the pointer.
			if (string.IsNullOrEmpty(name))
				return null;

			// preferredDgnFileObjPtr must address a live native DgnFile, since the IntPtr is
			// reinterpreted directly as that pointer.
			DgnFile* file = (DgnFile*)preferredDgnFileObjPtr.ToPointer();
			return NamedExpressionManager.GetExpressionByNameAndDgnFile(name, file, limitSearchToPreferredFile);
		}
		///-------------------------------------------------------------------------------------
		static public unsafe int SaveToMasterFile(NamedExpression expression)
		{
			// Saves into whatever file mdlDgnFileObj_getMasterFile returns; the int is Save's
			// status, and the Load methods treat any non-zero value as a failure.
			DgnFile* fileObj = mdlDgnFileObj_getMasterFile();

			return NamedExpressionManager.Save(expression, fileObj);
		}
		///-------------------------------------------------------------------------------------
		static public unsafe int SaveToMasterFile(NamedExpressionKeyword keyword)
		{
			DgnFile* fileObj = mdlDgnFileObj_getMasterFile();

			return NamedExpressionManager.Save(keyword, fileObj);
		}
		///-------------------------------------------------------------------------------------
		static public unsafe int SaveToFile(NamedExpression expression, IDgnFileObject dgnFileObj)
		{
			// dgnFileObj must be non-null; its DgnFileIntPtr is cast to the native DgnFile pointer
			// that Save takes.
			IntPtr fileObjPtr = dgnFileObj.DgnFileIntPtr;

			DgnFile* fileObj = (DgnFile*)fileObjPtr.ToPointer();

			return NamedExpressionManager.Save(expression, fileObj);
		}
		///-------------------------------------------------------------------------------------
		static public unsafe int SaveToFile(NamedExpressionKeyword keyword, IDgnFileObject dgnFileObj)
		{
			IntPtr fileObjPtr = dgnFileObj.DgnFileIntPtr;

			DgnFile* fileObj = (DgnFile*)fileObjPtr.ToPointer();

			return NamedExpressionManager.Save(keyword, fileObj);
		}
		///-------------------------------------------------------------------------------------
		static public int LoadExpressionFromXML(XmlDocument xmlDoc, string parentNodePath)
		{
			string exprName = null;
			string exprDesc = null;
			string exprLabel = null;
			string exprMacro = null;
			StringCollection requiredSymbolSets = null;
			StringCollection keywords = null;
			XmlNode node = null;
			XmlNode nameNode = null;
			XmlNode macroNode = null;
			XmlNodeList subNodes = null;
			XmlNodeList keywordSubNodes = null;
			int status = 0;

			try
			{
				// parentNodePath is an XPath evaluated against the whole document; if it selects
				// nothing, 32768 is returned before any expression is saved.
				XmlNode parentNode = xmlDoc.SelectSingleNode(parentNodePath);
				if (null == parentNode)
				{
					return 32768;
				}

				// Only direct NamedExpression children of the parent node are read.
				foreach (XmlNode expressionNode in parentNode.SelectNodes("NamedExpression"))
				{
					// Values are reset for each element so nothing carries over from the previous
					// one; Label starts as null while Description and Expression start empty, so a
					// missing Label reaches the NamedExpression constructor as null.
					exprName = string.Empty;
					exprDesc = string.Empty;
					exprLabel = null;
					exprMacro = string.Empty;
					requiredSymbolSets = new StringCollection();
					keywords = new StringCollection();
					nameNode = expressionNode.SelectSingleNode("Name");
					macroNode = expressionNode.SelectSingleNode("Expression");
					// Elements lacking Name or Expression are skipped without changing status.
					if ((null != nameNode) && (null != macroNode))
					{
						exprName = nameNode.InnerText;
						exprMacro = macroNode.InnerText;

						node = null;
						node = expressionNode.SelectSingleNode("Description");
						if (null != node)
						{
							exprDesc = node.InnerText;
						}
						node = expressionNode.SelectSingleNode("Label");
						if (null != node)
						{
							exprLabel = node.InnerText;
						}
						node = expressionNode.SelectSingleNode("RequiredSymbolSets");
						if (null != node)
						{
							subNodes = node.SelectNodes("SymbolSet");
							foreach (XmlNode subsetNode in subNodes)
							{
								requiredSymbolSets.Add(subsetNode.InnerText);
							}
						}
						node = expressionNode.SelectSingleNode("Keywords");
						if (null != node)
						{
							keywordSubNodes = node.SelectNodes("Keyword");
							foreach (XmlNode subNode1 in keywordSubNodes)
							{
								keywords.Add(subNode1.InnerText);
							}
						}
						// Each expression is saved as soon as it is parsed, so a later failure
						// leaves the earlier ones saved.
						var namedExpress = new NamedExpression(exprName, exprLabel, exprDesc, exprMacro, requiredSymbolSets, keywords);

						// A failed save marks the overall status, but the loop goes on: with three
						// elements where the second fails, the first is saved, the third is still
						// attempted, and 32768 is returned.
						if (0 != NamedExpressionManager.SaveToMasterFile(namedExpress))
							status = 32768;
					}
				}
			}
			catch (System.IO.IOException)
			{
				// Only IOException is caught here; other exceptions from XPath selection or saving
				// propagate to the caller.
				return 32768;
			}
			
			return status;
		}
		///-------------------------------------------------------------------------------------
		static public void SerializeExpression(System.Xml.XmlTextWriter writer, NamedExpression expression)
		{
			// Writes the element layout LoadExpressionFromXML reads (Name, Label, Description,
			// Expression, RequiredSymbolSets/SymbolSet, Keywords/Keyword), so output placed under
			// a parent node can be loaded back.
			writer.WriteStartElement("NamedExpression");
			writer.WriteElementString("Name", expression.Name);
			writer.WriteElementString("Label", expression.Label);
			writer.WriteElementString("Description", expression.Description);
			writer.WriteElementString("Expression", expression.Expression);
			writer.WriteStartElement("RequiredSymbolSets");
			// Writes one SymbolSet element per entry; an empty collection still produces an empty
			// RequiredSymbolSets element.
			foreach (string item in expression.RequiredSymbolSets)
			{
				writer.WriteElementString("SymbolSet", item);
			}
			writer.WriteEndElement();
			writer.WriteStartElement("Keywords");
			foreach (string item in expression.Keywords)
			{
				writer.WriteElementString("Keyword", item);
			}
			writer.WriteEndElement();
			// Closes NamedExpression; the three WriteEndElement calls must stay paired with the
			// three WriteStartElement calls, or the nesting of the written document changes.
			writer.WriteEndElement();
		}
		///-------------------------------------------------------------------------------------
		static public int LoadKeywordsFromXML(XmlDocument xmlDoc, string parentNodePath)
		{
			string keyName = null;
			string keyDesc = null;
			string keyLabel = null;
			string keyIconName = null;
			XmlNode node = null;
			XmlNode nameNode = null;
			int status = 0;

			try
			{
				// Uses the same parent lookup and the same 32768 result as LoadExpressionFromXML.
				XmlNode parentNode = xmlDoc.SelectSingleNode(parentNodePath);
				if (null == parentNode)
				{
					return 32768;
				}

				foreach (XmlNode keywordNode in parentNode.SelectNodes("Keyword"))
				{
					// Unlike the expression loader, every optional field here, Label included,
					// defaults to an empty string.
					keyName = string.Empty;
					keyDesc = string.Empty;
					keyLabel = string.Empty;
					keyIconName = string.Empty;
					nameNode = keywordNode.SelectSingleNode("Name");
					// Only Name is required; a Keyword element without it is skipped.
					if (null != nameNode)
					{
						keyName = nameNode.InnerText;

						node = null;
						node = keywordNode.SelectSingleNode("Label");
						if (null != node)
						{
							keyLabel = node.InnerText;
						}
						node = keywordNode.SelectSingleNode("Description");
						if (null != node)
						{
							keyDesc = node.InnerText;
						}
						node = keywordNode.SelectSingleNode("IconName");
						if (null != node)
						{
							keyIconName = node.InnerText;
						}
						var keyword = new NamedExpressionKeyword(keyName, keyLabel, keyDesc, keyIconName);

						// As with expressions, one failed save sets status to 32768 while the
						// remaining keywords are still saved.
						if (0 != NamedExpressionManager.SaveToMasterFile(keyword))
							status = 32768;
					}
				}
			}
			catch (System.IO.IOException)
			{
				return 32768;
			}

			return status;
		}
		///-------------------------------------------------------------------------------------
		static public void SerializeKeyword(System.Xml.XmlTextWriter writer, NamedExpressionKeyword keyword)
		{
			// Uses the element names LoadKeywordsFromXML reads, so a serialized keyword can be
			// loaded back.
			writer.WriteStartElement("Keyword");
			writer.WriteElementString("Name", keyword.Name);
			writer.WriteElementString("Label", keyword.Label);
			writer.WriteElementString("Description", keyword.Description);
			writer.WriteElementString("IconName", keyword.IconName);
			writer.WriteEndElement();
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public unsafe bool AllowExpressionExports(IntPtr dgnFileObjPtr)
		{
			DgnFile* fileObj;
			// IntPtr.Zero selects the master file; any other value is cast directly to a native
			// DgnFile pointer.
			if (dgnFileObjPtr == IntPtr.Zero)
				fileObj = mdlDgnFileObj_getMasterFile();
			else
				fileObj = (DgnFile*)dgnFileObjPtr.ToPointer();

			// True only when mdlDgnFileObj_checkRights returns 0 for these arguments; any non-zero
			// result gives false.
			return 0 == mdlDgnFileObj_checkRights(fileObj, 2, 0)
				? true
				: false;
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public unsafe bool FileSupportsNamedExpressions(IntPtr dgnFileObjPtr)
		{
			// The file is resolved the same way as in AllowExpressionExports, with IntPtr.Zero
			// meaning the master file.
			DgnFile* fileObj;
			if (dgnFileObjPtr == IntPtr.Zero)
				fileObj = mdlDgnFileObj_getMasterFile();
			else
				fileObj = (DgnFile*)dgnFileObjPtr.ToPointer();

			DgnFileFormatType formatType = mdlDgnFileObj_getFileFormatType(fileObj);

			//Only support exports to .dgn files.
			if ((DgnFileFormatType.V7 != formatType) && (DgnFileFormatType.V8 != formatType))
				return false;

			return true;
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public bool IsKeywordXAttributes(UInt16 majorID)
		{
			// Compares against a fixed major ID; IsNamedExpressionXAttributes uses a different
			// constant, so one ID matches at most one of the two checks.
			return 22627 == majorID;
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public bool IsNamedExpressionXAttributes(UInt16 majorID)
		{
			return 22625 == majorID;
		}
		///-------------------------------------------------------------------------------------
		static public string GetInlineExpression(string potentialInExpression, StringCollection requiredSymbolSets)
		{
			// potentialInExpression must be non-null because Trim runs first; the callers in this
			// class reject blank input before calling.
			string retval = potentialInExpression.Trim();
			if (!string.IsNullOrEmpty(retval) && (null != requiredSymbolSets))
			{
				int startIdx;
				int endIdx;

				// '[' must be the first character: IndexOf('[') + 1 equals 1 only when it sits at
				// index 0, so "x[A]y", or a string with no '[', returns null.
				startIdx = retval.IndexOf('[') + 1;
				if (1 != startIdx)
					return null;
				// IndexOf(']') is -1 when the bracket is absent and 1 for "[]"; the check below
				// rejects both, so an empty symbol list is never accepted.
				endIdx = retval.IndexOf(']');
				if(1 >= endIdx)
					return null;

				// The caller's collection is cleared only once the bracket prefix is valid; on the
				// earlier null returns it is left untouched.
				requiredSymbolSets.Clear();
				// Example: "[Sym1,,Sym2] a + b" gives required "Sym1,,Sym2" and returns " a + b"
				// with its leading space kept; Sym1 and Sym2 are added because RemoveEmptyEntries
				// drops the empty piece, though spaces around names are not trimmed.
				string required = retval.Substring(startIdx, endIdx-startIdx);
				retval = retval.Substring(endIdx + 1);

				char[] delim = new char[] { ',' };
				string[] symbols = required.Split(delim, StringSplitOptions.RemoveEmptyEntries);
				requiredSymbolSets.AddRange(symbols);

				return retval;
			}
			// Null is also the result when the trimmed text is empty or requiredSymbolSets is
			// null.
			return null;
		}
		///-------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		static public bool EvaluateAsCriteria(string expressionName, string dgnlibName, [MarshalAs(UnmanagedType.U1)] bool defaultIfNotFound)
		{
			// Blank names, unresolved names, a null evaluator result and unconvertible results all
			// fall back to defaultIfNotFound.
			if (string.IsNullOrWhiteSpace(expressionName))
				return defaultIfNotFound;

			object result;
			StringCollection requiredSymbolSets = new StringCollection();
			string inlineExpr = NamedExpressionManager.GetInlineExpression(expressionName, requiredSymbolSets);
			if (!string.IsNullOrEmpty(inlineExpr))
			{
				result = NamedExpressionManager.EvaluateExpression(inlineExpr, null, requiredSymbolSets);
			}
			else
			{
				// Text that is not inline is treated as a stored expression name and looked up
				// with the caller's dgnlibName.
				var namedExpress = NamedExpressionManager.GetExpressionFromDgnlibFile(expressionName, dgnlibName, false);
				if (null == namedExpress)
					return defaultIfNotFound;

				result = NamedExpressionManager.EvaluateExpression(namedExpress.Expression, null, namedExpress.RequiredSymbolSets);
			}
			
			if (null == result)
				return defaultIfNotFound;

			// An exact Boolean result is returned as is; anything else goes through
			// Convert.ToBoolean, so the string "True" gives true and an int 0 gives false, while
			// "yes" throws FormatException and yields the default.
			if (typeof(System.Boolean) == result.GetType())
			{
				bool exprBoolVal = (bool)result;
				return exprBoolVal;
			}

			try
			{
				bool boolResult = System.Convert.ToBoolean(result);
				return boolResult;
			}
			catch (System.Exception) {}

			return defaultIfNotFound;
		}
		///-------------------------------------------------------------------------------------
		static public int EvaluateAsInt(string expressionName, string dgnlibName, Int32 defaultIfNotFound)
		{
			if (string.IsNullOrWhiteSpace(expressionName))
				return defaultIfNotFound;

			object result;
			StringCollection requiredSymbolSets = new StringCollection();
			string inlineExpr = NamedExpressionManager.GetInlineExpression(expressionName, requiredSymbolSets);
			if (!string.IsNullOrEmpty(inlineExpr))
			{
				result = NamedExpressionManager.EvaluateExpression(inlineExpr, null, requiredSymbolSets);
			}
			else
			{
				var namedExpress = NamedExpressionManager.GetExpressionFromDgnlibFile(expressionName, dgnlibName, false);
				if (null == namedExpress)
					return defaultIfNotFound;

				result = NamedExpressionManager.EvaluateExpression(namedExpress.Expression, null, namedExpress.RequiredSymbolSets);
			}

			if (null == result)
				return defaultIfNotFound;

			// Checks an exact Int32 first, then bool as 1 or 0, then Convert.ToInt32: a double 2.5
			// becomes 2 and 3.5 becomes 4 (round half to even), the string "12" becomes 12, and an
			// out-of-range or non-numeric value throws and yields defaultIfNotFound.
			if (typeof(Int32) == result.GetType())
			{
				return (Int32)result;
			}
			if (typeof(bool) == result.GetType())
			{
				bool boolResult = (bool)result;
				return boolResult ? 1 : 0;
			}
			try
			{
				int intResult = System.Convert.ToInt32(result);
				return intResult;
			}
			catch (System.Exception) {}

			return defaultIfNotFound;
		}
		///-------------------------------------------------------------------------------------
		static public void AddSymbolsProvider(IECSymbolProvider provider)
		{
			// Forwards to the global symbol provider manager; these symbol providers are kept
			// apart from this class's INamedExpressionProvider list.
			ECSymbolProviderManager.GlobalSymbolProviderManager.AddSymbolsProvider(provider);
		}
		///-------------------------------------------------------------------------------------
		static public void RemoveSymbolsProvider(string providerName)
		{
			ECSymbolProviderManager.GlobalSymbolProviderManager.RemoveSymbolsProvider(providerName);
		}
		///-------------------------------------------------------------------------------------
		static public string ReplaceExpressionsInString(string inputString)
		{
			// Blank input returns null rather than the input string.
			if (string.IsNullOrWhiteSpace(inputString))
				return null;

			MatchEvaluator matchEval = new MatchEvaluator(ExpressionReplacement);
			// Each {{...}} match is replaced by what ExpressionReplacement returns for it, and
			// text outside the braces is copied unchanged.
			return NamedExpressionManager.InlineExpressionRegex.Replace(inputString, matchEval);
		}
	}
}
