using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using Bentley.Ustn;
using Element = Bentley.Ustn.Element;


namespace Bentley.Internal.MicroStation
{
    public class NamedExpressionLookupSpec
    {
        private string m_Name;
        private string m_Filename;

        // constructor -- Name is part of the spec to allow future extensions. Not used currently.
        public NamedExpressionLookupSpec(string name, string filename)
            {
                m_Name      = name;
                m_Filename  = filename;
            }

        public string Name
            { get { return m_Name; } }

        public string Filename
            { get { return m_Filename; } }
    }

    public partial class NamedExpressionKeyword
    {
        private string m_name;
        private string m_label;
        private string m_description;
        private string m_iconName;

        internal unsafe NamedExpressionKeyword (Element.XAttributeHandle * xAttr)
            {
            m_iconName = String.Empty;
            m_label = String.Empty;
            m_description = String.Empty;
            LoadFromXAttribute (xAttr);
            }

        public NamedExpressionKeyword (string name, string label, string description, string iconName)
            {
            m_name = (null != name) ? name : String.Empty;
            m_label = (null != label) ? label : String.Empty;
            m_description = (null != description) ? description : String.Empty;
            m_iconName = (null != iconName) ? iconName : String.Empty;
            }

        /// <summary>
        /// default constructor
        /// </summary>
        public NamedExpressionKeyword ()
            {
            m_name = String.Empty;
            m_label = String.Empty;
            m_description = String.Empty;
            m_iconName = String.Empty;
            }

        /// <summary>
        /// Name 
        /// </summary>
        public string Name
            {
            get { return m_name; }
            set { m_name = value; }
            }

        /// <summary>
        /// Label
        /// </summary>
        public string Label
            {
            get { return String.IsNullOrEmpty (m_label) ? m_name : m_label; }
            set { m_label = value; }
            }

        /// <summary>
        /// Comment - status bar hint
        /// </summary>
        public string Description
            {
            get { return m_description; }
            set { m_description = value; }
            }

        /// <summary>
        /// IconName
        /// </summary>
        public string IconName
            {
            get { return m_iconName; }
            set { m_iconName = value; }
            }

        /// <summary>
        /// override the ToString. Use the label and if that is null use the name.
        /// </summary>
        /// <returns></returns>
        public override string ToString ()
            {
            return String.IsNullOrEmpty (m_label) ? m_name : m_label;
            }
    }
    ///<summary>
    /// This class is the unit of storage for named expressions. This is the object that the expression manager
    /// deals with.
    ///</summary>
    public partial class NamedExpression
    {
        // Data members
        private string m_name;                   // unique name of the expression (no spaces allowed!)
        private string m_label;                  // label to be used in GUI listings
        private string m_description;            // human-readable description of what the expression does
        private string m_expression;             // text of the symbolic exression to evaluate
        private StringCollection m_requiredSymbolSets; // symbol sets required to evaluate the expression
        private StringCollection m_keywords;     // list of keywords

        /// <summary>
        /// Name
        /// </summary>
        public string Name
            {
            get { return m_name; }
            set { m_name = value; }
            }

        // Label
        public string Label
            {
            get { return (null == m_label) ? m_name : m_label; }
            set { m_label = value; }
            }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
            {
            get { return m_description; }
            set { m_description = value; }
            }
        /// <summary>
        /// Expression
        /// </summary>
        public string Expression
            {
            get { return m_expression; }
            set { m_expression = value; }
            }

        /// <summary>
        /// Keywords
        /// </summary>
        public StringCollection Keywords
            {
            get { return m_keywords; }
            }

        /// <summary>
        /// Required Symbol Sets
        /// </summary>
        public StringCollection RequiredSymbolSets
            {
            get { return m_requiredSymbolSets; }
            }

        /// <summary>
        /// override the ToString. Use the label and if that is null use the name.
        /// </summary>
        /// <returns></returns>
        public override string ToString ()
            {
            return (null == m_label) ? m_name : m_label;
            }

        /// <summary>
        /// Constructor called when expression is deserialized from 
        /// an DgnXAttribute
        /// </summary>
        /// <param name="xAttr"></param>
        internal unsafe NamedExpression (Element.XAttributeHandle * xAttr)
            {
            m_description = String.Empty;
            m_expression = String.Empty;
            m_label = String.Empty;
            m_requiredSymbolSets = new StringCollection ();
            m_keywords = new StringCollection ();
            LoadFromXAttribute (xAttr);
            }

