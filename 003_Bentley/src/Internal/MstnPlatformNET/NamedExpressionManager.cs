/*
 * Stores, loads and evaluates named formulas and their keywords for design files. A
 * NamedExpression holds a name, label, description, formula text, required symbol set names and
 * keywords. NamedExpressionManager is a lazily created singleton that holds one pluggable
 * evaluator and an ordered list of named-expression providers. Its static methods read and write
 * expressions and keywords as XML and save them to the master file or a given file. They also turn
 * a string into a result: either an inline "[Sets]formula" form or the name of a stored
 * expression, then convert the evaluator's object to bool or int. ActiveLockSymbols exposes the
 * current lock states as static methods and publishes them as symbols under an "ActiveLock"
 * namespace.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using Interop = System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;

using System.Xml;
using System.ComponentModel;
using System.Linq;
using System.Security.AccessControl;

//  for expression processing
using System.Text.RegularExpressions;
using Bentley.ECObjects.Expressions;

// Native DgnPlatform types - DgnFile, XAttributeHandle, DgnFileFormatType
using Bentley.DgnPlatform;

// Access lock state
using Bentley.MstnPlatformNET;

using System.IO;

namespace Bentley.Internal.MstnPlatformNET
    {
    public partial class NamedExpression
        {
        private string m_name;
        private string m_label;
        private string m_description;
        private string m_expression;
        /// <summary>
        /// Names of the symbol sets the evaluator must load for this formula; they are passed with
        /// Expression to the evaluator by the manager's evaluation methods.
        /// </summary>
        private StringCollection m_requiredSymbolSets;
        private StringCollection m_keywords;

        public string Name { get { return m_name; } set { m_name = value; } }

        /// <summary>
        /// Falls back to Name only when no label was ever assigned (null); an empty-string label,
        /// as set by the XAttribute constructor or an XML load without a Label node, is returned as
        /// empty.
        /// </summary>
        public string Label { get { return (null == m_label) ? m_name : m_label; } set { m_label = value; } }

        public string Description { get { return m_description; } set { m_description = value; } }

        public string Expression { get { return m_expression; } set { m_expression = value; } }

        /// <summary>
        /// Returns the object's own collection, so callers that add or remove keywords change this
        /// expression directly; the same holds for RequiredSymbolSets.
        /// </summary>
        public StringCollection Keywords { get { return m_keywords; } }

        public StringCollection RequiredSymbolSets { get { return m_requiredSymbolSets; } }

        public override string ToString()
            {
            return Label;
            }


        /// <summary>
        /// Sets every string except the name to empty and creates both collections before
        /// LoadFromXAttribute runs, so any field the load leaves alone still holds a usable value.
        /// </summary>
        internal unsafe NamedExpression(XAttributeHandle* xAttr)
            {
            m_description = string.Empty;
            m_expression = string.Empty;
            m_label = string.Empty;
            m_requiredSymbolSets = new StringCollection();
            m_keywords = new StringCollection();
            LoadFromXAttribute(xAttr);
            }

        /// <summary>
        /// Null string arguments leave the matching field unassigned (null), so Label then falls
        /// back to Name; both lists are copied element by element, so later changes to the caller's
        /// collections do not reach this object.
        /// </summary>
        public NamedExpression(string name, string label, string description, string expression, StringCollection requiredSymbolSets, StringCollection keyWords)
            {
            if (null != name)
                m_name = name;

            if (null != label)
                m_label = label;

            if (null != description)
                m_description = description;

            if (null != expression)
                m_expression = expression;

            m_requiredSymbolSets = new StringCollection();

            if (null != requiredSymbolSets)
                {
                //  Make our own copy of the required symbol sets list
                foreach (string symbolSetName in requiredSymbolSets)
                    m_requiredSymbolSets.Add(symbolSetName);
                
                }

            m_keywords = new StringCollection();
            if (null != keyWords)
                {
                //  Make our own copy of the keywords list
                foreach (var keyWord in keyWords)
                    m_keywords.Add(keyWord);
                }

            GC.KeepAlive(this);
            }

        /// <summary>
        /// Uses the name as the label too, turns null description or expression into empty strings,
        /// copies the symbol sets and always starts with no keywords.
        /// </summary>
        public NamedExpression(string name, string description, string expression, StringCollection requiredSymbolSets)
            {
            if (null != name)
                {
                m_name = name;
                m_label = name;

                }

            if (null != description)
                m_description = description;
            else
                m_description = string.Empty;

            if (null != expression)
                m_expression = expression;
            else
                m_expression = string.Empty;

            m_requiredSymbolSets = new StringCollection();

            if (null != requiredSymbolSets)
                {
                //  Make our own copy of the required symbol sets list
                foreach (string symbolSetName in requiredSymbolSets)
                    m_requiredSymbolSets.Add(symbolSetName);

                }

            m_keywords = new StringCollection();
            }

        /// <summary>
        /// Leaves m_label null, so Label reports the empty Name until a label is assigned.
        /// </summary>
        public NamedExpression()
            {
            m_name = string.Empty;
            m_description = string.Empty;
            m_expression = string.Empty;
            m_requiredSymbolSets = new StringCollection();
            m_keywords = new StringCollection();
            }




        }



    // ---------------------------------------------------------------------------------------------------------------------
    public partial class NamedExpressionManager
        {
        #region Fields
        /// <summary>
        /// Single shared manager, created on first use of Instance; every static method below goes
        /// through it.
        /// </summary>
        static NamedExpressionManager   s_NamedExpressionManager = null;
        /// <summary>
        /// Built once on first use of InlineExpressionRegex and reused for every string
        /// replacement.
        /// </summary>
        static Regex                    s_inlineExpressionRegex = null;

        /// <summary>
        /// Stays null until ExpressionEvaluator is assigned; while it is null every evaluation and
        /// assignment call returns null.
        /// </summary>
        IExpressionEvaluator       m_ExpressionEvaluator;
        /// <summary>
        /// Providers in registration order; GetExpressionFromProvider asks them in this order.
        /// </summary>
        List<INamedExpressionProvider> m_NamedExpressionProviders;

        NamedExpressionManager () 
            {
            m_ExpressionEvaluator = null;
            m_NamedExpressionProviders = new List<INamedExpressionProvider> ();
            }

        #endregion
        #region NamedExpressionManager Singleton, InlineExpressionRegex and Accessors


        /// <summary>
        /// Creates the manager on first access, with no evaluator and an empty provider list.
        /// </summary>
        public static NamedExpressionManager Instance
            {
            get
                {
                if (null == s_NamedExpressionManager)
                    s_NamedExpressionManager = new NamedExpressionManager ();

                return s_NamedExpressionManager;
                }
            }
        public static Regex InlineExpressionRegex
            {
            get { 
                if (null == s_inlineExpressionRegex)
                    s_inlineExpressionRegex = new Regex (@"\{\{([^{]+)\}\}");

                return s_inlineExpressionRegex;
                }
            }

        /// <summary>
        /// Hands out the manager's own list, so providers added through it bypass the
        /// duplicate-name check in AddExpressionProvider.
        /// </summary>
        public static List<INamedExpressionProvider> NamedExpressionProviders
            {
            get
                {
                return Instance.m_NamedExpressionProviders;
                }
            }

        /// <summary>
        /// Asks each provider in registration order and returns the first non-null result; returns
        /// null when no provider knows the name or none is registered.
        /// </summary>
        public static NamedExpression GetExpressionFromProvider (string name)
            {
            foreach (INamedExpressionProvider provider in Instance.m_NamedExpressionProviders)
                {
                NamedExpression expression = provider.GetExpressionByName (name);
                if (null != expression)
                    return expression;
                }

            return null;
            }

        /// <summary>
        /// Provider names are compared case-insensitively under the current culture, so "Local" and
        /// "LOCAL" clash; a clashing provider is not added and false is returned.
        /// </summary>
        public static bool AddExpressionProvider (INamedExpressionProvider provider)
            {
            foreach (var namedExpressionProvider in Instance.m_NamedExpressionProviders)
                {
                if (string.Equals (namedExpressionProvider.Name, provider.Name, StringComparison.CurrentCultureIgnoreCase))
                    return false;
                }

            Instance.m_NamedExpressionProviders.Add (provider);
            return true;
            }

        /// <summary>
        /// Removes only the first provider whose name matches case-insensitively and returns true,
        /// or false when none matches.
        /// </summary>
        public static bool RemoveExpressionProvider (string providersName)
            {
            foreach (var namedExpressionProvider in Instance.m_NamedExpressionProviders)
                {
                if (string.Equals (namedExpressionProvider.Name, providersName, StringComparison.CurrentCultureIgnoreCase))
                    {
                    Instance.m_NamedExpressionProviders.Remove (namedExpressionProvider);
                    // Returning right after Remove keeps the foreach from stepping on in the
                    // changed list, which would throw InvalidOperationException.
                    return true;
                    }
                }

            return false;
            }

        #endregion

        #region Expression Evaluator Interface
        /// <summary>
        /// Whole-manager setting: assigning null turns off evaluation everywhere, and
        /// EvaluateAsCriteria and EvaluateAsInt then fall back to their defaults.
        /// </summary>
        public static IExpressionEvaluator ExpressionEvaluator
            {
            get
                {
                return Instance.m_ExpressionEvaluator;
                }
            set
                {
                Instance.m_ExpressionEvaluator = value;
                }
            }

        /// <summary>
        /// Returns null when no evaluator is set; otherwise whatever the evaluator returns for this
        /// formula, context and symbol sets.
        /// </summary>
        public static object EvaluateExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
            {
            if (null == Instance.m_ExpressionEvaluator)
                return null;

            return Instance.m_ExpressionEvaluator.EvaluateExpression (expression, contextObject, requiredSymbolSets);
            }

        /// <summary>
        /// Runs an assignment given either inline as "[Set1,Set2]formula" or as the name of a
        /// stored expression; true means the evaluator returned a non-null object, so with no
        /// evaluator set the result is always false.
        /// </summary>
        public static bool ProcessAssignmentExpression (string expression)
            {
            if (string.IsNullOrWhiteSpace (expression))
                return false;

            StringCollection ss = new StringCollection ();
            // Fills ss with the bracketed set names and returns the text after ']'; null or empty
            // means the string is not in inline form.
            string expressionString = GetInlineExpression (expression, ss);
            object o;
            if (!string.IsNullOrEmpty (expressionString))
                {
                o = ProcessAssignmentExpression (expressionString, null, ss);
                }
            else
                {
                // Not an inline expression, so look for a named expression in a dgnlib using the
                // expression argument string as its name.
                NamedExpression exp = GetExpressionFromDgnlibFile (expression, null, false);
                if (null == exp)
                    return false;

                StringCollection requiredSymbolSets = exp.RequiredSymbolSets;
                o = ProcessAssignmentExpression (exp.Expression, null, requiredSymbolSets);
                }

            // Only null counts as failure; any returned object, including false or zero, gives
            // true.
            return (null != o);
            }


        /// <summary>
        /// Returns null when no evaluator is set; otherwise the evaluator's result for the
        /// assignment.
        /// </summary>
        public static object ProcessAssignmentExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
            {
            if (null == Instance.m_ExpressionEvaluator)
                return null;

            return Instance.m_ExpressionEvaluator.ProcessAssignmentExpression (expression, contextObject, requiredSymbolSets);
            }
        #endregion


        #region Native Access to Named expressions


        /// <summary>
        ///  Search named expressions by name.
        /// </summary>
        /// <param name="name">Name string of the expression to retrieve.</param>
        /// <param name="preferredDgnFileObjPtr">DgnFile object pointer.  Specific location to search before other locations</param>
        /// <param name="limitSearchToPreferredFile">If true, search only the designated DgnFile object</param>
        /// <returns>Named Expression or null</returns>
        public static unsafe NamedExpression GetExpressionByNameAndFilePtr (string name, IntPtr preferredDgnFileObjPtr, bool limitSearchToPreferredFile)
            {
            // Null or empty names give null before the pointer is touched.
            if (string.IsNullOrEmpty (name))
                return null;

            // The IntPtr is reinterpreted as a native DgnFile pointer; no check of its value is
            // made here.
            DgnFile* dgnFileObjPtr = (DgnFile*) preferredDgnFileObjPtr.ToPointer ();

            return GetExpressionByNameAndDgnFile (name, dgnFileObjPtr, limitSearchToPreferredFile);
            }


        /// <summary>
        /// Saves into whatever DgnWinapp.GetMasterFile returns and passes Save's status back
        /// unchanged; the keyword overload below does the same.
        /// </summary>
        public static unsafe int SaveToMasterFile (NamedExpression expression)
            {
            DgnFile*  masterFilePtr = DgnWinapp.GetMasterFile ();
            return Save (expression, masterFilePtr);
            }
        public static unsafe int SaveToMasterFile (NamedExpressionKeyword keyword)
            {
            DgnFile*  masterFilePtr = DgnWinapp.GetMasterFile ();
            return Save (keyword, masterFilePtr);
            }

        public static unsafe int SaveToFile (NamedExpression expression, IDgnFileObject dgnFileObj)
            {
            // The target comes from the file object's DgnFileIntPtr, converted to a native pointer
            // like the master-file variants.
            DgnFile* ptr = (DgnFile*)dgnFileObj.DgnFileIntPtr.ToPointer ();
            return Save (expression, ptr);
            }
        public static unsafe int SaveToFile (NamedExpressionKeyword keyword, IDgnFileObject dgnFileObj)
            {
            DgnFile* ptr = (DgnFile*) dgnFileObj.DgnFileIntPtr.ToPointer ();
            return Save (keyword, ptr);
            }

        #endregion
        #region Serialization methods

        /// <summary>
        /// Reads every "NamedExpression" child of the node at parentNodePath (an XPath) and saves
        /// each one to the master file, giving the same element layout SerializeExpression writes.
        /// </summary>
        public static int LoadExpressionFromXML (XmlDocument xmlDoc, string parentNodePath)
            {
            int status = 0;
            try
                {
                XmlNode parentNode = xmlDoc.SelectSingleNode (parentNodePath);
                if (null == parentNode)
                    return 0x8000;    //  node not found

                foreach (XmlNode expressionNode in parentNode.SelectNodes ("NamedExpression"))
                    {
                    string name = string.Empty;
                    string label = null;
                    string description = string.Empty;
                    string expression = string.Empty;
                    StringCollection requiredSymbolSets = new StringCollection ();
                    StringCollection keywords = new StringCollection ();

                    XmlNode nameNode = expressionNode.SelectSingleNode ("Name");
                    XmlNode expressionNode2 = expressionNode.SelectSingleNode ("Expression");

                    // Entries without both Name and Expression are skipped silently; Description,
                    // symbol sets and keywords are optional and default to empty, Label to the name.
                    if ((null != nameNode) && (null != expressionNode2))
                        {

                        name = nameNode.InnerText;
                        expression = expressionNode2.InnerText;

                        //  Require a Name and an Expression
                        XmlNode node = null;

                        node = expressionNode.SelectSingleNode ("Description");
                        if (null != node)
                            description = node.InnerText;

                        // A missing Label leaves null, so the loaded expression shows its name.
                        node = expressionNode.SelectSingleNode ("Label");
                        if (null != node)
                            label = node.InnerText;

                        node = expressionNode.SelectSingleNode ("RequiredSymbolSets");
                        if (null != node)
                            {
                            foreach (XmlNode symbolNode in node.SelectNodes ("SymbolSet"))
                                requiredSymbolSets.Add (symbolNode.InnerText);
                            }

                        node = expressionNode.SelectSingleNode ("Keywords");
                        if (null != node)
                            {
                            foreach (XmlNode keywordNode in node.SelectNodes ("Keyword"))
                                keywords.Add (keywordNode.InnerText);
                            }

                        // A failed save makes the returned status an error.
                        if (0 != SaveToMasterFile (new NamedExpression (name, label, description, expression, requiredSymbolSets, keywords)))
                            status = 0x8000;
                        }
                    }
                }
            catch (System.IO.IOException)
                {
                // Only IOException is caught; other exceptions thrown while selecting nodes reach
                // the caller.
                return 0x8000;    //  could not load from the file
                }

            return status;
            }

        /// <summary>
        /// Writes one "NamedExpression" element with Name, Label, Description and Expression
        /// children, then RequiredSymbolSets and Keywords containers; LoadExpressionFromXML reads
        /// this layout back.
        /// </summary>
        public static void SerializeExpression (XmlTextWriter writer, NamedExpression expression)
            {
            writer.WriteStartElement ("NamedExpression");

            //------------------------------------------------
            //  Serialize the expression itself

            string name = expression.Name;
            writer.WriteElementString ("Name", name);

            // Writes the Label property, so an expression with no explicit label is saved with its
            // name as the label and reloads with that label set.
            string label = expression.Label;
            writer.WriteElementString ("Label", label);

            string description = expression.Description;
            writer.WriteElementString ("Description", description);

            string expressionString = expression.Expression;
            writer.WriteElementString ("Expression", expressionString);

            //------------------------------------------------
            //  Symbol Sets required by the expression
            writer.WriteStartElement ("RequiredSymbolSets");

            // The container element is written even when there are no symbol sets, giving an empty
            // RequiredSymbolSets element; Keywords below behaves the same.
            foreach (var symbolSetName in expression.RequiredSymbolSets)
                {
                writer.WriteElementString ("SymbolSet", symbolSetName);
                }

            writer.WriteEndElement ();
            //------------------------------------------------
            //  Keywords (Filters)
            writer.WriteStartElement ("Keywords");

            foreach (string keyword in expression.Keywords)
                {
                writer.WriteElementString ("Keyword", keyword);
                }

            writer.WriteEndElement ();
            //------------------------------------------------

            writer.WriteEndElement ();
            }
        #endregion

        #region Serializing Keywords (NamedExpressionKeywords)

        /// <summary>
        /// Reads every "Keyword" child of the node at parentNodePath and saves each to the master
        /// file; same return codes and exception handling as LoadExpressionFromXML.
        /// </summary>
        public static int LoadKeywordsFromXML (XmlDocument xmlDoc, string parentNodePath)
            {
            int status = 0;
            try
                {
                XmlNode parentNode = xmlDoc.SelectSingleNode (parentNodePath);
                if (null == parentNode)
                    return 0x8000;    //  node not found

                foreach (XmlNode keywordNode in parentNode.SelectNodes ("Keyword"))
                    {
                    string name = string.Empty;
                    string label = string.Empty;
                    string description = string.Empty;
                    string iconName = string.Empty;

                    XmlNode nameNode = keywordNode.SelectSingleNode ("Name");

                    // Name is the only required child; Label, Description and IconName default to
                    // empty strings when absent.
                    if (null != nameNode)
                        //  Require a Name
                        {
                        name = nameNode.InnerText;

                        XmlNode node = null;
                        node = keywordNode.SelectSingleNode ("Label");
                        if (null != node)
                            label = node.InnerText;

                        node = keywordNode.SelectSingleNode ("Description");
                        if (null != node)
                            description = node.InnerText;

                        node = keywordNode.SelectSingleNode ("IconName");
                        if (null != node)
                            iconName = node.InnerText;

                        // A failed save makes the returned status an error, as for expressions.
                        if (0 != SaveToMasterFile (new NamedExpressionKeyword (name, label, description, iconName)))
                            status = 0x8000;
                        }


                    }
                }
            catch (System.IO.IOException)
                {
                return 0x8000;    //  could not load from the file
                }

            return status;
            }

        /// <summary>
        /// Writes one "Keyword" element with Name, Label, Description and IconName children, the
        /// layout LoadKeywordsFromXML expects.
        /// </summary>
        public static void SerializeKeyword (XmlTextWriter writer, NamedExpressionKeyword keyword)
            {
            writer.WriteStartElement ("Keyword");

            //------------------------------------------------
            //  Serialize the keyword itself

            string name = keyword.Name;
            writer.WriteElementString ("Name", name);

            string label = keyword.Label;
            writer.WriteElementString ("Label", label);

            string description = keyword.Description;
            writer.WriteElementString ("Description", description);

            string iconName = keyword.IconName;
            writer.WriteElementString ("IconName", iconName);

            //------------------------------------------------
            
            writer.WriteEndElement ();
            }

        #endregion

        /// <summary>
        /// A zero pointer selects the master file; true only when mdlDgnFileObj_checkRights returns
        /// 0 for that file, with messages sent to the error list.
        /// </summary>
        public static unsafe bool AllowExpressionExports (IntPtr dgnFileObjPtr)
            {
            DgnFile* target = (DgnFile*) ((dgnFileObjPtr == (IntPtr) 0) ? DgnWinapp.GetMasterFile () : dgnFileObjPtr.ToPointer());
            return mdlDgnFileObj_checkRights (target, 2, MessageDestination.ErrorList) == 0;
            }

        public static unsafe bool FileSupportsNamedExpressions (IntPtr dgnFileObjPtr)
            {
            DgnFile* target = (DgnFile*) ((dgnFileObjPtr == (IntPtr) 0) ? DgnWinapp.GetMasterFile () : dgnFileObjPtr.ToPointer());
            // Only the format values 2 and 3 return true; every other format returns false.
            var formatType = GetDgnFileFormat (target);
            switch (formatType)
                {
                case (DgnFileFormatType) 2:
                case (DgnFileFormatType) 3:
                    return true;
                default:
                    return false;
                    }
            }

        /// <summary>
        /// True only for this one major ID; IsNamedExpressionXAttributes below tests a different
        /// single ID the same way.
        /// </summary>
        public static bool IsKeywordXAttributes (ushort majorID)
            {
            return 0x5863 == majorID;
            }

        public static bool IsNamedExpressionXAttributes (ushort majorID)
            {
            return 0x5861 == majorID;
            }

        /// <summary>
        /// Splits "[Set1,Set2]formula" into set names and formula text. E.g. "[A,B]x&gt;1" puts A
        /// and B into requiredSymbolSets and returns "x&gt;1". Returns null when the trimmed text
        /// is empty, requiredSymbolSets is null, the text does not start with '[', or ']' is
        /// missing or at index 1.
        /// </summary>
        public static string GetInlineExpression (string potentialInExpression, StringCollection requiredSymbolSets)
            {
            // Trim is called before any check, so callers reject null first;
            // ProcessAssignmentExpression, EvaluateAsCriteria and EvaluateAsInt all test for null
            // or whitespace beforehand.
            string expression = potentialInExpression.Trim ();

            if ((!string.IsNullOrEmpty (expression)) && (null != requiredSymbolSets))
                {
                if (0 == expression.IndexOf ('[', 0))
                    {
                    int offsetToInExpression = expression.IndexOf (']', 0);

                    // Requiring ']' after index 1 means "[]x" is not inline (null is returned)
                    // while "[A]x" is.
                    if (offsetToInExpression > 1)
                        {
                        // The caller's collection is cleared only once the inline form is
                        // confirmed, so non-inline input leaves it untouched.
                        requiredSymbolSets.Clear ();
                        string symbolString = expression.Substring (1, offsetToInExpression - 1);

                        // The remainder is not trimmed again, and "[A]" returns an empty string,
                        // which callers treat like null and so look the whole text up as a name.
                        expression = expression.Substring (offsetToInExpression + 1);

                        char[] delimiter = { ',' };
                        // Empty entries are dropped, so "[A,,B]" gives A and B; spaces around
                        // names are kept, so "[A, B]" gives "A" and " B".
                        string[] symbolsArray = symbolString.Split (delimiter, StringSplitOptions.RemoveEmptyEntries);
                        requiredSymbolSets.AddRange (symbolsArray);
                        return expression;
                        }
                    }
                }

            return null;
            }


        /// <summary>
        /// Evaluates inline or named formulas as true/false; defaultIfNotFound is returned for
        /// blank input, an unknown name, no evaluator or a null result, and when the result cannot
        /// be converted.
        /// </summary>
        public static bool EvaluateAsCriteria (string expressionName, string dgnlibName, bool defaultIfNotFound)
            {
            if (string.IsNullOrWhiteSpace (expressionName))
                return defaultIfNotFound;

            object returnObj;
            NamedExpression exp;
            string expressionString;
            StringCollection requiredSymbolSets = new StringCollection ();

            expressionString = GetInlineExpression (expressionName, requiredSymbolSets);

            if (!string.IsNullOrEmpty (expressionString))
                {
                returnObj = EvaluateExpression (expressionString, null, requiredSymbolSets);
                }
            else
                {
                // dgnlibName and false are passed to the lookup unchanged; no search order is
                // applied here.
                exp = GetExpressionFromDgnlibFile (expressionName, dgnlibName, false);
                if (null == exp)
                    return defaultIfNotFound;

                StringCollection requiredSymbolSets2 = exp.RequiredSymbolSets;

                returnObj = EvaluateExpression (exp.Expression, null, requiredSymbolSets2);
                }

            if (null == returnObj)
                return defaultIfNotFound;

            // If the expression evaluates to a boolean the just return the boolean value directly
            Type boolType = typeof(bool);
            // Exact bool results are returned directly; anything else goes through
            // Convert.ToBoolean.
            if (returnObj.GetType () == boolType)
                {
                bool result = (bool) returnObj;
                return result;
                }

            try
                {
                // Numbers become true when nonzero (5 gives true, 0.0 gives false); strings must
                // read "True" or "False" in any case, so "1" or "yes" throws FormatException,
                // which is caught and gives the default.
                bool returnBool = Convert.ToBoolean (returnObj);
                return returnBool;
                }
            catch (System.Exception)
                {
                }

            return defaultIfNotFound;
            }


        /// <summary>
        /// Same lookup and default rules as EvaluateAsCriteria, but the result is converted to a
        /// 32-bit integer.
        /// </summary>
        public static int EvaluateAsInt (string expressionName, string dgnlibName, int defaultIfNotFound)
            {
            if (string.IsNullOrWhiteSpace (expressionName))
                return defaultIfNotFound;

            object returnObj;
            NamedExpression exp;
            string expressionString;
            StringCollection requiredSymbolSets = new StringCollection ();

            expressionString = GetInlineExpression (expressionName, requiredSymbolSets);

            if (!string.IsNullOrEmpty (expressionString))
                {
                returnObj = EvaluateExpression (expressionString, null, requiredSymbolSets);
                }
            else
                {
                exp = GetExpressionFromDgnlibFile (expressionName, dgnlibName, false);
                if (null == exp)
                    return defaultIfNotFound;

                StringCollection requiredSymbolSets2 = exp.RequiredSymbolSets;

                returnObj = EvaluateExpression (exp.Expression, null, requiredSymbolSets2);
                }

            if (null == returnObj)
                return defaultIfNotFound;

            // If the expression evaluates to an 32 bit integer th just return the integer value directly

            Type integerType = typeof(int);
            Type boolType = typeof(bool);

            // An exact int is returned as is; a bool maps to 1 or 0, so a true criterion gives 1.
            if (returnObj.GetType () == integerType)
                {
                return (int) returnObj;
                }
            if (returnObj.GetType () == boolType)
                {
                bool returnBool = (bool) returnObj;
                return (returnBool) ? 1 : 0;
                }

            try
                {
                // Convert.ToInt32 rounds doubles to the nearest even integer (2.5 gives 2, 3.5
                // gives 4) and parses numeric strings ("12" gives 12); overflow or bad text
                // throws, which is caught and gives the default.
                int returnInt = Convert.ToInt32 (returnObj);
                return returnInt;
                }
            catch (System.Exception)
                {
                }

            return defaultIfNotFound;
            }



        /// <summary>
        /// Registers with the global symbol provider manager, not with this manager's provider
        /// list, so it affects every context that uses the global provider manager.
        /// </summary>
        public static void AddSymbolsProvider (IECSymbolProvider provider)
            {
            ECSymbolProviderManager.GlobalSymbolProviderManager.AddSymbolsProvider (provider);
            }


        public static void RemoveSymbolsProvider (string providerName)
            {
            ECSymbolProviderManager.GlobalSymbolProviderManager.RemoveSymbolsProvider (providerName);
            }

        /// <summary>
        /// Returns null for null or whitespace input; otherwise every "{{...}}" region matched by
        /// InlineExpressionRegex is replaced by what ExpressionReplacement returns for it.
        /// </summary>
        public static string ReplaceExpressionsInString (string inputString)
            {
            if (string.IsNullOrWhiteSpace (inputString))
                return null;

            MatchEvaluator evaluatorMethod = new MatchEvaluator (ExpressionReplacement);
            return InlineExpressionRegex.Replace (inputString, evaluatorMethod);
            }
        }


    //-------------------------------------------------------------------------------------------------------
    public class ActiveLockSymbols
        {

        /// <summary>
        /// Each method reports one current lock state for use as a formula symbol; PublishSymbols
        /// binds to these methods by name.
        /// </summary>
        public static bool AxisLockEnabled ()
            {
            return Locks.AxisLockEnabled;
            }
        public static bool AssociationLockEnabled ()
            {
            return Locks.AssociationLockEnabled;
            }
        public static bool AnnotationScaleLockEnabled ()
            {
            return Locks.AnnotationScaleLockEnabled;
            }
        public static bool GraphicGroupLockEnabled ()
            {
            return Locks.GraphicGroupLockEnabled;
            }
        public static bool ConstructionPlaneLockEnabled ()
            {
            return Locks.ConstructionPlaneLockEnabled;
            }
        public static bool ShowAllAnnotationScaleLockEnabled ()
            {
            return Locks.ShowAllAnnotationScaleLockEnabled;
            }
        public static bool ConstructionSnapLockEnabled ()
            {
            return Locks.ConstructionSnapLockEnabled;
            }
        public static bool SnapLockEnabled ()
            {
            return Locks.SnapLockEnabled;
            }
        public static bool TextNodeLockEnabled ()
            {
            return Locks.TextNodeLockEnabled;
            }
        public static bool UnitLockEnabled ()
            {
            return Locks.UnitLockEnabled;
            }
        public static bool GridLockEnabled ()
            {
            return Locks.GridLockEnabled;
            }
        public static bool IsometricLockEnabled ()
            {
            return Locks.IsometricLockEnabled;
            }
        public static bool LevelLockEnabled ()
            {
            return Locks.LevelLockEnabled;
            }
        public static bool AngleLockEnabled ()
            {
            return Locks.AngleLockEnabled;
            }
        public static bool PatternAssociationLockEnabled ()
            {
            return Locks.PatternAssociationLockEnabled;
            }
        /// <summary>
        /// Unlike the others, this state comes from DgnWinapp rather than Locks.
        /// </summary>
        public static bool ElementTemplateAssociationLockEnabled()
            {
            return DgnWinapp.IsElementTemplateAssociationLockEnabled ();
            }
        //--------------------------------------------------------------------------------

        public static void PublishSymbols (ref ECContext globalContext)
            {
            // All lock symbols go into this context; it is added to the global context as the
            // "ActiveLock" namespace, under which formulas reach these symbols.
            ECContext activeLockContext = new ECContext ();

            NamespaceSymbol myNamespace = new NamespaceSymbol ("ActiveLock", activeLockContext);
            globalContext.AddSymbol (myNamespace);

            // Every StaticMethodSymbol below binds to a public static method of ActiveLockSymbols
            // by its name string, so renaming one of those methods without changing the matching
            // string breaks that symbol.
            TypeIdentifier locksIdentifier = new TypeIdentifier (typeof (ActiveLockSymbols));

            const string angleLockEnabledName = "AngleLockEnabled";
            // Each symbol uses the same text for its formula name and the target method name.
            activeLockContext.AddSymbol (new StaticMethodSymbol (angleLockEnabledName, locksIdentifier, angleLockEnabledName));

            const string annotationScaleLockEnabledName = "AnnotationScaleLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (annotationScaleLockEnabledName, locksIdentifier, annotationScaleLockEnabledName));

            const string associationLockEnabledName = "AssociationLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (associationLockEnabledName, locksIdentifier, associationLockEnabledName));

            const string axisLockEnabledName = "AxisLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (axisLockEnabledName, locksIdentifier, axisLockEnabledName));

            const string constructionPlaneLockEnabledName = "ConstructionPlaneLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (constructionPlaneLockEnabledName, locksIdentifier, constructionPlaneLockEnabledName));

            const string constructionSnapLockEnabledName = "ConstructionSnapLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (constructionSnapLockEnabledName, locksIdentifier, constructionSnapLockEnabledName));

            const string graphicGroupLockEnabledName = "GraphicGroupLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (graphicGroupLockEnabledName, locksIdentifier, graphicGroupLockEnabledName));

            const string gridLockEnabledName = "GridLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (gridLockEnabledName, locksIdentifier, gridLockEnabledName));

            const string isometricLockEnabledName = "IsometricLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (isometricLockEnabledName, locksIdentifier, isometricLockEnabledName));

            const string levelLockEnabledName = "LevelLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (levelLockEnabledName, locksIdentifier, levelLockEnabledName));

            const string patternAssociationLockEnabledName = "PatternAssociationLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (patternAssociationLockEnabledName, locksIdentifier, patternAssociationLockEnabledName));

            const string snapLockEnabledName = "SnapLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (snapLockEnabledName, locksIdentifier, snapLockEnabledName));

            const string textNodeLockEnabledName = "TextNodeLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (textNodeLockEnabledName, locksIdentifier, textNodeLockEnabledName));

            const string unitLockEnabledName = "UnitLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (unitLockEnabledName, locksIdentifier, unitLockEnabledName));

            const string elementTemplateAssociationLockEnabledName = "ElementTemplateAssociationLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (elementTemplateAssociationLockEnabledName, locksIdentifier, elementTemplateAssociationLockEnabledName));

            const string showAllAnnotationScaleLockEnabledName = "ShowAllAnnotationScaleLockEnabled";
            activeLockContext.AddSymbol (new StaticMethodSymbol (showAllAnnotationScaleLockEnabledName, locksIdentifier, showAllAnnotationScaleLockEnabledName));
            }

        }

    }
#pragma warning restore 1591
