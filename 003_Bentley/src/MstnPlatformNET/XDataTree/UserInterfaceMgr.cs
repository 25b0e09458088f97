/*
 * Resolves user-interface nodes (toolboxes, tasks, main tasks and menus) from paths or path hashes
 * in the trees held by XDataTreeSessionMgr, then activates or opens them through native calls.
 * Activation reads each node's UIType property to choose a route, and a reentrancy flag keeps
 * nested activations from running. Criteria strings are evaluated as inline or named expressions
 * to decide show/hide, and Dimension properties are checked against the active model's 2D or 3D
 * state. Root task paths come from a semicolon-separated configuration variable whose entries may
 * be XML files. Other members wrap native icon, menu, memory and preference-file calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ServiceModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.Interop;
using Bentley.MstnPlatformNET.XDataTree;
using Bentley.MstnPlatformNET.UserInterface;
using Bentley.MstnPlatformNET.Exceptions;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    public partial class UserInterfaceMgr
        {
        /// <summary>
        /// Task icon size shared by the class; both dimensions are 24.
        /// </summary>
        static int s_TaskIconWidth = 24;
        static int s_TaskIconHeight = 24;

        /// <summary>
        /// Context-menu debug flag, written only through SetContextMenuDebug in this class.
        /// </summary>
        static bool s_showDebugEntries = false;
        static bool s_showOrphanMainMenuEntries = false;
        /// <summary>
        /// Reentrancy guard for ActivateToolByPath: true while an activation is running, so a
        /// nested request made during that activation is dropped.
        /// </summary>
        static bool s_currentlyProcessingCmd = false;
        /// <summary>
        /// Cached keyboard strings. ClearKeyboardStrings resets all five fields together.
        /// </summary>
        static string[] s_keyboardStrings = null;
        static string[] s_mainKeyboardStrings = null;
        static string[] s_taskKeyboardStrings = null;
        static string s_primaryKeyboardString = null;
        static string s_attributeKeyboardString = null;

        /// <summary>
        /// For capturing data while MicroStation is being activated
        /// </summary>
        public static event TaskActivatedEventHandler OnActivateTask;

        /// <summary>
        /// For capturing data while MicroStation is being activated
        /// </summary>
        public static event ToolActivatedEventHandler OnActivateTool;


        /// <summary>
        /// Raises OnActivateTask only when at least one handler is attached, so a call with no
        /// subscribers does nothing.
        /// </summary>
        public static void TriggerTaskActivatedEvent (string taskPath)
            {
            if (null != OnActivateTask)
                OnActivateTask (taskPath);
            
            return;
            }

        /// <summary>
        /// Same pattern as TriggerTaskActivatedEvent, passing the tool path and how it was
        /// activated.
        /// </summary>
        public static void TriggerToolActivatedEvent (string toolPath, ToolActivationType activationType)
            {
            if (null != OnActivateTool)
                OnActivateTool (toolPath, activationType);

            return;
            }

        /// <summary>
        /// Disables icon caching by overriding default cache timeout values.  Under normal
        /// circumstances, this is not required and should be avoided.
        /// </summary>        
        /// <param name="value">
        /// Pass False to disable caching of icon data, pass True to return to default cache behavior.
        /// </param>
        public static bool TemporarilyDisableIconCaching (bool value)
            {
            // Passes the flag straight to the native cache-timeout setter and returns its result
            // unchanged.
            return mdlResource_setIconCacheTimeout (value);
            }



        /// <summary>
        /// Returns the icon data from the specified MDL Application Resource Database.
        /// </summary>
        /// <param name="rscType">
        /// The type of resource for the icon. Valid values for this parameter are RTYPE_Icon (which is the first 16-by-16-pixel bitmap icon in an entire icon file) and RTYPE_CMDT (which is an 11520-byte icon resource).
        /// </param>
        /// <param name="rscId">
        /// The id describing the location of the icon data in the resource file.
        /// </param>
        /// <param name="iconTaskId">
        /// The task Id as defined in the metadata for the task that specifies the icon.  Use this task Id if both the icon data and a tool name exist for the specified id.
        /// </param>
        /// <param name="label">
        /// The icon label.
        /// </param>
        /// <param name="flyoverLabel">
        /// The icon flyover (help) label.
        /// </param>
        /// <param name="taskId">
        /// The task Id as defined in the metadata for the task that the icon launches, or otherwise the task Id that owns the tool.
        /// </param>
        /// <param name="unparsed">
        /// The unparsed data associated with a keyin or tool name.
        /// </param>
        /// <param name="treatAsPushButton">
        /// Returns false if treatAsPushButton was not set for this icon, true otherwise.
        /// </param>
        /// <param name="iconName">
        /// The name of the icon.
        /// </param>
        /// <param name="fullPath">
        /// The full path for the cached format of the icon (currently ".bmp").  This parameter is only used if the "ICON_CACHE_PATH" environment variable has been defined in the environment.
        /// </param>
        /// <returns>
        /// The integer status of this function.  Zero if no associated icon.  RSC_TASKID if <paramref name="iconTaskId"/> is incorrect for the icon, RSC_ICONDATA if any of the data is corrupt.
        /// </returns>
        public static ulong GetIconData (int rscType, int rscId, ref string iconTaskId, ref string label, ref string flyoverLabel, 
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, ref string iconName, string fullPath)
            {
            ulong thisIcon;

            string fullKeyin;

            // The caller did not ask for the full keyin, so a throwaway local fills that out
            // parameter of the fuller overload.
            fullKeyin = null;

            thisIcon = UserInterfaceMgr.GetIconData (rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);

            return thisIcon;
            }


        /// <summary>
        /// Returns the icon data from the specified MDL Application Resource Database.
        /// </summary>
        /// <param name="rscType">
        /// The type of resource for the icon. Valid values for this parameter are RTYPE_Icon (which is the first 16-by-16-pixel bitmap icon in an entire icon file) and RTYPE_CMDT (which is an 11520-byte icon resource).
        /// </param>
        /// <param name="rscId">
        /// The id describing the location of the icon data in the resource file.
        /// </param>
        /// <param name="iconTaskId">
        /// The task Id as defined in the metadata for the task that specifies the icon.  Use this task Id if both the icon data and a tool name exist for the specified id.
        /// </param>
        /// <param name="label">
        /// The icon label.
        /// </param>
        /// <param name="flyoverLabel">
        /// The icon flyover (help) label.
        /// </param>
        /// <param name="taskId">
        /// The task Id as defined in the metadata for the task that the icon launches, or otherwise the task Id that owns the tool.
        /// </param>
        /// <param name="unparsed">
        /// The unparsed data associated with a keyin or tool name.
        /// </param>
        /// <param name="treatAsPushButton">
        /// Returns false if treatAsPushButton was not set for this icon, true otherwise.
        /// </param>
        /// <param name="fullPath">
        /// The full path for the cached format of the icon (currently ".bmp").  This parameter is only used if the "ICON_CACHE_PATH" environment variable has been defined in the environment.
        /// </param>
        /// <returns>
        /// The integer status of this function.  Zero if no associated icon.  RSC_TASKID if <paramref name="iconTaskId"/> is incorrect for the icon, RSC_ICONDATA if any of the data is corrupt.
        /// </returns>
        public static ulong GetIconData (int rscType, int rscId, ref string iconTaskId, ref string label, ref string flyoverLabel,
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, string fullPath)
            {
            ulong thisIcon;

            string iconName;
            string fullKeyin;

            iconName = null;
            // Both iconName and fullKeyin are discarded locals here; only the outputs this
            // overload exposes reach the caller.
            fullKeyin = null;

            thisIcon = UserInterfaceMgr.GetIconData (rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);

            return thisIcon;
            }


        /// <summary>
        /// Reads the icon reference from the tool's ApplicationToolRef.RscIcon struct and delegates
        /// to the resource-id overload of GetIconData. It returns 0 without touching the outputs
        /// when the struct is missing or its RscId is 0.
        /// </summary>
        public static ulong GetIconData (IECInstance toolInstance, ref string label, ref string flyoverLabel,
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, ref string iconName, ref string fullKeyin, string fullPath)
            {
            IECValueContainer IECRscIcon;
            int rscType, rscId;

            ulong thisIcon;
            string iconTaskId;

            IECRscIcon = toolInstance.GetPropertyValue ("ApplicationToolRef.RscIcon") as IECValueContainer;

            if (null != IECRscIcon)
                {
                // Reset before the lookup so an earlier true value never survives. This happens
                // only when the RscIcon struct exists; otherwise the caller's value is left alone.
                treatAsPushButton = false;

                rscType = ECInstanceHelper.GetInstanceIntValue(IECRscIcon, "RscType", 0);
                rscId   = ECInstanceHelper.GetInstanceIntValue (IECRscIcon, "RscId", 0);
 
                // A zero id means no icon resource. GetInstanceIntValue also defaults to 0 when
                // RscId is absent, so a missing id takes the same path.
                if (0 != rscId)
                    {
                    // The struct's Owner property becomes the iconTaskId; an absent owner becomes
                    // an empty string, not null.
                    iconTaskId = ECInstanceHelper.GetInstanceStringValue (IECRscIcon, "Owner", String.Empty);
                    thisIcon = UserInterfaceMgr.GetIconData (rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);

                    return thisIcon;
                    }
                }

            return (0);
            }


        public static ulong GetIconData (IECInstance toolInstance, ref string label, ref string flyoverLabel,
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, ref string iconName, string fullPath)
            {
            // Convenience overload that discards the full keyin.
            string fullKeyin;

            fullKeyin = null;

            return GetIconData (toolInstance, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);

            }

        public static ulong GetIconData (IECInstance toolInstance, ref string label, ref string flyoverLabel,
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, string fullPath)
            {
            // Convenience overload that discards both the icon name and the full keyin.
            string iconName;
            string fullKeyin;

            iconName = null;
            fullKeyin = null;

            return GetIconData (toolInstance, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// removes all data in the current cache.  Does not effect MDL Application data, only XML data.
        /// </summary>
        public static void EmptyMdlIconDataCache ()
            {
            mdlResource_emptyMdlIconDataCache ();
            return;
            }

        /// <summary>
        /// Appends the text of every TaskPath element found directly under any RootTasks element in
        /// the XML file, in document order. An IOException, such as a missing file, leaves pathList
        /// unchanged. Malformed XML raises an exception out of this method instead.
        /// </summary>
        public static void GetRootPathsFromFile (List <string> pathList, string fullFileName)
            {
            try 
                {
                FileStream fs = new FileStream (fullFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                XmlDocument xmlDoc = new XmlDocument ();
                // With no resolver, external resources referenced by the document are not fetched
                // while it loads.
                xmlDoc.XmlResolver = null;
                try
                    {
                    xmlDoc.Load (fs);
                    }
                finally
                    {
                    fs.Close ();
                    }

                // The leading "//" matches RootTasks elements at any depth, not only at the
                // document root.
                XmlNodeList pathNodes = xmlDoc.SelectNodes ("//RootTasks/TaskPath");

                foreach (XmlNode pathNode in pathNodes)
                    {
                    string pathData = pathNode.InnerText;

                    pathList.Add (pathData);
                    }

                // The stream was already closed once loading ended; closing again is harmless.
                fs.Close ();
                }
            catch (IOException)
                {
                }

            return;
            }

        /// <summary>
        /// Tests whether a configuration entry looks like a file-system path with a drive letter
        /// and colon or a double-backslash prefix. For example, "C:\Tasks\roots.xml" matches, while
        /// "Drawing\Main" has neither marker and does not.
        /// </summary>
        static bool IsValidFileFormat (string fileName)
            {
            Regex fileRegex = new Regex (@"([a-zA-Z]:|\\{2})+[^/:*?<>|]+.[^/:*?<>|]+$", RegexOptions.IgnoreCase);
            return fileRegex.IsMatch (fileName);
            }

        /// <summary>
        /// Builds the root task list from the MS_GUITASKTREEROOT configuration variable. Each
        /// semicolon-separated entry is either a task path or a file whose RootTasks/TaskPath
        /// entries are added in its place. Returns null when the variable is unset or nothing was
        /// collected.
        /// </summary>
        static string[] GetGuiTaskRoots ()
            {
            bool      isPath;
            string    envTreeRootVariable;
            List <string> rootPathList = new List <string> ();

            isPath = true;
            envTreeRootVariable = ConfigurationManager.GetVariable ("MS_GUITASKTREEROOT");

            if (null != envTreeRootVariable)
                {
                char[] semiColon = new char[1];
                semiColon [0] = ';';

                string[] envTreeRootVariables;
                // Doubled semicolons yield empty entries. These fail the file pattern and are
                // added as empty strings.
                envTreeRootVariables = envTreeRootVariable.Split (semiColon);
                
                for (int i = 0; i < envTreeRootVariables.Length; i++)
                    {
                    string fileOrPath = envTreeRootVariables[i];

                    // Entries without a drive or UNC prefix skip the file system entirely and are
                    // used verbatim as task paths.
                    if (IsValidFileFormat (fileOrPath))
                        {
                        try 
                            {
                            FileInfo path = new System.IO.FileInfo (fileOrPath);
                            // FileInfo.Exists is true only for an existing file. A missing path
                            // falls to the else branch and is kept verbatim.
                            if (null != path && isPath == path.Exists)
                                {
                                // A file without the Directory attribute is parsed for TaskPath
                                // entries and is not itself added to the list.
                                if (0 == (File.GetAttributes (fileOrPath) & System.IO.FileAttributes.Directory))
                                    GetRootPathsFromFile (rootPathList, fileOrPath);
                                else
                                    rootPathList.Add (fileOrPath);
                                }
                            else
                                rootPathList.Add (fileOrPath);
                            }
                        catch (System.Exception)
                            {
                            // Any failure while probing or parsing, including an XmlException from
                            // GetRootPathsFromFile, keeps the entry as a literal path instead of
                            // aborting the whole list.
                            rootPathList.Add (fileOrPath);
                            }
                        }
                    else
                        rootPathList.Add (fileOrPath);
                    }

                // The list is empty only when every entry was a file that contributed no TaskPath
                // elements.
                if (rootPathList.Count > 0)
                    return rootPathList.ToArray ();
                }

            return null;
            }

        /// <summary>
        /// Returns a native pointer to the string property at accessString, or a null pointer when
        /// the property is absent or null. The conversion itself is done by GetReturnStringPointer.
        /// </summary>
        static unsafe char* GetInstanceStringPointer (IECInstance ecInstance, string accessString)
            {
            string returnString = ECInstanceHelper.GetInstanceStringValue(ecInstance, accessString, null);

            if (null == returnString)
                return (null);

            return GetReturnStringPointer (returnString);
            }

        /// <summary>
        /// Stores the flag read elsewhere when context menus are built; the setter has no other
        /// effect.
        /// </summary>
        public static void SetContextMenuDebug (bool showDebugEntries)
        {
            s_showDebugEntries = showDebugEntries;
        }


        /// <summary>
        /// Drops every cached keyboard string at once, so no mix of stale and fresh values remains.
        /// </summary>
        internal static void ClearKeyboardStrings ()
            {
            s_keyboardStrings = null;
            s_mainKeyboardStrings = null;
            s_taskKeyboardStrings = null;
            s_primaryKeyboardString = null;
            s_attributeKeyboardString = null;

            return;
            }

        public static bool ShowOrphanMainMenuEntries
            {
            get
                {
                return s_showOrphanMainMenuEntries;
                }

            set
                {
                s_showOrphanMainMenuEntries = value;
                }
            }

        public static ulong ActivateToolByPathCmdNum
            {
            get
                {
                // RCX_ACTIVATE-TOOL-BY-PATH
                return 9305281255077576704UL;
                }
            }


        /// <summary>
        /// Reads the string property at accessString, passing null when it is absent, and resolves
        /// it through the task-node overload.
        /// </summary>
        public static XDataTreeNode GetReferencedTaskNode (IECInstance taskInstance, string accessString)
            {
            return GetReferencedTaskNode (ECInstanceHelper.GetInstanceStringValue(taskInstance, accessString, null));
            }

        /// <summary>
        /// Same as GetReferencedTaskNode but resolves against main tasks.
        /// </summary>
        public static XDataTreeNode GetReferencedMainTaskNode (IECInstance taskInstance, string accessString)
            {
            return GetReferencedMainTaskNode (ECInstanceHelper.GetInstanceStringValue(taskInstance, accessString, null));
            }

        /// <summary>
        /// Resolves the referenced path as a named tool via GetReferencedNamedToolNode.
        /// </summary>
        public static XDataTreeNode GetReferencedToolNode (IECInstance toolInstance, string accessString)
            {
            return GetReferencedNamedToolNode (ECInstanceHelper.GetInstanceStringValue(toolInstance, accessString, null));
            }

        /// <summary>
        /// Activates whatever the path resolves to, choosing the route from the node's UIType.
        /// ToolContainer nodes are activated as tasks and ApplicationToolRef nodes as tools. A
        /// NamedToolRef is first redirected to the toolbox node named by its ToolPath. Any other
        /// type, such as NamedTool, activates the node itself.
        /// </summary>
        public static void ProcessActivateToolByPath (string toolpath)
            {
            // Null or empty paths are ignored silently.
            if ((null != toolpath) && (1 <= toolpath.Length))
                {
                XDataTreeNode toolToActivate;
                // GetToolNodeToProcess picks the main-task, task or toolbox tree from the path's
                // prefix.
                toolToActivate = GetToolNodeToProcess (toolpath);

                if (null != toolToActivate)
                    {
                    IECInstance toolInstance;
                    toolInstance = toolToActivate.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

                    if (null != toolInstance)
                        {
                        IECPropertyValue pType;
                        pType = toolInstance.GetPropertyValue("UIType");

                        // UIType is read from the node's base-class instance.
                        if (pType.StringValue.Equals("ToolContainer"))
                            ActivateTaskInstance (toolToActivate);
                        else if (pType.StringValue.Equals("ApplicationToolRef"))
                            ActivateToolInstance (toolToActivate);
                        else
                            {
                            // A NamedToolRef whose ToolPath is missing or null falls through and
                            // activates the reference node itself.
                            if (pType.StringValue.Equals("NamedToolRef"))
                                {
                                IECPropertyValue pToolPath;
                                pToolPath = toolInstance.GetPropertyValue("NamedToolRef.ToolPath");

                                if ((null != pToolPath) && !pToolPath.IsNull)
                                    {
                                    // ToolNames are combinations of Task/Tool strings that must match the toolbox....
                                    XDataTreeNode namedToolNode;
                                    // The referenced path is looked up only in the toolbox trees,
                                    // never in the task trees.
                                    namedToolNode = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath (pToolPath.StringValue);

                                    // An unresolved reference abandons the activation entirely
                                    // instead of activating the reference node.
                                    if (null == namedToolNode)
                                        return;

                                    toolToActivate = namedToolNode;
                                    }
                                }

                            // toolToActivate cannot be null at this point, because a null result
                            // either returned earlier or never replaced the node.
                            if (null != toolToActivate)
                                ActivateToolInstance (toolToActivate);
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Public entry point that wraps ProcessActivateToolByPath in the reentrancy guard. If
        /// activating a tool triggers another ActivateToolByPath call, the inner call is ignored.
        /// </summary>
        public static void ActivateToolByPath (string toolpath)
            {
            // The flag is cleared once ProcessActivateToolByPath returns or throws.
            if (!s_currentlyProcessingCmd)
                {
                s_currentlyProcessingCmd = true;
                try
                    {
                    ProcessActivateToolByPath (toolpath);
                    }
                finally
                    {
                    s_currentlyProcessingCmd = false;
                    }
                }

            return;
            }

        /// <summary>
        /// Checks the node's per-type Dimension property against the active model. A mismatch
        /// starts the default command, shows a message and returns false. A missing UIType or
        /// Dimension counts as compatible.
        /// </summary>
        static unsafe bool ToolDimensionOK (XDataTreeNode toolToActivate)
            {
            IECPropertyValue pType;
            IECInstance toolInstance = toolToActivate.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            pType = toolInstance.GetPropertyValue("UIType");

            if ((null != pType) && !pType.IsNull)
                {
                IECPropertyValue pDimension;
                // The property name is built from the type. For example, UIType "ToolContainer"
                // reads "ToolContainer.Dimension".
                pDimension = toolInstance.GetPropertyValue(string.Format("{0}.Dimension", pType.StringValue));

                if ((null != pDimension) && !pDimension.IsNull)
                    {
                    // A nonzero result from the native check means the active model is 3D, so only
                    // a TwoD-only tool is rejected in this branch.
                    if (0 != MicroStationAPI.mdlModelRef_is3dModel (MicroStationAPI.mdlModelRef_getActive ()))
                        {
                        // Each mismatch direction reports a different message number, 0x80 here
                        // and 0x03 in the 2D-model branch.
                        if ((int) UserInterfaceDimensionType.TwoD == pDimension.IntValue)
                            {
                            MicroStationAPI.mdlState_startDefaultCommand();
                            MicroStationAPI.mdlOutput_errorNum (MessageListNumber.Bentley, 0x80);
                            return false;
                            }
                        }
                    else if ((int) UserInterfaceDimensionType.ThreeD == pDimension.IntValue)
                        {
                        MicroStationAPI.mdlState_startDefaultCommand();
                        MicroStationAPI.mdlOutput_errorNum (MessageListNumber.Bentley, 0x03);
                        return false;
                        }
                    }
                }

            return true;
            }

        /// <summary>
        /// Evaluates with no DGN file pointer, so named expressions are looked up with IntPtr.Zero.
        /// </summary>
        public static bool IsCriteriaTrue (string expression, bool defaultForEmptyOrNone)
            {
            return IsCriteriaTrue (expression, IntPtr.Zero, defaultForEmptyOrNone);
            }

        /// <summary>
        /// Evaluates a criteria string to a bool. Any result that cannot be read as a bool yields
        /// defaultForEmptyOrNone: an empty string, the localized or literal "None", a named
        /// expression that is not found, a null or non-bool result, or an exception.
        /// </summary>
        public static bool IsCriteriaTrue (string expression, IntPtr dgnFilePtr, bool defaultForEmptyOrNone)
            {
            // Checking for empty here also keeps GetInlineExpression from calling Trim on null.
            if (String.IsNullOrEmpty(expression))
                return defaultForEmptyOrNone;

            // Both comparisons ignore case, so "none" or "NONE" also return the default.
            if (0 == String.Compare(XDataTreeSessionMgr.GetLocalizedString("LABEL_None"), expression, true))
                return defaultForEmptyOrNone;

            if (0 == String.Compare("None", expression, true))
                return defaultForEmptyOrNone;
            
            // note:  errors generate an exception....
            try
                {
                object result = null;

                string inlineExpression;
                StringCollection requiredSymbolSets = new StringCollection();

                // Splits a leading "[set1,set2]" prefix into requiredSymbolSets. It returns null
                // when there is no such prefix, and null sends control to the named-expression
                // lookup.
                inlineExpression = GetInlineExpression (expression, requiredSymbolSets);

                // "[A]" with nothing after the bracket yields an empty expression. That also takes
                // the named branch, which then looks up the whole original text "[A]" as a name.
                if (!String.IsNullOrEmpty(inlineExpression))
                    {
                    result = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.EvaluateExpression(inlineExpression, null, requiredSymbolSets);
                    }
                else
                    {
                    NamedExpression namedExpression;

                    // The final false argument is passed to the manager as given; the manager
                    // resolves the name in the context of dgnFilePtr.
                    namedExpression = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.GetExpressionByNameAndFilePtr(expression, dgnFilePtr, false);
                                        
                    if (null == namedExpression)
                        return defaultForEmptyOrNone;

                    // Only the expression named IsSheetIndexTree gets its "SheetIndex" references
                    // rewritten to "FederatedSheetIndex", and only when
                    // Utility.UseFederatedSheetIndexModel returns true, before evaluation.
                    if ("IsSheetIndexTree" == namedExpression.Name)
                        {
                        if (namedExpression.Expression.Contains("SheetIndex") && Utility.UseFederatedSheetIndexModel())
                            namedExpression.Expression = namedExpression.Expression.Replace("SheetIndex", "FederatedSheetIndex");
                        }
                    
                    result = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.EvaluateExpression(namedExpression.Expression, null, namedExpression.RequiredSymbolSets);
                    }

                // Evaluation errors surface as exceptions and are swallowed by the catch below, so
                // the method itself never throws for a bad expression.
                if (null == result)
                    return defaultForEmptyOrNone;


                Type boolType = typeof(bool);

                // An exact type check: a non-bool result falls through to the default and is never
                // converted to a bool.
                if (result.GetType() == boolType)
                    {
                    return (bool)result;
                    }
                }
            catch (System.Exception) {}

            return defaultForEmptyOrNone;
            }

        /// <summary>
        /// Null or null-valued properties return the default without evaluating anything.
        /// </summary>
        public static bool IsCriteriaTrue (IECPropertyValue criteriaProperty, IntPtr dgnFilePtr, bool defaultForEmptyOrNone)
            {
            if (null != criteriaProperty && !criteriaProperty.IsNull)
                {
                return (IsCriteriaTrue (criteriaProperty.StringValue, dgnFilePtr, defaultForEmptyOrNone));
                }

            return defaultForEmptyOrNone;
            }

        /// <summary>
        /// Parses an inline criteria of the form "[sets]expression". For example, "[A,B]IsOn"
        /// trims, finds '[' at 0 and ']' at 4, sets requiredSymbolSets to A and B, and returns
        /// "IsOn". It returns null for text without a leading '[', for "[]", for a missing ']' or
        /// when requiredSymbolSets is null.
        /// </summary>
        public static string GetInlineExpression (string inExpression, StringCollection requiredSymbolSets)
            {
            // inExpression must not be null, because Trim is called without a check.
            string returnExpression = inExpression.Trim();

            if (!String.IsNullOrEmpty(returnExpression))
                {
                if (null != requiredSymbolSets)
                    {
                    int index;
                    // Adding 1 turns "first character is '['" into the test index == 1, and "no
                    // '['" into index == 0.
                    index = returnExpression.IndexOf('[', 0) + 1;

                    if (1 == index)
                        {
                        int compEndPos = returnExpression.IndexOf(']', 0);

                        // compEndPos must exceed 1 so the brackets hold at least one character;
                        // "[]" has ']' at 1 and is rejected.
                        if (1 < compEndPos)
                            {
                            // compEndPos is the index of the r square brace, so we take substring one past it.....
                            requiredSymbolSets.Clear ();

                            // With RemoveEmptyEntries, a list such as "A,,B" yields only A and B.
                            // The sets replace any previous contents of the collection.
                            string requireString = returnExpression.Substring (1, compEndPos - 1);
                            returnExpression = returnExpression.Substring (compEndPos + 1);
                            char[] symbol = new char[1];
                            symbol[0] = ',';

                            string[] requiredSymbols = requireString.Split (symbol, StringSplitOptions.RemoveEmptyEntries);

                            requiredSymbolSets.AddRange (requiredSymbols);

                            return returnExpression;
                            }
                        }
                    }
                }

            // A null return, not an empty string, is what tells IsCriteriaTrue to try a named
            // expression.
            return null;
            }

        /// <summary>
        /// Reports whether a menu already holds an entry with this label, compared ignoring case
        /// under the current culture. Separators ("-") never count as duplicates, so several can
        /// coexist.
        /// </summary>
        public static bool MenuContainsMatchingEntry (List<ManagedEditMenuData> parentMenuCollection, string name)
            {
            if (name.Equals ("-"))
                return false;

            foreach (ManagedEditMenuData menuEntry in parentMenuCollection)
                {
                if (String.Equals (menuEntry.label, name, System.StringComparison.CurrentCultureIgnoreCase))
                    return true;
                }

            return false;
            }

        /// <summary>
        /// Opens the toolbox for a path resolved by GetToolNodeToProcess. An unresolved path does
        /// nothing.
        /// </summary>
        public static void LoadToolBoxTreeModel (string toolPath, int viewNumber, bool openAtCursor)
            {
            XDataTreeNode taskToOpen;

            taskToOpen = GetToolNodeToProcess (toolPath);

            if (null != taskToOpen)
                LoadToolBoxTreeModelByNode (taskToOpen, viewNumber, openAtCursor);

            return;
            }

        /// <summary>
        /// Looks only in the task trees, not in the toolbox or main-task trees.
        /// </summary>
        public static void LoadTaskToolBoxTreeModel (string taskToolBoxPath, int viewNumber, bool openAtCursor)
            {
            XDataTreeNode taskNode;

            taskNode = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPath (taskToolBoxPath); // don't bother to handle false opens.....

            // When openAtCursor is true and the path is not found, nothing is called.
            if ((null != taskNode) || !openAtCursor)
                LoadToolBoxTreeModelByNode (taskNode, viewNumber, openAtCursor); // in "False open" scenarios we call to cleanup open drop down elements

            return;
            }

        /// <summary>
        /// Opens the node whose path hash matches. The toolbox trees are searched first, then the
        /// task trees, then the main-task trees, so the first tree holding the hash wins. Returns 0
        /// on success and 32768 when no tree holds it.
        /// </summary>
        public static int LoadToolBoxTreeModelByPathHash (int toolboxPathHash, int viewNumber, bool openAtCursor)
            {
            XDataTreeNode taskToOpen;

            taskToOpen = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPathHash (toolboxPathHash);

            if (null != taskToOpen)
                {
                LoadToolBoxTreeModelByNode (taskToOpen, viewNumber, openAtCursor);
                return 0;
                }

            taskToOpen = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPathHash (toolboxPathHash);

            if (null != taskToOpen)
                {
                LoadToolBoxTreeModelByNode (taskToOpen, viewNumber, openAtCursor);
                return 0;
                }

            taskToOpen = XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPathHash (toolboxPathHash);

            if (null != taskToOpen)
                {
                LoadToolBoxTreeModelByNode (taskToOpen, viewNumber, openAtCursor);
                return 0;
                }

            // Unlike GetToolBoxPathFromPathHash, a zero hash is not rejected early here; it is
            // simply searched in all three trees.
            return 32768;
            }

        /// <summary>
        /// Maps a path hash back to a path string, using the same tree order as
        /// LoadToolBoxTreeModelByPathHash. Returns null for a zero hash or when no tree holds it.
        /// </summary>
        public static string GetToolBoxPathFromPathHash (int toolboxPathHash)
            {
            if (0 == toolboxPathHash)
                return null;

            XDataTreeNode toolBoxNode;

            toolBoxNode = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPathHash (toolboxPathHash);

            if (null != toolBoxNode)
                return GetToolPathString(toolBoxNode);

            toolBoxNode = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPathHash (toolboxPathHash);

            if (null != toolBoxNode)
                return GetToolPathString(toolBoxNode);

            toolBoxNode = XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPathHash (toolboxPathHash);

            if (null != toolBoxNode)
                return GetToolPathString(toolBoxNode);

            return null;
            }

        /// <summary>
        /// Returns true when the container should be hidden. A null instance is hidden, and a
        /// container without ShowHideCriteria is shown.
        /// </summary>
        public static bool HideToolContainer (IECInstance toolInstance, IntPtr dgnFilePtr)
            {
            if (null != toolInstance)
                {
                IECPropertyValue pCriteria;
                pCriteria = toolInstance.GetPropertyValue("ToolContainer.ShowHideCriteria");

                // Passing true as the default means a criteria that errors or is not boolean
                // leaves the container visible.
                if ((null != pCriteria) && !pCriteria.IsNull)
                    return (!IsCriteriaTrue (pCriteria.StringValue, dgnFilePtr, true));

                return false;
                }

            return true;
            }

        /// <summary>
        /// Returns false for a null instance, true when dimension is 0 (no restriction) or when the
        /// container has no Dimension property. Otherwise a ThreeD request rejects TwoD-only
        /// containers, and any other nonzero request rejects ThreeD-only containers.
        /// </summary>
        public static bool IsToolContainerDimensionOK (IECInstance toolInstance, int dimension)
            {
            if (null == toolInstance)
                return false;

            if (0 == dimension)
                return true;

            IECPropertyValue pProperty;

            pProperty = toolInstance.GetPropertyValue("ToolContainer.Dimension");

            if ((null != pProperty) && !pProperty.IsNull)
                {
                // For example, a ThreeD request against a container marked TwoD returns false,
                // while a ThreeD request against an unmarked container returns true.
                if ((int) UserInterfaceDimensionType.ThreeD == dimension)
                    {
                    if ((int) UserInterfaceDimensionType.TwoD == pProperty.IntValue)
                        return false;
                    }
                else if ((int) UserInterfaceDimensionType.ThreeD == pProperty.IntValue)
                    return false;
                }

            return true;
            }

        /// <summary>
        /// Fills the native tool data with the icon of the first leaf reached by repeatedly
        /// following the first child; recursion depth equals tree depth. A NamedToolRef leaf
        /// borrows the icon of the toolbox node it names, a NamedTool uses its own icon and an
        /// ApplicationToolRef uses its RscIcon. A ToolContainer leaf sets nothing.
        /// </summary>
        unsafe internal static void SetTaskIconDataFromFirstChildTool (ToolData* toolDataP, XDataTreeNode toolDataNode )
            {
            if (null != toolDataNode)
                {
                XDataTreeChildNodesCollection childNodes = toolDataNode.ChildNodes;

                // Only the first child at each level is followed; later siblings never supply the
                // icon.
                if (childNodes.Count > 0)
                    {
                    SetTaskIconDataFromFirstChildTool (toolDataP, childNodes.GetNodeAtIndex (0));
                    }
				else
					{
					ECInstanceList ecInstanceList;
					// The original instance list is preferred when the node has one, falling back
					// to the node's current instance.
					ecInstanceList = toolDataNode.OriginalECInstanceList;

					IECInstance taskECInstance;

					if (null != ecInstanceList)
						taskECInstance = XDataTreeManager.GetECInstanceByClassName (ecInstanceList, DgnlibUserInterfaceManager.BaseClassName);
					else
						taskECInstance = toolDataNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

					if (null != taskECInstance)
						{
						IECPropertyValue pType;
						pType = taskECInstance.GetPropertyValue("UIType");

						// A leaf that is still a ToolContainer is an empty container and
						// contributes no icon.
						if (!pType.StringValue.Equals("ToolContainer"))
							{
							if (pType.StringValue.Equals("NamedToolRef"))
								{
								string namedToolReferencePath;
								// A missing or empty ToolPath leaves the tool data unchanged.
								namedToolReferencePath = ECInstanceHelper.GetInstanceStringValue(taskECInstance, "NamedToolRef.ToolPath", null);

								if (!String.IsNullOrEmpty (namedToolReferencePath))
									{
									XDataTreeNode toolNode;

									// The reference is resolved only in the toolbox trees, and an
									// unresolved reference also leaves the data unchanged.
									toolNode = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath(namedToolReferencePath);

									if (null != toolNode)
										{
										ECInstanceList ecToolInstanceList;
										ecToolInstanceList = toolNode.OriginalECInstanceList;

										IECInstance toolECInstance;

										if (null != ecToolInstanceList)
											toolECInstance = XDataTreeManager.GetECInstanceByClassName (ecToolInstanceList, DgnlibUserInterfaceManager.BaseClassName);
										else
											toolECInstance = toolNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

										if (null != toolECInstance)
											SetTaskIconFromNameTool (toolDataP, toolECInstance);
										}
									}
								}
							else if (pType.StringValue.Equals("NamedTool"))
								{
								// A NamedTool leaf supplies its own icon through the same helper
								// used for resolved references.
								SetTaskIconFromNameTool(toolDataP, taskECInstance);
								}
							else if (pType.StringValue.Equals("ApplicationToolRef"))
								{
								// The RscIcon struct is passed even when it is absent, so
								// SetTreeRscIcon receives null in that case.
								IECValueContainer IECRscIcon = taskECInstance.GetPropertyValue("ApplicationToolRef.RscIcon") as IECValueContainer;
								SetTreeRscIcon(toolDataP, IECRscIcon);
								}
							}
						}
					}
                }

            return;
            }

        /// <summary>
        /// Builds native criteria data for a criteria string and a DGN file name. It returns a null
        /// pointer for a null, empty or "None" value (localized or literal, ignoring case). The
        /// caller receives the pointer returned by mdlDgnLib_buildCriteria.
        /// </summary>
        internal static unsafe ExpressionUICriteria* SetCriteriaData (IECPropertyValue criteriaProperty, string dgnFileName)
            {
            if (null != criteriaProperty && !criteriaProperty.IsNull && !String.IsNullOrEmpty(criteriaProperty.StringValue))
                {
                string noneString;

                noneString = XDataTreeSessionMgr.GetLocalizedString("LABEL_None");

                // These are the same "None" tests IsCriteriaTrue uses, so both treat a missing
                // criteria the same way.
                if (0 == String.Compare(noneString, criteriaProperty.StringValue, true))
                    return (null);

                if (0 == String.Compare("None", criteriaProperty.StringValue, true))
                    return (null);

                char* cCriteria;
                char* dgnFile;

                cCriteria = GetReturnStringPointer (criteriaProperty.StringValue);
                dgnFile = GetReturnStringPointer (dgnFileName);

                ExpressionUICriteria* foundCriteria;
                // The block is sized to exactly one ExpressionUICriteria.
                foundCriteria = (ExpressionUICriteria*) mdlMem_new ((UIntPtr) sizeof(ExpressionUICriteria));

                bool criteriaBuilt = false;

                try
                    {
                    if (null != foundCriteria)
                        {
                        // criteriaBuilt is set only after the build call returns, so the finally
                        // block frees the block only when the build throws.
                        ExpressionUICriteria* builtCriteria = mdlDgnLib_buildCriteria (foundCriteria, cCriteria, dgnFile);
                        criteriaBuilt = true;
                        return builtCriteria;
                        }

                    criteriaBuilt = true;
                    return (null);
                    }
                finally
                    {
                    // A null allocation also sets criteriaBuilt, so mdlMem_free is never given a
                    // null pointer.
                    if (!criteriaBuilt)
                        mdlMem_free (foundCriteria, (UIntPtr) sizeof(ExpressionUICriteria));									
                    }
                }

            return (null);
            }



        /// <summary>
        /// refreshes the contents of the Task Tool Tree, matching the changes made in the apps Task Edit Dialog
        /// </summary>
        public static void RefreshTaskTools ()
            {
            mdlDgnLib_refreshTaskTools ();
            }

        /// <summary>
        /// Returns the product name from the resource strings.
        /// </summary>
        public static string GetApplicationName ()
            {
            return Bentley.PowerPlatform.Resx.ProductNames_ProductName;
            }

        /// <summary>
        /// Chooses the tree from the path's prefix. The main-task prefix is tested first, then the
        /// task prefix, and any other path is looked up in the toolbox trees. Because of this
        /// order, a path carrying the main-task prefix is never given to the task tree, even if it
        /// also starts with the task prefix.
        /// </summary>
        public static XDataTreeNode GetToolNodeToProcess (string toolPath)
            {
            if ((null != toolPath) && (1 <= toolPath.Length))
                {
                XDataTreeNode toolToActivate;

                string mainTaskPathPrefix = XDataTreeSessionMgr.MainTaskDataTrees.HashValuePrefix;
                int mainTaskKeyLen = mainTaskPathPrefix.Length;

                // Math.Min keeps Substring in range when the path is shorter than the prefix.
                string toolPathPrefix = toolPath.Substring (0, Math.Min (mainTaskKeyLen, toolPath.Length));

                // The path must be strictly longer than the prefix, so a path equal to the bare
                // prefix goes to the other trees.
                if ((toolPath.Length > mainTaskKeyLen) && toolPathPrefix.Equals (mainTaskPathPrefix))
                    {
                    string mainTaskPath;

                    mainTaskPath = toolPath.Substring (2); // skip the leading "//" of the prefix
                    toolToActivate = XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPath (mainTaskPath);
                    }
                else
                    {
                    string taskPathPrefix = XDataTreeSessionMgr.TaskDataTrees.HashValuePrefix;
                    int taskKeyLen = taskPathPrefix.Length;

                    toolPathPrefix = toolPath.Substring (0, Math.Min (taskKeyLen, toolPath.Length));

                    if ((toolPath.Length > taskKeyLen) && toolPathPrefix.Equals (taskPathPrefix))
                        {
                        string taskPath = toolPath.Substring (1); // skip the leading "/" of the prefix
                        toolToActivate = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPath (taskPath);
                        }
                    else
                        {
                            // Any path without a recognised prefix is treated as a toolbox path as
                            // given.
                            toolToActivate = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath (toolPath);
                        }
                    }

                // Returns null when the chosen tree has no node for the path; no other tree is
                // tried.
                return toolToActivate;
                }

            return null;
            }

        #region Virtual Model

        /// <summary>
        /// A thin wrapper over the native call that loads application tools into the virtual
        /// library.
        /// </summary>
        public static void LoadMdlApplicationToolsIntoVirtualDgnLib ()
            {
            mdlDgnLib_loadApplicationToolsIntoVirtualLib ();
            return;
            }

        #endregion

        public static void PublishAvailableToolBoxList ()
            {
            return;
            }

        /// <summary>
        /// Exports icon data from the active model's DGN model into destinationDirectory and
        /// returns the native status. A null or empty directory passes a null pointer to the same
        /// native call.
        /// </summary>
        public static unsafe int ExportIconsFromCurrentFile (string destinationDirectory)
            {
            if ((null != destinationDirectory) && (0 != destinationDirectory.Length))
                {
                IntPtr ptr;
                // The directory is copied as a UTF-16 string to unmanaged memory for the native
                // call.
                ptr = Marshal.StringToHGlobalUni(destinationDirectory);
                char* tDirectory = (char *) ptr.ToPointer();

                int rVal;
                rVal = mdlDgnLib_exportIconData (MicroStationAPI.mdlModelRef_getDgnModel(MicroStationAPI.mdlModelRef_getActive ()), tDirectory);

                IntPtr freePtr = new IntPtr(tDirectory);
                // The unmanaged copy is freed right after the native call returns.
                Marshal.FreeHGlobal (freePtr);

                return rVal;
                }

            return mdlDgnLib_exportIconData (MicroStationAPI.mdlModelRef_getDgnModel(MicroStationAPI.mdlModelRef_getActive ()), null);
            }

        /// <summary>
        /// Empties the menu handler's cached data on the two virtual owners named below; an owner
        /// that is not present is skipped.
        /// </summary>
        public static void ClearCachedMenuData ()
            {
            ECIXDataTreeOwner virtualOwner;
            virtualOwner = XDataTreeManager.GetOwnerByVirtualDgnName ("__MicroStation__");

            if (null != virtualOwner)
                virtualOwner.EmptyCachedData (XDataTreeSessionMgr.MenuDataTrees.HandlerID);

            ECIXDataTreeOwner virtualModificationsOwner;
            virtualModificationsOwner = XDataTreeManager.GetOwnerByVirtualDgnName ("__RscModifications__");

            if (null != virtualModificationsOwner)
                virtualModificationsOwner.EmptyCachedData (XDataTreeSessionMgr.MenuDataTrees.HandlerID);
            }

        /// <summary>
        /// Refreshes the native menus unless capability 643 is enabled. The cached menu data is
        /// cleared only when no XDataTree edit dialogs are open.
        /// </summary>
        public static void RefreshMicroStationMenu ()
            {
            if (!Session.Instance.IsCapabilityEnabled (643))
                mdlDgnLib_refreshMenus ();

            // Cached data stays in place while any edit dialog is open.
            if (0 == XDataTreeSessionMgr.XDataTreeEditDialogs.Count)
                ClearCachedMenuData();

            return;
            }

        /// <summary>
        /// Unlike RefreshMicroStationMenu, this always refreshes and never clears cached data.
        /// </summary>
        public static void RefreshSystemMenu ()
            {
            mdlDgnLib_refreshMenus ();
            return;
            }

        #region Globals Interop

        /// <summary>
        /// Single-tool form of UpdateHiddenToolList. Each parameter is wrapped in a one-element
        /// array so that index 0 of every array describes the same tool.
        /// </summary>
        public static void UpdateHiddenToolList (string toolBoxPath, string toolBoxOwnerTask, string resourceTaskId, int resourceType, int resourceId, bool makeHidden)
            {
            string[] taskIds = new string[1];

            taskIds [0] = resourceTaskId;

            int[] types = new int[1];
            types[0] = resourceType;

            int[] ids = new int[1];
            ids[0] = resourceId;

            // The showHideFlags entry carries makeHidden, so true marks the tool as hidden.
            bool[] showHideFlags = new bool[1];
            showHideFlags[0] = makeHidden;

            UpdateHiddenToolList (toolBoxPath, toolBoxOwnerTask, taskIds, types, ids, showHideFlags);

            return;
            }

        /// <summary>
        /// Passes 0 to the native push call; InterfaceUserPrefFilePopClose is the matching pop.
        /// </summary>
        public static void InterfaceUserPrefFilePushOpen ()
            {
            mdlDialog_interfaceUserPrefFilePushOpen (0);
            }

        public static void InterfaceUserPrefFilePopClose ()
            {
            mdlDialog_interfaceUserPrefFilePopClose ();
            }

        /// <summary>
        /// Fills menu icon data from a NamedTool's icon. Resource icons ("RscIcon" or "ModRscIcon")
        /// go through SetRscToolMenuData. Bitmap icons set the type, the name and a keyin that
        /// activates the tool by its full path. When NamedToolType is missing, menuData is left
        /// unchanged.
        /// </summary>
        public static void SetNamedToolMenuData (ManagedEditMenuData menuData, XDataTreeNode toolDataNode, IECInstance toolInstance)
            {
            IECPropertyValue pValue;
            pValue = toolInstance.GetPropertyValue ("NamedTool.Icon.NamedToolType");

            if ((null != pValue) && !pValue.IsNull)
                {
                // Both resource-icon kinds take the same path.
                if (pValue.StringValue.Equals ("RscIcon") || pValue.StringValue.Equals ("ModRscIcon"))
                    {
                    IECValueContainer IECRscIcon;
                    IECRscIcon = toolInstance.GetPropertyValue ("NamedTool.Icon.RscIcon") as IECValueContainer;

                    // The third argument is true only on this NamedTool path.
                    SetRscToolMenuData (menuData, IECRscIcon, true);
                    }
                else
                    {
                    IECPropertyValue pType;
                    pType = toolInstance.GetPropertyValue ("NamedTool.Icon.BitMapIcon.BitMapType");

                    // BitMapType is read without a null check, unlike the other properties here.
                    menuData.iconType = (uint) pType.IntValue;

                    IECPropertyValue pName;
                    pName = toolInstance.GetPropertyValue ("NamedTool.Icon.BitMapIcon.BitMapName");

                    // An empty bitmap name leaves any existing iconName in place.
                    if ((null != pName) && !pName.IsNull && (0 < pName.StringValue.Length))
                        menuData.iconName = pName.StringValue;

                    // Only the bitmap branch sets unparsed, which becomes the "CUSTOMIZE ACTIVATE
                    // TOOL" keyin followed by the node's full path.
                    menuData.unparsed = string.Format("CUSTOMIZE ACTIVATE TOOL {0}", toolDataNode.FullPath);
                    }
                }

            return;
            }

        #endregion
        }
    }