        /// <summary>
        /// Constructor called when expression is deserialized from 
        /// an XMLfile or when application this expression itself.
        /// </summary>
        public NamedExpression (string name, string label, string description, string expression,
            StringCollection requiredSymbolSets, 
            StringCollection keyWords)
        {
            if (null != name)
                m_name = name;
            if (null != label)
                m_label = label;
            if (null != description)
                m_description = description;
            if (null != expression)
                m_expression = expression;

            // make sure to make a copy of the collection, so that the collection
            // passed in doesn't need to persist. 
            m_requiredSymbolSets = new StringCollection ();
            if (null != requiredSymbolSets)
                {
                foreach (string v in requiredSymbolSets)
                    m_requiredSymbolSets.Add (v);
                }

            m_keywords = new StringCollection ();
            if (null != keyWords)
                {
                foreach (string v in keyWords)
                    m_keywords.Add (v);
                }
            }

        /// <summary>
        /// Constructor called online test functions to exercise the 
        /// expression manager without the requirement for the XAttribute or
        /// XML pieces in place.
        /// </summary>
        public NamedExpression (string name, string description, string expression, StringCollection requiredSymbolSets)
            {
            if (null != name)
                {
                m_name = name;
                m_label = name;
                }
            if (null != description)
                m_description = description;
            else
                m_description = String.Empty;
            if (null != expression)
                m_expression = expression;
            else
                m_expression = String.Empty;

            m_requiredSymbolSets = new StringCollection ();
            if (null != requiredSymbolSets)
                {
                foreach (string v in requiredSymbolSets)
                    m_requiredSymbolSets.Add (v);
                }

            m_keywords = new StringCollection ();
            }

        /// <summary>
        /// default constructor
        /// </summary>
        public NamedExpression ()
            {
            m_name = String.Empty;
            m_description = String.Empty;
            m_expression = String.Empty;
            m_requiredSymbolSets = new StringCollection ();
            m_keywords = new StringCollection ();
            }
    }

    /// <summary>
    /// This is the singleton manager responsible for knowing about all |
    /// saved NamedExpressions in the current environment.
    /// </summary>
    public partial class NamedExpressionManager
    {
        private const uint   ExportRights           = 2;
        private const int    FileFormatV8           = 2;
        private const int    FileFormatXM           = 3;
        private const ushort KeywordMajorID         = 22627;
        private const ushort NamedExpressionMajorID = 22625;

        private IExpressionEvaluator m_ExpressionEvaluator;
        private List<INamedExpressionProvider> m_NamedExpressionProviders;
        private static NamedExpressionManager s_NamedExpressionManager = null;

        /// <summary>
        /// private constructor.  Use the Instance method to get a reference to the Named Expression
        /// Manager
        /// </summary>
        private NamedExpressionManager ()
            {
            m_ExpressionEvaluator = null;
            m_NamedExpressionProviders = new List<INamedExpressionProvider> ();
            }

        /// <summary>
        /// Singleton manager object. Use this to get ref to object the object that has the actual
        /// instance of the manager in it and then use the properties of that one.
        /// The single static method returns a reference to the !one! NamedExpressionManager instance
        /// eg:  NamedExpressionManager.ExpressionEvaluator is how to access the !one! and only 
        /// ExpressionEvaluator IExpressionEvaluator interface in the product.
        /// </summary>
        static public NamedExpressionManager Instance
            {
            get
                {
                if (null == s_NamedExpressionManager)
                    s_NamedExpressionManager = new NamedExpressionManager ();
                return s_NamedExpressionManager;
                }
            }

        /// <summary>
        /// Singleton static call that allows direct access to the List of providers
        /// </summary>
        static public List<INamedExpressionProvider> NamedExpressionProviders
            {
            get
                {
                if (null == s_NamedExpressionManager)
                    s_NamedExpressionManager = new NamedExpressionManager ();
                return s_NamedExpressionManager.m_NamedExpressionProviders;
                }
            }

