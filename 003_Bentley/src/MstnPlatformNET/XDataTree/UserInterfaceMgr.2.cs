using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Elements;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.GeometryNET;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.XDataTree
    {    
    /// <summary>
    /// User Interface Manager 
    /// </summary>
    public partial class UserInterfaceMgr
        {
        #region Private Fields

        static TaskActivatedEventHandler onActivateTask;
        static ToolActivatedEventHandler onActivateTool;
        static int s_TaskIconWidth = 24;
        static int s_TaskIconHeight = 24;
        static bool s_showDebugEntries = false;
        static bool s_showOrphanMainMenuEntries = false;
        static bool s_currentlyProcessingCmd = false;
        static string[]   s_keyboardStrings = null;
        static string[]   s_mainKeyboardStrings = null;
        static string[]   s_taskKeyboardStrings = null;
        static string     s_primaryKeyboardString = null;
        static string     s_attributeKeyboardString = null;

        #endregion   

        #region Events

        /// <summary>
        /// Handle responding to task selection events on the tool boxes.
        /// </summary>
        /// <remarks>
        /// Programs register their EventHandler to respond to task selection events, and so are informed of task selections.
        /// They are then responsible for installing their own tool boxes for setting their tasks.
        /// </remarks>
        public static event TaskActivatedEventHandler OnActivateTask
            {
            add { onActivateTask += value; }
            remove { onActivateTask -= value; }
            }

        /// <summary>
        /// Handle responding to tool selection events on the tool boxes.
        /// </summary>
        /// <remarks>
        /// Programs register their EventHandler to respond to tool selection events, and so are informed of tool selections.
        /// They are then responsible for installing their own tool boxes for setting their tools.
        /// </remarks>
        public static event ToolActivatedEventHandler OnActivateTool
            {
            add { onActivateTool += value; }
            remove { onActivateTool -= value; }
            }
            
        /// <summary>
        /// This function raises the onActivateTask event, and  is how programs (and classes within their domains) raise the TaskActivated
        /// event to communicate to client programs.
        /// </summary>
        /// <param name="taskPath">Path to the object that has been clicked and thus needs to be instantiated</param>
        public static void TriggerTaskActivatedEvent(string taskPath)
            {
            // Raises onActivateTask event
            if (onActivateTask != null)
                {
                onActivateTask(taskPath);
                }
            }

        /// <summary>
        /// This function raises the onActivateTool event, and  is how programs (and classes within their domains) raise the ToolActivated
        /// event to communicate to client programs.
        /// </summary>
        /// <param name="toolPath">Path to the object that has been clicked and thus needs to be instantiated</param>
        /// <param name="activationType">The way the tool should be activated - via the UI or via a KeyIn. Not all applications will use  this parameter.</param>
        public static void TriggerToolActivatedEvent(string toolPath, ToolActivationType activationType)
            {
            // Raises onActivateTool event
            if (onActivateTool != null)
                {
                onActivateTool(toolPath, activationType);
                }
            }

        #endregion

        #region other Public Methods
        
        /// <summary>
        /// Temporarily disables icon caching so that command for loading menus, etc. don't return the same thing when we don't want them to.
        /// </summary>
        /// <param name="value">true to disable, false to re-enable</param>
        /// <returns>true if icon caching was disabled before we called this function, false if it was enable</returns>
        public static bool TemporarilyDisableIconCaching(bool value) 
            {
            return mdlIcon_setCachingDisabled(value);
            }

        /// <summary>
        /// Gets information about an icon
        /// </summary>
        /// <param name="rscType">The restype of the icon</param>
        /// <param name="rscId">The resource ID of the icon</param>
        /// <param name="iconTaskId">Owner/task of the icon in KeyIn form (just the plugin name)</param>
        /// <param name="label">Label of the icon as specified in the resource file </param>
        /// <param name="flyoverLabel">Flyover label of the icon as specified in the resource file</param>
        /// <param name="taskId">Task ID from the icon</param>
        /// <param name="unparsed">The unparsed string (usually keyin) from the icon</param>
        /// <param name="treatAsPushButton">True if the button should be treated as a push button, false if it is a toggle</param>
        /// <param name="iconName">The name of the icon</param>
        /// <param name="fullPath">The full file path</param>
        /// <returns>XML Cookie from icon</returns>
        public static ulong GetIconData(int rscType, int rscId, ref string iconTaskId, ref string label, ref string flyoverLabel, ref string taskId, ref string unparsed, 
            ref bool treatAsPushButton, ref string iconName, string fullPath)
            {
            string fullKeyin = null;
            return GetIconData(rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// Gets information about an icon
        /// </summary>
        /// <param name="rscType">The restype of the icon</param>
        /// <param name="rscId">The resource ID of the icon</param>
        /// <param name="iconTaskId">Owner/task of the icon in KeyIn form (just the plugin name)</param>
        /// <param name="label">Label of the icon as specified in the resource file </param>
        /// <param name="flyoverLabel">Flyover label of the icon as specified in the resource file</param>
        /// <param name="taskId">Task ID from the icon</param>
        /// <param name="unparsed">The unparsed string (usually keyin) from the icon</param>
        /// <param name="treatAsPushButton">True if the button should be treated as a push button, false if it is a toggle</param>
        /// <param name="fullPath">The full file path</param>
        /// <returns>XML Cookie from icon</returns>
        public static ulong GetIconData(int rscType, int rscId, ref string iconTaskId, ref string label, ref string flyoverLabel, ref string taskId, ref string unparsed,
            ref bool treatAsPushButton, string fullPath)
            {
            string iconName;
            string fullKeyin;

            iconName = null;
            fullKeyin = null;
            return GetIconData(rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, ref unparsed, 
                ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// Gets information about an icon
        /// </summary>
        /// <param name="toolInstance">The ECInstance for the tool.</param>
        /// <param name="label">Label of the icon as specified in the resource file </param>
        /// <param name="flyoverLabel">Flyover label of the icon as specified in the resource file</param>
        /// <param name="taskId">Task ID from the icon</param>
        /// <param name="unparsed">The unparsed string (usually keyin) from the icon</param>
        /// <param name="treatAsPushButton">True if the button should be treated as a push button, false if it is a toggle</param>
        /// <param name="iconName">The name of the icon</param>
        /// <param name="fullKeyin">The full keyin if it overrides the default</param>
        /// <param name="fullPath">The full file path</param>
        /// <returns>XML Cookie from icon</returns>
        public static ulong GetIconData(IECInstance toolInstance, ref string label, ref string flyoverLabel, ref string taskId, ref string unparsed, 
            ref bool treatAsPushButton, ref string iconName, ref string fullKeyin, string fullPath)
            {
            IECValueContainer nestedRscIconStruct;
            int rscType;
            int rscId;
            string iconTaskId;

            nestedRscIconStruct = toolInstance.GetPropertyValue("ApplicationToolRef.RscIcon") as IECValueContainer;
           
            if (null == nestedRscIconStruct)
                return 0;
           
            treatAsPushButton = false;
                        
            rscType = ECInstanceHelper.GetInstanceIntValue(nestedRscIconStruct, "RscType", 0);
            rscId = ECInstanceHelper.GetInstanceIntValue(nestedRscIconStruct, "RscId", 0);
            
            if (rscId == 0)
                return 0;

            iconTaskId = ECInstanceHelper.GetInstanceStringValue(nestedRscIconStruct, "Owner", string.Empty);

            return GetIconData(rscType, rscId, ref iconTaskId, ref label, ref flyoverLabel, ref taskId, 
                ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// Gets information about an icon
        /// </summary>
        /// <param name="toolInstance">The ECInstance for the tool.</param>
        /// <param name="label">Label of the icon as specified in the resource file </param>
        /// <param name="flyoverLabel">Flyover label of the icon as specified in the resource file</param>
        /// <param name="taskId">Task ID from the icon</param>
        /// <param name="unparsed">The unparsed string (usually keyin) from the icon</param>
        /// <param name="treatAsPushButton">True if the button should be treated as a push button, false if it is a toggle</param>
        /// <param name="iconName">The name of the icon</param>
        /// <param name="fullPath">The full file path</param>
        /// <returns>XML Cookie from icon</returns>
        public static ulong GetIconData(IECInstance toolInstance, ref string label, ref string flyoverLabel, ref string taskId, ref string unparsed,
            ref bool treatAsPushButton, ref string iconName, string fullPath)
            {
            string fullKeyin = null;
            return GetIconData(toolInstance, ref label, ref flyoverLabel, ref taskId, ref unparsed, ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// Gets information about an icon
        /// </summary>
        /// <param name="toolInstance">The ECInstance for the tool.</param>
        /// <param name="label">Label of the icon as specified in the resource file </param>
        /// <param name="flyoverLabel">Flyover label of the icon as specified in the resource file</param>
        /// <param name="taskId">Task ID from the icon</param>
        /// <param name="unparsed">The unparsed string (usually keyin) from the icon</param>
        /// <param name="treatAsPushButton">True if the button should be treated as a push button, false if it is a toggle</param>
        /// <param name="fullPath">The full file path</param>
        /// <returns>XML Cookie from icon</returns>
        public static ulong GetIconData(IECInstance toolInstance, ref string label, ref string flyoverLabel, ref string taskId, ref string unparsed,
            ref bool treatAsPushButton, string fullPath)
            {
            string iconName;
            string fullKeyin;

            iconName = null;
            fullKeyin = null;
            return GetIconData(toolInstance, ref label, ref flyoverLabel, ref taskId, ref unparsed, 
                ref treatAsPushButton, ref iconName, ref fullKeyin, fullPath);
            }

        /// <summary>
        /// Empties the cached icon data parsed from MDL applications, so that it is parsed again the next time it is needed.
        /// </summary>
        public static void EmptyMdlIconDataCache()
            {
            clearMdlIconDataCache();
            }

        /// <summary>
        /// Gets the paths for the task roots from provided file 
        /// </summary>
        /// <param name="pathList"> A collection of the paths from the root task tree file</param>
        /// <param name="fullFileName"> The file name of the root task tree path file.</param>
        public static void GetRootPathsFromFile(List<string> pathList, string fullFileName)
            {
            try
                {
                using (FileStream fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                {
                System.Xml.XmlDocument pathXML = new System.Xml.XmlDocument();
                pathXML.XmlResolver = null;
                pathXML.Load(fs);
                foreach (System.Xml.XmlNode pathNode in pathXML.SelectNodes(@"//RootTasks/TaskPath"))
                    {
                    string path = pathNode.InnerText;
                    pathList.Add(path);
                    }
                fs.Close();
                }
                }
            catch (System.IO.IOException)
                {
                }
            }

        #endregion

        #region Private Methods
        /// <summary>
        /// Method to verify that the file name supplied is in proper path file name format.
        /// </summary>
        /// <param name="fileName">The full path name</param>
        /// <returns>True if the file name is in proper path format, false if it's not.</returns>
        static private bool IsValidFileFormat(string fileName)
            {          
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"([a-zA-Z]:|\\{2})+[^/:*?<>|]+.[^/:*?<>|]+$");
            return re.IsMatch(fileName);
            }

        /// <summary>
        /// Gets an array of strings that represent the names of the GUI task root nodes
        /// </summary>
        /// <returns>an array of root node names if ones are specified otherwise null.</returns>
        static private string[] GetGuiTaskRoots()
            {
            string[] rootNodeNameList;
            string variableValue;
            List<string> rootNodes = new List<string>();

            variableValue = ConfigurationManager.GetVariable("MS_GUITASKTREEROOT");
            if (null != variableValue)
                {
                rootNodeNameList = variableValue.Split(';');

                for (int i = 0; i < rootNodeNameList.Length; i++)
                    {
                    string nodeName = rootNodeNameList[i];
                    if (!IsValidFileFormat(nodeName))
                        {
                        rootNodes.Add(nodeName);
                        continue;
                        }

                    try
                        {
                        FileInfo fileInfo = new FileInfo(nodeName);
                        if (fileInfo.Exists)
                            {
                            if ((File.GetAttributes(nodeName) & FileAttributes.Directory) == 0)
                                {
                                GetRootPathsFromFile(rootNodes, nodeName);
                                }
                            else
                                {
                                rootNodes.Add(nodeName);
                                }
                            }
                        else
                            {
                            rootNodes.Add(nodeName);
                            }
                        }
                    catch(System.Exception)
                        {
                        rootNodes.Add(nodeName);
                        }
                    }

                if (rootNodes.Count > 0)
                    {
                    return rootNodes.ToArray();
                    }
                }

            return null;
            }

        /// <summary>
        /// Gets the string value of a specific member in an EC Instance
        /// </summary>
        /// <param name="ecInstance">An ECInstance</param>
        /// <param name="accessString">The access string to the member in question</param>
        /// <returns>The string reference to the member value</returns>
        static private unsafe char* GetInstanceStringPointer(IECInstance ecInstance, string accessString)
            {
            string memberString;

            memberString = ECInstanceHelper.GetInstanceStringValue(ecInstance, accessString, null);

            if(null == memberString)
                return null;
            return GetReturnStringPointer(memberString);
            }

        #endregion

        #region Keyin related methods

        /// <summary>
        /// Sets whether we show debugging entries in the menu or not.
        /// </summary>
        /// <param name="showDebugEntries">true means we show debug entries, false means we don't</param>
        public static void SetContextMenuDebug(bool showDebugEntries)
            {
            s_showDebugEntries = showDebugEntries;
            }

        /// <summary>
        /// Clears the class variables that hold the keyboard strings, so that it must be loaded again when needed.
        /// </summary>
        internal static void ClearKeyboardStrings() 
            {
            s_keyboardStrings = null;     
            s_mainKeyboardStrings = null;
            s_taskKeyboardStrings = null;
            s_primaryKeyboardString = null;
            s_attributeKeyboardString = null;      
            }   

        /// <summary>
        /// Sets / gets whether to show orphaned main menu entries that have no visible child tools.
        /// </summary>
        public static bool ShowOrphanMainMenuEntries
            { 
            get { return s_showOrphanMainMenuEntries; } 
            set { s_showOrphanMainMenuEntries = value; }   
            }

        /// <summary>
        /// Gets the command number that activates a specified tool based on its path.
        /// </summary>
        public static ulong ActivateToolByPathCmdNum 
            { 
            get { return 9305281255077576704ul; } 
            }
            
        /// <summary>
        /// Finds the node the reference TaskKey value refers to.
        /// </summary>
        /// <param name="taskInstance">The ECInstance that contains the reference.</param>
        /// <param name="accessString">The path to the reference in the ECInstance.</param>
        /// <returns>The data tree node referred to.</returns>
        /// <remarks>
        /// Since the ECInstance may be from any defined policy, the reference could be to a node other than a node defined in the UserInterface policy. This method
        /// searches among all nodes from all policies until a suitable match is found. It can also find tool boxes, for activation. Panels are handled differently
        /// within the system.
        /// </remarks>
        public static XDataTreeNode GetReferencedTaskNode(IECInstance taskInstance, string accessString)
            {
            return GetReferencedTaskNode(ECInstanceHelper.GetInstanceStringValue(taskInstance, accessString, null));
            }
            
        /// <summary>
        /// Finds the node the reference Panel value refers to.
        /// </summary>
        /// <param name="taskInstance">The ECInstance that contains the reference.</param>
        /// <param name="accessString">The path to the reference in the ECInstance.</param>
        /// <returns>The data tree node referred to.</returns>
        /// <remarks>
        /// Since the ECInstance may be from any defined policy, the reference could be to a node other than a node defined in the UserInterface policy. This method
        /// searches among all nodes from all policies until a suitable match is found.
        /// </remarks>
        public static XDataTreeNode GetReferencedMainTaskNode(IECInstance taskInstance, string accessString)
            {
            return GetReferencedMainTaskNode(ECInstanceHelper.GetInstanceStringValue(taskInstance, accessString, null));
            }
            
        /// <summary>
        /// Finds the node the reference Tool value refers to.
        /// </summary>
        /// <param name="toolInstance">The ECInstance that contains the reference.</param>
        /// <param name="accessString">The path to the reference in the ECInstance.</param>
        /// <returns>The data tree node referred to.</returns>
        /// <remarks>
        /// Since the ECInstance may be from any defined policy, the reference could be to a node other than a node defined in the UserInterface policy. This method
        /// searches among all nodes from all policies until a suitable match is found. It can also find tool boxes, for activation.
        /// </remarks>
        public static XDataTreeNode GetReferencedToolNode(IECInstance toolInstance, string accessString)
            {
            return GetReferencedNamedToolNode(ECInstanceHelper.GetInstanceStringValue(toolInstance, accessString, null));
            }
            
        /// <summary>
        /// Activates the tool, tool container or named tool reference found at the specified path.
        /// </summary>
        /// <param name="toolpath">The full path to the tool.</param>
        public static void ProcessActivateToolByPath(string toolpath)
            {
            if (null != toolpath && 0 < toolpath.Length)
                {
                XDataTreeNode toolToActivate = GetToolNodeToProcess(toolpath);

                if (null != toolToActivate)
                    {
                    IECInstance ourInstance;                                                
                    ourInstance = toolToActivate.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
                    if (null != ourInstance)
                        {
                        IECPropertyValue uiTypePV;
                            
                        // Determine whether we just grabbed the tool from a tool container (a task), which means that the tool 
                        // we actually want to run is the tool in the first nested tear-off of that tool container.           
                        uiTypePV = ourInstance.GetPropertyValue("UIType");
                        if (uiTypePV.StringValue.Equals("ToolContainer"))
                            {
                            ActivateTaskInstance(toolToActivate);
                            }
                        else if (uiTypePV.StringValue.Equals("ApplicationToolRef"))
                            {
                            ActivateToolInstance(toolToActivate);
                            }
                        else if (uiTypePV.StringValue.Equals("NamedToolRef"))
                            {
                            IECPropertyValue toolPathPV;
                                
                            toolPathPV = ourInstance.GetPropertyValue("NamedToolRef.ToolPath");
                            if (null != toolPathPV && false == toolPathPV.IsNull)
                                {
                                XDataTreeNode dereferencedToolNode;
                                    
                                dereferencedToolNode = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath(toolPathPV.StringValue);
                                if (null != dereferencedToolNode)
                                    {
                                    toolToActivate = dereferencedToolNode;
                                    }
                                }
                                
                            if (null != toolToActivate)
                                {
                                ActivateToolInstance(toolToActivate);
                                }
                            }
                        }                               
                    }
                }
            }

        /// <summary>
        /// Activates a specified tool by path.
        /// </summary>
        /// <param name="toolpath">The full path to the tool.</param>
        /// <remarks>
        /// This method is here so UI components like tool frame can launch tools without knowing about this class.
        /// It is due to the desire to not to depend on the keyins for tool activation. Often a more convenient way to launch a tool
        /// can be to call it by path, where the path is found from the ECInstance.
        ///
        /// If the tool is in a tool container (a task), the tool container is loaded up and the first tear-off tool in that container
        /// is launched, as if the user had clicked the tear-off in the task. This distinction is important because tool containers just
        /// describe the tool, but don't define the actual code to run for that tool. When you want to load a tool, you actually want to run the
        /// code it refers to, in the first nested position.
        /// </remarks>
        public static void ActivateToolByPath(string toolpath)
            {
            // Guard against re-entry
            if (false == s_currentlyProcessingCmd)
                {
                s_currentlyProcessingCmd = true;
                try
                    {
                    ProcessActivateToolByPath(toolpath);
                    }
                finally
                    {
                    s_currentlyProcessingCmd = false;
                    }
                }
            }
        
        /// <summary>
        /// Makes sure that the dimensionality of the tool we're about to load up is permitted in the current attached file.
        /// </summary>
        /// <param name="toolToActivate">The node with the tool about to be activated.</param>
        /// <returns>true if the tool is permitted in this file, false if it would be an error.</returns>
        private static bool ToolDimensionOK(XDataTreeNode toolToActivate)
            {
            IECInstance ourInstance;
            IECPropertyValue toolDimensionProp, uiTypeProp;

            ourInstance = toolToActivate.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            uiTypeProp = ourInstance.GetPropertyValue("UIType");
            if (null != uiTypeProp && false == uiTypeProp.IsNull)
                {
                string toolType = uiTypeProp.StringValue;
                toolDimensionProp = ourInstance.GetPropertyValue(toolType + ".Dimension");
                if (null != toolDimensionProp && false == toolDimensionProp.IsNull)
                    {
                    // File is 3D, and tool may be 2D only.
                    if (mdlModelRef_is3D(mdlModelRef_getActive()))
                        {
                        if ((int)DimensionalType.DimensionalTypeTwoDOnly == toolDimensionProp.IntValue)
                            {
                            mdlState_startDefaultCommand();
                            mdlOutput_errorNum(MessageListNumber.Informational, 128);
                            return false; // This tool is 2D only, so the tool request is illegal
                            }
                        } // File is 2D, and tool may be 3D only
                    else if ((int)DimensionalType.DimensionalTypeThreeDOnly == toolDimensionProp.IntValue)
                        {
                        mdlState_startDefaultCommand();
                        mdlOutput_errorNum(MessageListNumber.Informational, 3);
                        return false; // This tool is 3D only, so the tool request is illegal
                        }
                    }
                }
            return true;
            }
           
        /// <summary>
        /// Determines whether a criteria expression evaluates to true.
        /// </summary>
        /// <param name="expression">The expression to evaluate.</param>
        /// <param name="defaultForEmptyOrNone">The default to return if the evaluation is unsuccessful.</param>
        public static bool IsCriteriaTrue(string expression, bool defaultForEmptyOrNone)
            {
            return IsCriteriaTrue(expression, IntPtr.Zero, defaultForEmptyOrNone);
            }

        /// <summary>
        /// Determines whether a criteria expression evaluates to true.
        /// </summary>
        /// <param name="expression">The expression to evaluate.</param>
        /// <param name="dgnFilePtr">Which file to take the expression from</param>
        /// <param name="defaultForEmptyOrNone">The default to return if the evaluation is unsuccessful.</param>
        public static bool IsCriteriaTrue(string expression, IntPtr dgnFilePtr, bool defaultForEmptyOrNone)
            {
            if (string.IsNullOrEmpty(expression))
                {
                return defaultForEmptyOrNone;
                }

            // Delocalized criteria expression and previously localized value.
            if (0 == string.Compare(XDataTreeSessionMgr.GetLocalizedString("LABEL_None"), expression, /* ignoreCase = */ true))
                {
                return defaultForEmptyOrNone;
                }
            if (0 == string.Compare("None", expression, /* ignoreCase = */ true))
                {
                return defaultForEmptyOrNone;
                }

            try
                {
                object result = null;
                StringCollection requiredSymbolSets = new StringCollection();
                string inlineExpression = GetInlineExpression(expression, requiredSymbolSets);

                if (!string.IsNullOrEmpty(inlineExpression))
                    {
                    result = NamedExpressionManager.EvaluateExpression(inlineExpression, null, requiredSymbolSets);
                    }
                else
                    {
                    NamedExpression ne;
                    ne = NamedExpressionManager.GetExpressionByNameAndFilePtr(expression, dgnFilePtr, /* all=*/ false);
                    
                    if (null == ne)
                        {
                        return defaultForEmptyOrNone;
                        }

                    // Patch up old criteria for FederatedSheetIndex
                    if ("IsSheetIndexTree" == ne.Name
                     && ne.Expression.Contains("SheetIndex")
                     && hasFederatedSheetDataProvider()
                    )
                        {
                        ne.Expression = ne.Expression.Replace("SheetIndex", "FederatedSheetIndex");
                        }

                    result = NamedExpressionManager.EvaluateExpression(ne.Expression, null, ne.RequiredSymbolSets);
                    }

                if (null == result)
                    {
                    return defaultForEmptyOrNone;
                    }
                else if (result.GetType() == typeof(bool))
                    {
                    return ((bool)result);
                    }
                }
            catch (System.Exception)
                {
                // Fall through to return defaultForEmptyOrNone
                }

            return defaultForEmptyOrNone;
            }

        /// <summary>
        /// Determines whether a criteria expression evaluates to true.
        /// </summary>
        /// <param name="criteriaProperty">The ECProperty holding criteria for visibility of the current component</param>
        /// <param name="dgnFilePtr">Which file to take the expression from</param>
        /// <param name="defaultForEmptyOrNone">The default to return if the evaluation is unsuccessful.</param>
        public static bool IsCriteriaTrue(IECPropertyValue criteriaProperty, IntPtr dgnFilePtr, bool defaultForEmptyOrNone)
            {
            if (null != criteriaProperty && false == criteriaProperty.IsNull)
                {
                return (IsCriteriaTrue(criteriaProperty.StringValue, dgnFilePtr, defaultForEmptyOrNone));
                }

            return defaultForEmptyOrNone;
            }

        /// <summary>
        /// Extracts an inline expression of the form "[symbolSet1,symbolSet2]expression".
        /// </summary>
        /// <param name="inExpression">An expression that may or may not contain an inline expression.</param>
        /// <param name="requiredSymbolSets">A string collection to store required symbol sets in if they are present.</param>
        /// <returns>The actual expression in the input where there is a valid one, otherwise NULL. Also includes the symbols present in the expression, returned in requiredSymbolSets.</returns>
        public static string GetInlineExpression(string inExpression, StringCollection requiredSymbolSets)
            {
            string expression = inExpression.Trim();
            if (!string.IsNullOrEmpty(expression) && null != requiredSymbolSets)
                {
                int leftBracketIndex;
                int endingBracketIndex;

                leftBracketIndex = expression.IndexOf('[', 0) + 1;
                if (1 != leftBracketIndex)
                    {
                    // Does not start with [ symbol, so this is not an inline expression.
                    return null;
                    }

                endingBracketIndex = expression.IndexOf(']', 0);
                if (1 >= endingBracketIndex)
                    {
                    // Did not find ] symbol, so this is not an inline expression.
                    return null;
                    }

                requiredSymbolSets.Clear();

                string symbolList = expression.Substring(1, endingBracketIndex - 1);
                expression = expression.Substring(endingBracketIndex + 1);
                string[] symbols = symbolList.Split(',');
                requiredSymbolSets.AddRange(symbols);

                return expression;
                }

            return null;
            }

        #endregion

        #region LoadToolBox related Methods
        
        /// <summary>
        /// Sets up a tool box window based on the defined resources for a specific place in the tool tree.
        /// </summary>
        /// <param name="toolPath">The path to the node in the tree that we would like to load up in a toolbox. This node should be of ClassType ToolContainer or the load request will be ignored. </param>
        /// <param name="viewNumber">The view number on which to display the toolbox. -1 means do not display on a specific view.</param>
        /// <param name="openAtCursor">true if the toolbox should be opened relative to the cursor.</param>
        /// <remarks>The parameter viewNumber is relevant only on platforms who have multiple, tiled views. </remarks>
        public static void LoadToolBoxTreeModel(string toolPath, int viewNumber, bool openAtCursor)
            {
            // Load the tool box dataTree
            XDataTreeNode node = GetToolNodeToProcess(toolPath);

            if(null != node)
                LoadToolBoxTreeModelByNode(node, viewNumber, openAtCursor);
            }

        /// <summary>
        /// Loads a task toolbox. 
        /// </summary>
        /// <param name="taskToolBoxPath">The path to the task tool box which will be displayed</param>
        /// <param name="viewNumber">The view number on which to display the toolbox. -1 means do not display on a specific view.</param>
        /// <param name="openAtCursor">true if the toolbox should be opened relative to the cursor.</param>
        public static void LoadTaskToolBoxTreeModel(string taskToolBoxPath, int viewNumber, bool openAtCursor)
            {
            // Load the task tool box dataTree
            XDataTreeNode node;
            node = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPath(taskToolBoxPath);

            if(null != node)
                LoadToolBoxTreeModelByNode(node, viewNumber, openAtCursor);
            }

        /// <summary>
        /// Loads the tool box for the data tree node that matches the specified hash value.
        /// </summary>
        /// <param name="toolboxPathHash">The hash value of the data tree node path for the node.</param>
        /// <param name="viewNumber">The view number on which to display the tool box if we wish to associate it with a specific view.</param>
        /// <param name="openAtCursor">true if the toolbox should be opened relative to the cursor.</param>
        /// <returns>0 on success, 32768 on failure</returns>
        /// <remarks>viewNumber has no effect on platforms who have single, large displays that are not tiled.</remarks>
        public static int LoadToolBoxTreeModelByPathHash(int toolboxPathHash, int viewNumber, bool openAtCursor)
            {
            XDataTreeNode node = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPathHash(toolboxPathHash);
            if(null != node)
                {
                LoadToolBoxTreeModelByNode(node, viewNumber, openAtCursor);
                return 0;
                }
           
            node = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPathHash(toolboxPathHash);
            if(null != node)
                {
                LoadToolBoxTreeModelByNode(node, viewNumber, openAtCursor);
                return 0;
                }
           
            node = XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPathHash(toolboxPathHash);
            if(null != node)
                {
                LoadToolBoxTreeModelByNode(node, viewNumber, openAtCursor);
                return 0;
                }

            return 32768;               
            }
        
        /// <summary>
        /// Gets the path to a tool node that is associated with the hashed value that corresponds to the path.
        /// </summary>
        /// <param name="toolboxPathHash">identifying hash of the path we need to find.</param>
        /// <returns>The path to the node, or null.</returns>
        public static string GetToolBoxPathFromPathHash(int toolboxPathHash)
            {
            if(0 == toolboxPathHash)
                {
                return null;
                }
            
            XDataTreeNode node = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPathHash(toolboxPathHash);
            if(null != node)
                {
                return (GetToolPathString(node));
                }
           
            node = XDataTreeSessionMgr.TaskDataTrees.FindNodeByPathHash(toolboxPathHash);
            if(null != node)
                {
                return (GetToolPathString(node));
                }

            node = XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPathHash(toolboxPathHash);
            if(null != node)
                {
                return (GetToolPathString(node));
                }

            return null;
            }
        
        /// <summary>
        /// Determines whether it should be displayed in ToolBars/Menus, via their HideCriteria. 
        /// </summary>
        /// <param name="toolInstance">The ECInstance in our data tree that describes the tool</param>
        /// <param name="dgnFilePtr">Which file to take the criteria from</param>
        /// <returns>True if should not be shown, False if it should.</returns>
        public static bool HideToolContainer(IECInstance toolInstance, IntPtr dgnFilePtr)
            {
            if (null == toolInstance)
                return true; // should not happen, since tools are defined by ToolContainer instances. For safety's sake, default to hiding it.
            
            IECPropertyValue toolContainerHideCriteriaValue = toolInstance.GetPropertyValue("ToolContainer.ShowHideCriteria");
            if (null != toolContainerHideCriteriaValue && false == toolContainerHideCriteriaValue.IsNull)
                {
                // If the evaluation of the expression is false, then it should be hidden
                return (IsCriteriaTrue(toolContainerHideCriteriaValue.StringValue, dgnFilePtr, /* default */ true) == false);
                }

            return false;
            }
            
        /// <summary>
        /// Determines whether the dimensionality of this is appropriate for the current view.
        /// </summary>
        /// <param name="toolInstance">The ECInstance in our data tree that describes the tool</param>
        /// <param name="dimension">The dimensionality of the view. Pass in 0 to always show a tool.</param>
        /// <returns>
        /// True if the dimensionality is right, or if there a mismatch of dimensionality (which would be an error). 
        /// False if we have determined to hide it because the dimensionality mismatches.
        /// </returns>
        public static bool IsToolContainerDimensionOK(IECInstance toolInstance, int dimension)
            {
            if (null == toolInstance)
                return false; // should not happen, since tools are defined by ToolContainer instances. For safety's sake, default to false.
            if(0 == dimension)
                return true;

            IECPropertyValue toolDimensionProp = toolInstance.GetPropertyValue("ToolContainer.Dimension");
            if (null != toolDimensionProp && false == toolDimensionProp.IsNull)
                {
                if (3 == dimension)         // View is 3D, and tool is 2D only, so don't let them see it
                    {
                    if ((int)DimensionalType.DimensionalTypeTwoDOnly == toolDimensionProp.IntValue)
                        {
                        return false;
                        }
                    }
                else if ((int)DimensionalType.DimensionalTypeThreeDOnly == toolDimensionProp.IntValue)  // View is 2D, and tool is 3D only
                    {
                    return false;
                    }
                }

            return true;
            }

        #endregion
        
        #region Internal methods for interop

        /// <summary>
        /// Sets the tool's icon data from the first child tool encountered.
        /// </summary>
        /// <param name="toolDataP">Pointer to the ToolData object for the tool we are populating.</param>
        /// <param name="toolDataNode">The data tree node from which to populate the icon data.</param>
        internal static unsafe void SetTaskIconDataFromFirstChildTool(ToolData* toolDataP, XDataTreeNode toolDataNode)
            {
            if (null != toolDataNode)
                {
                IECInstance          ecInstance;
                IECPropertyValue     uiTypePV;

                XDataTreeChildNodesCollection subTools = toolDataNode.ChildNodes;
                if (subTools.Count > 0)
                    {
                    SetTaskIconDataFromFirstChildTool(toolDataP, subTools.GetNodeAtIndex(0));
                    }
                else 
                    {
                    // The node may be a NamedTool or a tool that refers to something else, so find out
                    // what it really is before taking the icon from it.
                    ECInstanceList originalInstanceList = toolDataNode.OriginalECInstanceList;
                    if (null != originalInstanceList)
                        {
                        ecInstance = XDataTreeManager.GetECInstanceByClassName(originalInstanceList, DgnlibUserInterfaceManager.BaseClassName);
                        }
                    else
                        {
                        ecInstance = toolDataNode.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
                        }
                    
                    if (null != ecInstance)
                        {
                        uiTypePV = ecInstance.GetPropertyValue("UIType");
                        if (false == uiTypePV.StringValue.Equals("ToolContainer"))
                            {
                            if (uiTypePV.StringValue.Equals("NamedToolRef"))
                                {
                                string namedTool;
                                namedTool = ECInstanceHelper.GetInstanceStringValue(ecInstance, "NamedToolRef.ToolPath", null);
                                if (false == string.IsNullOrEmpty(namedTool))
                                    {
                                    XDataTreeNode targetNode;
                                    targetNode = XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath(namedTool);
                                    if (null != targetNode)
                                        {
                                        ECInstanceList targetInstanceList = targetNode.OriginalECInstanceList;
                                        IECInstance targetInstance;
                                        if (null != targetInstanceList)
                                            {
                                            targetInstance = XDataTreeManager.GetECInstanceByClassName(targetInstanceList, DgnlibUserInterfaceManager.BaseClassName);
                                            }
                                        else
                                            {
                                            targetInstance = targetNode.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
                                            }
                                                
                                        if (null != targetInstance)
                                            {
                                            SetTaskIconFromNameTool(toolDataP, targetInstance);
                                            }
                                        }
                                    }
                                }
                            else if (uiTypePV.StringValue.Equals("NamedTool"))
                                {
                                SetTaskIconFromNameTool(toolDataP, ecInstance);
                                }
                            else if (uiTypePV.StringValue.Equals("ApplicationToolRef"))
                                {
                                IECValueContainer structPV;
                                structPV = ecInstance.GetPropertyValue("ApplicationToolRef.RscIcon") as IECValueContainer;
                                SetTreeRscIcon(toolDataP, structPV);
                                }
                            }                           
                        }
                    }
                }
            }

        /// <summary>
        /// Sets criteria data according to what was in the criteria property.
        /// </summary>
        /// <param name="criteriaProperty">The criteria property to evaluate.</param>
        /// <param name="dgnFileName">Name of the file in which the criteria was specified (for context for localization, etc.)</param>
        internal static unsafe ExpressionUICriteria* SetCriteriaData(IECPropertyValue criteriaProperty, string dgnFileName)
            {            
            if (null != criteriaProperty && false == criteriaProperty.IsNull && false == string.IsNullOrEmpty(criteriaProperty.StringValue))
                {
                // Delocalized criteria expression and previously localized value:
                if (0 == string.Compare(XDataTreeSessionMgr.GetLocalizedString("LABEL_None"), criteriaProperty.StringValue, /* ignoreCase = */ true))
                    {
                    return null; 
                    }
                if (0 == string.Compare("None", criteriaProperty.StringValue, /* ignoreCase = */ true))
                    {
                    return null; 
                    }

                char* hardLiteral = GetReturnStringPointer(criteriaProperty.StringValue);
                char* temp = GetReturnStringPointer(dgnFileName);
                ExpressionUICriteria* newCriteria = (ExpressionUICriteria*)operatorNew(24);
                bool completed = false;
                try
                    {
                    ExpressionUICriteria* result = null;
                    if (null != newCriteria)
                        {
                        result = newCriteria->uiCriteriaSetExpression(hardLiteral, temp);
                        }
                    completed = true;
                    return result;
                    }
                finally
                    {
                    if (!completed)
                        {
                        operatorDelete(newCriteria, 24);
                        }
                    }
                }

            // We have neither criteria string nor object, so return a null pointer.
            return null;
            }

        /// <summary>
        /// Refreshes task icons
        /// </summary>
        public static void RefreshTaskTools()
            { 
            mdl_taskTool_clearToolMap(); 
            }

        #endregion

        #region BentleyApplications.Utilities.UserInterfaceMgr interop

        /// <summary>
        /// Gets the application name.
        /// </summary>
        /// <returns>The product name of the application.</returns>
        /// <remarks>This method is used by the related managed classes within the UserInterface assembly.</remarks>
        public static string GetApplicationName()
            {
            return Bentley.PowerPlatform.Resx.ProductNames_ProductName;
            }

        #endregion

                
        /// <summary>
        /// Gets information about a tool based on a tool path.
        /// </summary>
        /// <param name="toolPath">The path to the tool.</param>
        /// <returns>A handle to a data tree node that describes a tool, or a null handle if the path was not valid.</returns>
        public static XDataTreeNode GetToolNodeToProcess(string toolPath)
            {
            if (null != toolPath && 0 < toolPath.Length)
                {
                // Check if the tool path contains a prefix which indicates that its from the main task tree
                string mainTaskPrefix = XDataTreeSessionMgr.MainTaskDataTrees.HashValuePrefix;
                int mainTaskPrefixLength = mainTaskPrefix.Length;
                if (toolPath.Length > mainTaskPrefixLength)
                    {
                    string mainTaskCheck = toolPath.Substring(0, mainTaskPrefixLength);
                    if (mainTaskCheck.Equals(mainTaskPrefix))
                        {
                        // The path begins with the prefix "/P/"
                        // Remove the prefix "/P" (this is needed only for mainmenubar tool tree)
                        // but leave a "/" in front to allow the node to be found in the panel tool box tree
                        string taskFromMainMenuBarPath = toolPath.Substring(mainTaskPrefixLength - 1);
                        return (XDataTreeSessionMgr.MainTaskDataTrees.FindNodeByPath(taskFromMainMenuBarPath));
                        }
                    }
                                
                // Check if the tool path contains a prefix which indicates that its from the task tree
                string taskPrefix = XDataTreeSessionMgr.TaskDataTrees.HashValuePrefix;
                int taskPrefixLength = taskPrefix.Length;
                if (toolPath.Length > taskPrefixLength)
                    {
                    string taskCheck = toolPath.Substring(0, taskPrefixLength);                    
                    if (taskCheck.Equals(taskPrefix))
                        {
                        // Path begins with the prefix "/T"                  
                        string taskMenuBtn = toolPath.Substring(1);                        
                        return (XDataTreeSessionMgr.TaskDataTrees.FindNodeByPath(taskMenuBtn));
                        }
                    }
                    
                return (XDataTreeSessionMgr.ToolBoxDataTrees.FindNodeByPath(toolPath));
                }

            return null;
            }

        /// <summary>
        /// Causes the Mdl Applications in the current session to be loaded into a special DGN Library, where they will be available for Configure.
        /// </summary>
        public static void LoadMdlApplicationToolsIntoVirtualDgnLib()
            {
            mdlApplication_loadToolsIntoVirtualDgnLib();
            }

        /// <summary>
        /// Reserved for publishing the currently available list of tool boxes; currently does nothing.
        /// </summary>
        public static void PublishAvailableToolBoxList()
            {            
            }

        /// <summary>
        /// Exports all the icons in the currently active file to the folder specified by the destination directory.
        /// </summary>
        /// <param name="destinationDirectory">The path into which to export. File names will be based on integer names as the icons are encountered, and exported to native MicroStation .ico format. Icons that already exist will not be overwritten.</param>
        public static unsafe int ExportIconsFromCurrentFile(string destinationDirectory)
            {
            if (null != destinationDirectory && 0 != destinationDirectory.Length)
                {
                unsafe
                    {
                    // Marshal the System.String to unmanaged memory
                    IntPtr directory = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(destinationDirectory);

                    // Get a pointer to the unmanaged string
                    char* dirname = (char*) directory.ToPointer();

                    // Export the icons of the active model
                    int result = dgnModel_exportIconsToDirectory(mdlModelRef_getDgnModel(mdlModelRef_getActive()), dirname);
                   
                    // Free the memory
                    IntPtr pUnmanagedPtr = new System.IntPtr(dirname);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pUnmanagedPtr);

                    return result;
                    }
                }

            return dgnModel_exportIconsToDirectory(mdlModelRef_getDgnModel(mdlModelRef_getActive()), null);
            }

        /// <summary>
        /// Clears cached nodes from the content providers in the system.
        /// </summary>
        public static void ClearCachedMenuData()
            {
            // Clear the data tree node from the managed cache.
            ECIXDataTreeOwner owner = XDataTreeManager.GetOwnerByVirtualDgnName("__MicroStation__");
            if (null != owner)
                {
                owner.EmptyCachedData(XDataTreeSessionMgr.MenuDataTrees.HandlerID);
                }

            // Clear the data tree node from the managed cache.
            ECIXDataTreeOwner RscModifiersOwner = XDataTreeManager.GetOwnerByVirtualDgnName("__RscModifications__");
            if (null != RscModifiersOwner)
                {
                RscModifiersOwner.EmptyCachedData(XDataTreeSessionMgr.MenuDataTrees.HandlerID);
                }
            }
                   
        /// <summary>
        /// Refreshes the menu from the data tree
        /// </summary>
        /// <remarks>Must be current, active file when you call this.</remarks>
        public static void RefreshMicroStationMenu()
            {
            if (!Session.Instance.IsCapabilityEnabled(OpenPlantCapabilities.KnowledgeModeller))
                {
                // Put the menu tree back together from scratch.
                reparseMenuDataTree();
                }

            if (0 == XDataTreeSessionMgr.XDataTreeEditDialogs.Count)
                {
                // We don't want to clear the cached data if there are some dialogs which exist that are editing
                // the data trees.
                ClearCachedMenuData();
                }
            }
            
        /// <summary>
        /// Refreshes the system menu from the data tree
        /// </summary>
        public static void RefreshSystemMenu()
            {
            reparseMenuDataTree();
            }       

        /// <summary>
        /// Sets whether a tool is supposed to be visible in our implementation of ToolBox hiding.
        /// </summary>
        /// <param name="toolBoxPath">The path to the toolbox in which the tool would appear.</param>
        /// <param name="toolBoxOwnerTask">The path to the task that "owns" the tool box. That is, if present in a task, the bytes that control
        /// the visibility of the tool appear there. If in the root of  a tool box file, this can be empty or null.</param>
        /// <param name="resourceTaskId">The path (or owner) of the tool node to hide.</param>
        /// <param name="resourceType">The resource type of the tool node to hide.</param>
        /// <param name="resourceId">The resource id of the tool node to hide.</param>
        /// <param name="makeHidden">Whether we are making the tool hidden (true) or visible (false).</param>
        /// <remarks>
        /// Outside of the creation of temporary customizations, this is the way one can specify whether a tool appears in a toolbox. This is used to temporarily hide a tool,
        /// and is used by the keystroke engine so that it can return only those tools from a toolbox that are still active. To move the toolbox between applications, it is
        /// undesirable to specify that a toolbox should have some tool absent. By hiding, the system doesn't have to permanently change the toolbox, it just hides the tools
        /// until the hidden tools data is cleared.
        /// </remarks>
        public static void UpdateHiddenToolList(string toolBoxPath, string toolBoxOwnerTask, string resourceTaskId, int resourceType, int resourceId, bool makeHidden)
            {
            bool[] makeHiddenArray = {makeHidden};
            int[] resourceTypeArray = {resourceType};
            int[] resourceIdArray = {resourceId};
            string[] resourceTaskIdArray = {resourceTaskId};
            UpdateHiddenToolList(toolBoxPath, toolBoxOwnerTask, resourceTaskIdArray, resourceTypeArray, resourceIdArray, makeHiddenArray);
            }

        /// <summary>
        /// Opens the user preference resource file so that its resources are available while loading tools and other UI.
        /// </summary>
        public static void InterfaceUserPrefFilePushOpen() 
            {
            mdlDialog_interfaceUserPrefFilePushOpen(/* preferTasksClumpRscFiles = */ 0);    
            }

        /// <summary>
        /// Closes the user preference resource file opened by InterfaceUserPrefFilePushOpen.
        /// </summary>
        public static void InterfaceUserPrefFilePopClose() 
            {
            mdlDialog_interfaceUserPrefFilePopClose();
            }
            
        /// <summary>
        /// Determines whether the input list has an entry of the given name.
        /// </summary>
        /// <param name="parentMenuCollection">The collection to look in.</param>
        /// <param name="name">The name to look for.</param>
        /// <returns>true if the entry is in the collection.</returns>
        /// <remarks>
        /// Just a helper that makes the comparison a bit easier to read. We ignore case.
        /// </remarks>
        public static bool MenuContainsMatchingEntry(List<ManagedEditMenuData> parentMenuCollection, string name) {
            // Never consider a separator a match because we may not be able to otherwise do duplicate named entries. At worst, this means we'll have an extra
            // separator in a menu.
            if (name.Equals("-"))
                {
                return false;
                }
            List<ManagedEditMenuData>.Enumerator it =  parentMenuCollection.GetEnumerator();
            if (it.MoveNext()) do {
                if (string.Equals(it.Current.label, name, StringComparison.CurrentCultureIgnoreCase)){
                    return true;
                }
            } while (it.MoveNext());
            return false;
            }
        
        /// <summary>
        /// Sets the data in a managed edit menu data for the named tool reference case.
        /// </summary>
        /// <param name="menuData">The menu data to set.</param>
        /// <param name="toolDataNode">The node from which the information was acquired.</param>
        /// <param name="toolInstance">The ECInstance from which to extract the information.</param>
        public static void SetNamedToolMenuData(ManagedEditMenuData menuData, XDataTreeNode toolDataNode, IECInstance toolInstance)
            {                    
            IECPropertyValue iconType = toolInstance.GetPropertyValue("NamedTool.Icon.NamedToolType");
            if (null != iconType && false == iconType.IsNull)
                {
                if (iconType.StringValue.Equals("RscIcon") || iconType.StringValue.Equals("ModRscIcon"))
                    {
                    IECValueContainer RscIconStruct;
                    RscIconStruct = toolInstance.GetPropertyValue("NamedTool.Icon.RscIcon") as IECValueContainer;                                    
                    SetRscToolMenuData(menuData, RscIconStruct, /*namedToolUI =*/true); 
                    }
                else 
                    {
                    IECPropertyValue iconBitMapType = toolInstance.GetPropertyValue("NamedTool.Icon.BitMapIcon.BitMapType");
                    menuData.iconType = (uint)iconBitMapType.IntValue;
                    IECPropertyValue iconBitMapName = toolInstance.GetPropertyValue("NamedTool.Icon.BitMapIcon.BitMapName");
                    if (null != iconBitMapName && false == iconBitMapName.IsNull && iconBitMapName.StringValue.Length > 0)
                        {
                        menuData.iconName = iconBitMapName.StringValue;
                        }

                    menuData.unparsed = string.Format("CUSTOMIZE ACTIVATE TOOL {0}", toolDataNode.FullPath);
                    }
                }
            }        
        }
    }
