/*
 * Members the named expression and file history wrappers call that their files do not hold. Named expressions
 * and keywords are kept in the design file as XAttributes (NamedExpressionMajorID / KeywordMajorID) holding the
 * manager's own XML for them; the file history comes from the host's file-open dialog lists.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using Bentley.Ustn;
using Element = Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation
{
    /// <summary>Evaluates the expressions of named expressions.</summary>
    public interface IExpressionEvaluator
    {
        object EvaluateExpression(string expression, object contextObject, StringCollection requiredSymbolSets);
        object ProcessAssignmentExpression(string expression, object contextObject, StringCollection requiredSymbolSets);
    }

    /// <summary>A source of named expressions other than the design files.</summary>
    public interface INamedExpressionProvider
    {
        string Name { get; }
        NamedExpression GetExpressionByName(string name);
    }

    public partial class NamedExpression
    {
        private unsafe void LoadFromXAttribute(Element.XAttributeHandle* xAttr)
        {
            NamedExpressionXml.ReadExpression(Module1.mdlXAttr_getData(xAttr), out m_name, out m_label, out m_description, out m_expression, m_requiredSymbolSets, m_keywords);
        }
    }

    public partial class NamedExpressionKeyword
    {
        private unsafe void LoadFromXAttribute(Element.XAttributeHandle* xAttr)
        {
            NamedExpressionXml.ReadKeyword(Module1.mdlXAttr_getData(xAttr), out m_name, out m_label, out m_description, out m_iconName);
        }
    }

    /// <summary>
    /// Reads the XML a named expression or keyword is stored in (the elements the managers' Serialize methods write);
    /// both generations' expressions and keywords are stored alike.
    /// </summary>
    internal static class NamedExpressionXml
    {
        internal static void ReadExpression(string xml, out string name, out string label, out string description, out string expression,
                                            StringCollection requiredSymbolSets, StringCollection keywords)
        {
            XmlElement root = Read(xml, out name, out label, out description);
            expression = root.SelectSingleNode("Expression").InnerText;
            foreach (XmlNode symbolSet in root.SelectNodes("RequiredSymbolSets/SymbolSet"))
                requiredSymbolSets.Add(symbolSet.InnerText);
            foreach (XmlNode keyword in root.SelectNodes("Keywords/Keyword"))
                keywords.Add(keyword.InnerText);
        }

        internal static void ReadKeyword(string xml, out string name, out string label, out string description, out string iconName)
        {
            iconName = Read(xml, out name, out label, out description).SelectSingleNode("IconName").InnerText;
        }

        static XmlElement Read(string xml, out string name, out string label, out string description)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlElement root = document.DocumentElement;
            name = root.SelectSingleNode("Name").InnerText;
            label = root.SelectSingleNode("Label").InnerText;
            description = root.SelectSingleNode("Description").InnerText;
            return root;
        }
    }

    public partial class NamedExpressionManager
    {
        static public unsafe NamedExpression GetExpressionByName(string name)
        {
            return GetExpressionByNameAndDgnFile(name, (DgnFile*)DgnFileSupport.GetMasterDgnFileObj(), false);
        }

        /// <summary>The expression of that name in the file, else (unless the search is limited to the file) from the providers.</summary>
        static public unsafe NamedExpression GetExpressionByNameAndDgnFile(string name, DgnFile* dgnFile, bool limitSearchToPreferredFile)
        {
            for (Element.XAttributeHandle* xAttr = Module1.mdlXAttr_findFirst(dgnFile, NamedExpressionMajorID); null != xAttr; xAttr = Module1.mdlXAttr_findNext(xAttr))
            {
                NamedExpression expression = new NamedExpression(xAttr);
                if (String.Equals(expression.Name, name, StringComparison.CurrentCultureIgnoreCase))
                    return expression;
            }
            return limitSearchToPreferredFile ? null : GetExpressionFromProvider(name);
        }

        static unsafe int Save(NamedExpression expression, DgnFile* dgnFile)
        {
            StringWriter text = new StringWriter();
            SerializeExpression(new XmlTextWriter(text), expression);
            return Save(dgnFile, NamedExpressionMajorID, expression.Name, text.ToString(), xAttr => new NamedExpression(xAttr).Name);
        }

        static unsafe int Save(NamedExpressionKeyword keyword, DgnFile* dgnFile)
        {
            StringWriter text = new StringWriter();
            SerializeKeyword(new XmlTextWriter(text), keyword);
            return Save(dgnFile, KeywordMajorID, keyword.Name, text.ToString(), xAttr => new NamedExpressionKeyword(xAttr).Name);
        }

        unsafe delegate string NameOf(Element.XAttributeHandle* xAttr);

        /// <summary>Replaces the XAttribute holding an item of that name, else adds one.</summary>
        static unsafe int Save(DgnFile* dgnFile, ushort majorID, string name, string data, NameOf nameOf)
        {
            for (Element.XAttributeHandle* xAttr = Module1.mdlXAttr_findFirst(dgnFile, majorID); null != xAttr; xAttr = Module1.mdlXAttr_findNext(xAttr))
                if (String.Equals(nameOf(xAttr), name, StringComparison.CurrentCultureIgnoreCase))
                    return Module1.mdlXAttr_replace(xAttr, data);
            return Module1.mdlXAttr_add(dgnFile, majorID, data);
        }
    }

    public partial class FileAccessHistory
    {
        private unsafe void Initialize(uint fileTypeResourceId)
        {
            defaultfileinfo* info = Module1.mdlDialog_getDefaultFileInfo(fileTypeResourceId);
            m_recentFiles = new RecentFiles(info);
            m_recentFolders = new RecentFolders(info);
            m_recentFilters = new RecentFilters(info);
            m_recentLogicals = new RecentLogicals(info);
        }
    }
}
