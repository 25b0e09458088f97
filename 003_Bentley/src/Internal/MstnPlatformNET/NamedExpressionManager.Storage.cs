/*
 * The named expression members the manager's file calls that it does not hold: expressions and
 * keywords are kept in a design file as XAttributes (major ids 22625 and 22627, one per name) whose
 * text is the XML that SerializeExpression / SerializeKeyword write; lookups search the preferred
 * file, then the master file and the registered providers; inline {{...}} expressions in text are
 * replaced by their values.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class NamedExpressionManager
    {
        const ushort ExpressionMajorId = 22625;
        const ushort KeywordMajorId = 22627;
        const int ERROR = 32768;

        static unsafe int Save (NamedExpression expression, Bentley.DgnFile* file)
        {
            if (0 != mdlDgnFileObj_checkRights (file, 2, 0))
                return ERROR;
            StringWriter text = new StringWriter ();
            using (XmlTextWriter writer = new XmlTextWriter (text))
                SerializeExpression (writer, expression);
            return Module1.mdlXAttribute_writeText (file, ExpressionMajorId, expression.Name, text.ToString ());
        }

        static unsafe int Save (NamedExpressionKeyword keyword, Bentley.DgnFile* file)
        {
            if (0 != mdlDgnFileObj_checkRights (file, 2, 0))
                return ERROR;
            StringWriter text = new StringWriter ();
            using (XmlTextWriter writer = new XmlTextWriter (text))
                SerializeKeyword (writer, keyword);
            return Module1.mdlXAttribute_writeText (file, KeywordMajorId, keyword.Name, text.ToString ());
        }

        /// <summary>The expression of that name in the file, else (unless limited to it) in the master file or a provider.</summary>
        static unsafe NamedExpression GetExpressionByNameAndDgnFile (string name, Bentley.DgnFile* file, bool limitSearchToPreferredFile)
        {
            Bentley.DgnPlatform.XAttributeHandle* xAttr = Module1.mdlXAttribute_find (file, ExpressionMajorId, name);
            if (null != xAttr)
                return new NamedExpression (xAttr);
            return limitSearchToPreferredFile ? null : GetExpressionFromDgnlibFile (name, null, false);
        }

        /// <summary>The expression of that name in the master file, else from a provider.</summary>
        public static NamedExpression GetExpressionByName (string name)
        {
            return GetExpressionFromDgnlibFile (name, null, false);
        }

        /// <summary>The expression of that name in the master file (the stand-in's DGN libraries hold none), else from a provider.</summary>
        public static unsafe NamedExpression GetExpressionFromDgnlibFile (string name, string dgnlibName, bool limitSearchToDgnlib)
        {
            Bentley.DgnPlatform.XAttributeHandle* xAttr = Module1.mdlXAttribute_find (mdlDgnFileObj_getMasterFile (), ExpressionMajorId, name);
            if (null != xAttr)
                return new NamedExpression (xAttr);
            return limitSearchToDgnlib ? null : GetExpressionFromProvider (name);
        }

        static string ExpressionReplacement (Match match)
        {
            string text = match.Groups[1].Value;
            StringCollection requiredSymbolSets = new StringCollection ();
            string inlineExpr = GetInlineExpression (text, requiredSymbolSets);
            object result = null;
            if (!string.IsNullOrEmpty (inlineExpr))
                result = EvaluateExpression (inlineExpr, null, requiredSymbolSets);
            else
            {
                NamedExpression named = GetExpressionFromDgnlibFile (text.Trim (), null, false);
                if (null != named)
                    result = EvaluateExpression (named.Expression, null, named.RequiredSymbolSets);
            }
            return null == result ? match.Value : result.ToString ();
        }
    }

    public partial class NamedExpression
    {
        unsafe void LoadFromXAttribute (Bentley.DgnPlatform.XAttributeHandle* xAttr)
        {
            Bentley.Internal.MicroStation.NamedExpressionXml.ReadExpression (Module1.mdlXAttribute_getText (xAttr), out m_name, out m_label, out m_description,
                                                                             out m_expression, m_requiredSymbolSets, m_keywords);
        }
    }

    public partial class NamedExpressionKeyword
    {
        unsafe void LoadFromXAttribute (Bentley.DgnPlatform.XAttributeHandle* xAttr)
        {
            Bentley.Internal.MicroStation.NamedExpressionXml.ReadKeyword (Module1.mdlXAttribute_getText (xAttr), out m_name, out m_label, out m_description, out m_iconName);
        }
    }
}