        /// <summary>
        /// get the requested Expression via the provider interface. Will cycle through
        /// all registered providers looking for one that will give up the expression.
        /// If not found returns NULL.  Note: no caching is done in this class so
        /// calling this method will result in a providers request through the interface
        /// each time a copy of the expression is needed. It is the providers responsibility
        /// to decide whether or not it wants to cache its expressions.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        static public NamedExpression GetExpressionFromProvider (string name)
            {
            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();

            foreach (INamedExpressionProvider provider in s_NamedExpressionManager.m_NamedExpressionProviders)
                {
                NamedExpression expression = provider.GetExpressionByName (name);
                if (null != expression)
                    return expression;
                }
            return null;
            }

        /// <summary>
        /// Allows registering objects that implement the INamedExpressionProvider interfaces
        /// so that named expressions can be fetched from any location via a standard interface.
        /// </summary>
        /// <param name="provider">Object that has implemented the interface</param>
        static public bool AddExpressionProvider (INamedExpressionProvider provider)
            {
            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            foreach (INamedExpressionProvider existingProvider in s_NamedExpressionManager.m_NamedExpressionProviders)
                {
                if (String.Equals (existingProvider.Name, provider.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                    return false;
                    }
                }
            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            s_NamedExpressionManager.m_NamedExpressionProviders.Add (provider);
            return true;
            }

        /// <summary>
        /// Allows removing objects that implement the INamedExpressionProvider interfaces.
        /// </summary>
        /// <param name="providersName">Name of the symbol provider</param>
        static public bool RemoveExpressionProvider (string providersName)
            {
            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            foreach (INamedExpressionProvider provider in s_NamedExpressionManager.m_NamedExpressionProviders)
                {
                if (String.Equals (provider.Name, providersName, StringComparison.CurrentCultureIgnoreCase))
                    {
                    if (null == s_NamedExpressionManager)
                        s_NamedExpressionManager = new NamedExpressionManager ();
                    s_NamedExpressionManager.m_NamedExpressionProviders.Remove (provider);
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// Exposes a single instance of an expression evaluation engine that
        /// will be shared by all NamedExpression objects.
        /// </summary>
        static public IExpressionEvaluator ExpressionEvaluator
            {
                get
                {
                if (null == s_NamedExpressionManager)
                    s_NamedExpressionManager = new NamedExpressionManager ();
                return s_NamedExpressionManager.m_ExpressionEvaluator;
                }
                set
                {
                if (null == s_NamedExpressionManager)
                    s_NamedExpressionManager = new NamedExpressionManager ();
                s_NamedExpressionManager.m_ExpressionEvaluator = value;
                }
            }

        /// <summary>
        /// Evaluate an expression in the context of the supplied object.
        /// The expression is sent off to the shared expression evaluator.
        /// </summary>
        /// <param name="expression">The expression string to evaluate</param>
        /// <param name="contextObject">The context against which to evaulate the expression</param>
        /// <param name="requiredSymbolSets">StringCollection of the required symbol sets required to evaluate the expression against the contextObject</param>
        /// <returns>The result of the evaluation, or null if no expression evaluator is set.</returns>
        static public object EvaluateExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
            {
            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            NamedExpressionManager manager = s_NamedExpressionManager;
            if (null == manager.m_ExpressionEvaluator)
                return null;

            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            return s_NamedExpressionManager.m_ExpressionEvaluator.EvaluateExpression (expression, contextObject, requiredSymbolSets);
            }

        /// <summary>
        /// Evaluate an assignment expression in the context of the supplied object. 
        /// The expression is sent off to the shared expression evaluator.
        /// </summary>
        /// <param name="expression">The expression string to evaluate</param>
        /// <param name="contextObject">The context against which to evaulate the expression</param>
        /// <param name="requiredSymbolSets">StringCollection of the required symbol sets required to evaluate the expression against the contextObject</param>
        /// <returns>The left hand side of a successfully evaluated expression is assigned the resulting value, else null is returned</returns>
        static public object ProcessAssignmentExpression (string expression, object contextObject, StringCollection requiredSymbolSets)
            {
            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            NamedExpressionManager manager = s_NamedExpressionManager;
            if (null == manager.m_ExpressionEvaluator)
                return null;

            if (null == s_NamedExpressionManager)
                s_NamedExpressionManager = new NamedExpressionManager ();
            return s_NamedExpressionManager.m_ExpressionEvaluator.ProcessAssignmentExpression (expression, contextObject, requiredSymbolSets);
            }

        /// <summary>
        /// given the name and the filePtr it will search within that index first (if found will return true)
        /// and if not found will search in all the other open files and will return the fileptr
        /// in which it found the object AND it will return true or false as to whether it found it in 
        /// the preferredDgnFileObj file.
        /// NOTE the "*file" passed back is not at the same address as the one in 
        /// the slot for the mdlDesc it just has the same values.
        /// </summary>
        /// <param name="name"> the name to search for in the first place</param>
        /// <param name="preferredDgnFileObjPtr"> the file in which we would prefer to find the name in</param>
        /// <param name="limitSearchToPreferredFile">If true it will not search other files, only 
        /// the preferredDgnFileObj file.</param>
        /// <returns></returns>
        static public unsafe NamedExpression GetExpressionByNameAndFilePtr (string name, IntPtr preferredDgnFileObjPtr, bool limitSearchToPreferredFile)
            {
            DgnFile* pDgnFile = (DgnFile*) preferredDgnFileObjPtr;
            return GetExpressionByNameAndDgnFile (name, pDgnFile, limitSearchToPreferredFile);
            }

        /// <summary>
        /// Serialize in memory expression object to the master file. The
        /// initial use for this method is to load saved symbolics into memory. This method
        /// decided on target file.
        /// </summary>
        /// <returns>integer error code. 0 SUcccess, non-null error</returns>
        static public unsafe int SaveToMasterFile (NamedExpression expression)
            {
            DgnFile* file = (DgnFile*) DgnFileSupport.GetMasterDgnFileObj ();
            return Save (expression, file);
            }

        /// <summary>
        /// Serialize in memory expression object to the master file. The
        /// initial use for this method is to load saved symbolics into memory. This method
        /// decided on target file.
        /// </summary>
        /// <returns>integer error code. 0 SUcccess, non-null error</returns>
        static public unsafe int SaveToMasterFile (NamedExpressionKeyword keyword)
            {
            DgnFile* file = (DgnFile*) DgnFileSupport.GetMasterDgnFileObj ();
            return Save (keyword, file);
            }

        /// <summary>
        /// Serialize in memory expression object to the specific file. The
        /// initial use for this method is to serialize current expressions out to 
        /// file to reduce the size of the in-memory footprint.
        /// </summary>
        /// <param name="dgnFileObj"></param>
        /// <returns>integer error code. 0 SUcccess, non-null error</returns>
        static public unsafe int SaveToFile (NamedExpression expression, IDgnFileObject dgnFileObj)
            {
            DgnFile* pDgnFile = (DgnFile*) dgnFileObj.DgnFileIntPtr;
            return Save (expression, pDgnFile);
            }

        /// <summary>
        /// Serialize in memory expression object to the specific file. The
        /// initial use for this method is to serialize current expressions out to 
        /// file to reduce the size of the in-memory footprint.
        /// </summary>
        /// <param name="dgnFileObj"></param>
        /// <returns>integer error code. 0 SUcccess, non-null error</returns>
        static public unsafe int SaveToFile (NamedExpressionKeyword keyword, IDgnFileObject dgnFileObj)
            {
            DgnFile* pDgnFile = (DgnFile*) dgnFileObj.DgnFileIntPtr;
            return Save (keyword, pDgnFile);
            }

        //----------------------------------------------------
        // Some baby steps in Named Expression XML processing
        //----------------------------------------------------

        static public int LoadExpressionFromXML (XmlDocument xmlDoc, string parentNodePath)
            {
            // var initialization
            string name = null, expression = null, description = null, label = null;
            StringCollection symbolSets = null, keyWords = null;
            XmlNode nameNode = null, expressionNode = null;
            XmlNode node = null;
            XmlNodeList symbolSetNodes = null, keyWordNodes = null;
            int status = (int) BentleyStatus.SUCCESS;

            try
                {
                XmlNode parentNode = xmlDoc.SelectSingleNode (parentNodePath);
                if (null == parentNode)
                    return (int) BentleyStatus.ERROR;

                foreach (XmlNode expressionXmlNode in parentNode.SelectNodes ("NamedExpression"))
                    {

                    name = string.Empty;
                    expression = string.Empty;
                    description = string.Empty;
                    label = null;

                    symbolSets = new StringCollection ();
                    keyWords = new StringCollection ();

                    // Find the name and expresion nodes. If either one is null the
                    // expression cannot be used, so we won't create one.
                    nameNode = expressionXmlNode.SelectSingleNode ("Name");
                    expressionNode = expressionXmlNode.SelectSingleNode ("Expression");
                    if (null == nameNode || null == expressionNode)
                        continue;

                    name = nameNode.InnerText;
                    expression = expressionNode.InnerText;

                    // get eventual child nodes
                    node = expressionXmlNode.SelectSingleNode ("Description");
                    if (null != node)
                        description = node.InnerText;

                    node = expressionXmlNode.SelectSingleNode ("Label");
                    if (null != node)
                        label = node.InnerText;

                    node = expressionXmlNode.SelectSingleNode ("RequiredSymbolSets");
                    if (null != node)
                        {
                        symbolSetNodes = node.SelectNodes ("SymbolSet");
                        foreach (XmlNode setNode in symbolSetNodes)
                            {
                            symbolSets.Add (setNode.InnerText);
                            }
                        }

                    node = expressionXmlNode.SelectSingleNode ("Keywords");
                    if (null != node)
                        {
                        keyWordNodes = node.SelectNodes ("Keyword");
                        foreach (XmlNode keyNode in keyWordNodes)
                            {
                            keyWords.Add (keyNode.InnerText);
                            }
                        }

                    NamedExpression newExpression = new NamedExpression (name, label, description, expression,
                        symbolSets, keyWords);

                    if ((int) BentleyStatus.SUCCESS != SaveToMasterFile (newExpression))
                        status = (int) BentleyStatus.ERROR;
                    }
                return status;
                }
            catch (IOException)
                {
                // Swallow the exception. This method is serialization support, it should not bring
                // the app to its knees if something goes wrong.
                return (int) BentleyStatus.ERROR;
                }
            }

        /// <summary>
        /// Serialize the expression object to XML
        /// </summary>
        /// <param name="writer">XmlTextWriter where the serialized object will go</param>
        static public void SerializeExpression (XmlTextWriter writer, NamedExpression expression)
            {
            // Start of a named expression info <NamedExpression>
            writer.WriteStartElement ("NamedExpression");
            writer.WriteElementString ("Name", expression.Name);
            writer.WriteElementString ("Label", expression.Label);
            writer.WriteElementString ("Description", expression.Description);
            writer.WriteElementString ("Expression", expression.Expression);

            // Required Symbol Sets
            writer.WriteStartElement ("RequiredSymbolSets");
            foreach (string symbolSet in expression.RequiredSymbolSets)
                writer.WriteElementString ("SymbolSet", symbolSet);
            writer.WriteEndElement ();

            // KeyWords
            writer.WriteStartElement ("Keywords");
            foreach (string keyword in expression.Keywords)
                writer.WriteElementString ("Keyword", keyword);
            writer.WriteEndElement ();

            writer.WriteEndElement ();
            // end of expression info </NamedExpression>
            }

        static public int LoadKeywordsFromXML (XmlDocument xmlDoc, string parentNodePath)
            {
            //var initialization
            string name = null, label = null, description = null, iconName = null;
            XmlNode nameNode = null, node = null;
            int status = (int) BentleyStatus.SUCCESS;

            try
                {
                XmlNode parentNode = xmlDoc.SelectSingleNode (parentNodePath);
                if (null == parentNode)
                    return (int) BentleyStatus.ERROR;

                foreach (XmlNode keywordNode in parentNode.SelectNodes ("Keyword"))
                    {
                    name = string.Empty;
                    label = string.Empty;
                    description = string.Empty;
                    iconName = string.Empty;

                    // Find the name  node. If it is null the
                    // keyword cannot be used, so we won't create one.
                    nameNode = keywordNode.SelectSingleNode ("Name");
                    if (null == nameNode)
                        continue;

                    name = nameNode.InnerText;

                    // get eventual child nodes
                    node = keywordNode.SelectSingleNode ("Label");
                    if (null != node)
                        label = node.InnerText;

                    node = keywordNode.SelectSingleNode ("Description");
                    if (null != node)
                        description = node.InnerText;

                    node = keywordNode.SelectSingleNode ("IconName");
                    if (null != node)
                        iconName = node.InnerText;

                    NamedExpressionKeyword newKeyword = new NamedExpressionKeyword (name, label, description, iconName);

                    if ((int) BentleyStatus.SUCCESS != SaveToMasterFile (newKeyword))
                        status = (int) BentleyStatus.ERROR;
                    }
                return status;
                }
            catch (IOException)
                {
                // Swallow the exception. This method is serialization support, it should not bring
                // the app to its knees if something goes wrong.
                return (int) BentleyStatus.ERROR;
                }
            }

        static public void SerializeKeyword (XmlTextWriter writer, NamedExpressionKeyword keyword)
            {
            // Start of a named expression info <Keyword>
            writer.WriteStartElement ("Keyword");
            writer.WriteElementString ("Name", keyword.Name);
            writer.WriteElementString ("Label", keyword.Label);
            writer.WriteElementString ("Description", keyword.Description);
            writer.WriteElementString ("IconName", keyword.IconName);

            writer.WriteEndElement ();
            // end of keyword info </Keyword>
            }

        /// <summary>
        /// Check the supplied dgnFileObj to see if current user has write (export) rights to the file
        /// </summary>
        /// <param name="dgnFileObjPtr"></param>
        /// <returns></returns>
        static public unsafe bool AllowExpressionExports (IntPtr dgnFileObjPtr)
            {
            DgnFile* pDgnFile;
            if (dgnFileObjPtr == System.IntPtr.Zero)
                pDgnFile = (DgnFile*) DgnFileSupport.GetMasterDgnFileObj ();
            else
                pDgnFile = (DgnFile*) dgnFileObjPtr;
            return (0 == dgnFileObj.MdlDgnFileObj_CheckRights (pDgnFile, ExportRights,
                MessageDestination.NONE)) ? true : false;
            }

        static public unsafe bool FileSupportsNamedExpressions (IntPtr dgnFileObjPtr)
        {
            MSDgnFile* pMSDgnFile;
            if (dgnFileObjPtr == System.IntPtr.Zero)
                pMSDgnFile = DgnFileSupport.GetMasterDgnFileObj();
            else
                pMSDgnFile = (MSDgnFile*)dgnFileObjPtr;

            // For a file to support named expressions it must be at least of v8 format
            int format = dgnFileObj.DgnFileObj_GetTargetFormat ((DgnFile*) pMSDgnFile);
                if(format != FileFormatV8 && 
                    format != FileFormatXM )
                {
                    return (false);
                }
                return (true);
        }

        static public bool IsKeywordXAttributes (ushort majorID)
            {
            return (KeywordMajorID == majorID);
            }
        static public bool IsNamedExpressionXAttributes (ushort majorID)
            {
            return (NamedExpressionMajorID == majorID);
            }
        /// <summary>
        /// The "New V8" parsing technique for inline expressions uses required symbol sets in brackets
        /// and the regular expression directly after the brackets - eg [Element,Design]Label
        /// This function checks the supplied expression to see if it conforms to that standard.
        /// If it does, it can extract the symbol sets into a collection and return the "real" in-line expression
        /// to the caller. If it is not, it returns a null so the caller can then treat it as a named expression
        /// </summary>
        /// <param name="potentialInExpression">string - the text</param>
        /// <param name="requiredSymbolSets">StringCollection passed in by the caller, filled with symbol sets if this is an in-line expression</param>
        /// <returns>the in-line expression or null</returns>
        static public string GetInlineExpression (string potentialInExpression, StringCollection requiredSymbolSets)
            {
            string interim = potentialInExpression.Trim ();
            if (!String.IsNullOrEmpty (interim) && null != requiredSymbolSets)
                {
                // Look for a left bracket in first position. If not there then no in-line expression
                int pos = interim.IndexOf ('[', 0) + 1;
                if (1 != pos)
                    return null;

                // Look for the right bracket somewhere after the first position
                // if no right bracket or bracket immediately follows left, no in-line expression
                int rbpos = interim.IndexOf (']', 0);
                if (rbpos <= 1)
                    return null;

                // start with a fresh collection
                requiredSymbolSets.Clear ();

                // Extract the symbol set string and split into individual symbol sets at the commas
                string symbolSets = interim.Substring (1, rbpos - 1);
                interim = interim.Substring (rbpos + 1);
                char[] separators = { ',' };
                string[] symSets = symbolSets.Split (separators, StringSplitOptions.RemoveEmptyEntries);
                // Add the symbol sets to the caller supplied collection
                requiredSymbolSets.AddRange (symSets);

                // Now return the "real" expression in Interim to the caller
                return interim;
                }
            // Here if the supplied string is not an inline expression.
            return null;
            }
    }
}
