/*
 * Finds the DgnModel behind an EC property value, builds line or fill colour objects from stored
 * colour structs, merges template node trees by name and passes template-selector and
 * active-reference requests to native element template routines. The one-argument colour loader
 * calls GetModelFromInstance, falls back to the active model, and then hands off to the
 * two-argument overload, which picks the colour type by struct class name. ConstructMergedTree
 * walks a source tree recursively and uses GetChildMatchingTreeNode to decide whether each node
 * joins an existing merged node or gets a new one. The remaining methods are thin wrappers whose
 * results come straight from the native calls.
 */
using System;
using System.Linq;


using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Elements;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.InteropServices;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    /// <summary>
    /// This class is a helper for those using managed code to implement Element Template 
    /// definitions to support their own types of element row definitions.
    /// </summary>
    public partial class ElementTemplateMgr
        {
        #region Utility Methods
        /// <summary>
        /// Tries three sources in order: the element of a DgnEC instance, then the active model
        /// when the instance has no ReferenceObject, then the ReferenceObject itself. Returns null
        /// when none of the reference-object cases match.
        /// </summary>
        public static DgnModel GetModelFromInstance(IECPropertyValue propVal)
            {
            DgnModel dgnModel = null;
            IDgnECInstance dgnInstance = DgnPlatformNET.DgnEC.DgnECManager.ExtractDgnECInstanceFromPropertyValue(propVal);
            if ((null != dgnInstance) && (null != dgnInstance.Element))
                {
                dgnModel = dgnInstance.Element.DgnModelRef.GetDgnModel();
                }
            else
                {
                // Reached both when the value has no DgnEC instance and when that instance has no
                // element.
                IECInstance instance = (IECInstance)propVal.Instance;
                if (null == ((IECInstance)instance).ReferenceObject)
                    {
                    dgnModel = Session.Instance.GetActiveDgnModel();
                    }
                else
                    {
                    // Get the Color DgnModel Provider if one exists
                    if (((IECInstance)instance).ReferenceObject is Bentley.MstnPlatformNET.WinForms.ECPropertyPane.IColorDgnModelProvider)
                        {
                        Bentley.MstnPlatformNET.WinForms.ECPropertyPane.IColorDgnModelProvider provider = (((IECInstance)instance).ReferenceObject as Bentley.MstnPlatformNET.WinForms.ECPropertyPane.IColorDgnModelProvider);
                        if (null != provider)
                            {
                            dgnModel = provider.GetColorModel();
                            }
                        }

                    // Special Handling for picking up DgnModels from DataTreeNodes
                    Type type1 = typeof(Bentley.DgnPlatformNET.XDataTree.XDataTreeNode);
                    // These checks run after the provider check, so a matching node or model
                    // replaces any model the provider returned. The type test is exact, so a
                    // subclass of XDataTreeNode does not match. For a node, the result is the
                    // dictionary model of the file that owns it; CustomizeDataGrid stores its tree
                    // nodes as ReferenceObject, so values edited in that grid land here.
                    if (((IECInstance)instance).ReferenceObject.GetType() == type1)
                        {
                        XDataTreeNode dataTreeNode = (((IECInstance)instance).ReferenceObject as XDataTreeNode);
                        if (null != dataTreeNode)
                            {
                            dgnModel = dataTreeNode.Owner.DictionaryModel;
                            }
                        }

                    // Special Handling for picking up DgnModels from DgnModel
                    Type type2 = typeof(Bentley.DgnPlatformNET.DgnModel);
                    // Uses the same exact-type test: a ReferenceObject that is itself a DgnModel
                    // is returned as is.
                    if (((IECInstance)instance).ReferenceObject.GetType() == type2)
                        {
                        dgnModel = (((IECInstance)instance).ReferenceObject as Bentley.DgnPlatformNET.DgnModel);
                        }
                    }
                }
            return dgnModel;
            }

        /// <summary>
        /// Returns null for a null struct, a null model, a missing class definition, an
        /// unrecognised class name or a failed load, so callers get either a fully loaded colour or
        /// nothing.
        /// </summary>
        public static ElementColor LoadElementColorFromPropertyValue(IECStructValue colorStruct, DgnModel dgnModel)
            {
            if (null == colorStruct)
                {
                return null;
                }

            if (null == dgnModel)
                {
                return null;
                }

            IECClass colorStructClass = colorStruct.ClassDefinition;
            if (null == colorStructClass)
                {
                return null;
                }

            // Class names are compared exactly and case-sensitively; any class other than the two
            // below falls through to null.
            string className = colorStructClass.Name;
            // Line Color
            if (className.Equals("DgnElementColor"))
                {
                // Element Color Info (line color)
                ElementColor color = new ElementColor(ColorSupports.Line);
                // LoadFromStruct reports success; on a false result the partly filled object is
                // discarded.
                if (color.LoadFromStruct(colorStruct, dgnModel))
                    {
                    return color;
                    }

                return null;
                }
            // Fill Color
            else if (className.Equals("DgnElementFillColor"))
                {
                // Fill Color Support.....
                ElementFillColor fillColor = new ElementFillColor(ColorSupports.Line | ColorSupports.Fill | ColorSupports.Gradient | ColorSupports.Material);
                // The fill colour supports line, fill, gradient and material data and is returned
                // through its base type ElementColor.
                if (fillColor.LoadFromStruct(colorStruct, dgnModel))
                    {
                    return fillColor;
                    }

                return null;
                }

            return null;
            }

        public static ElementColor LoadElementColorFromPropertyValue(IECStructValue colorStruct)
            {
            if (null == colorStruct)
                {
                return null;
                }

            // The model is taken from the value's instance first, then from the active model
            // reference; the method gives up only when both are null.
            DgnModel dgnModel = GetModelFromInstance(colorStruct);
            if (null == dgnModel)
                {
                dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
                if (null == dgnModel)
                    {
                    return null;
                    }
                }

            return LoadElementColorFromPropertyValue(colorStruct, dgnModel);
            }
        #endregion

        #region Merge Template Utility Methods
        /// <summary>
        /// Linear search that returns the first node whose name equals the source node's name (an
        /// ordinal, case-sensitive comparison), or null when none does.
        /// </summary>
        private static SimpleDataTreeNode GetChildMatchingTreeNode(SimpleDataTreeNodeCollection mergedCollection, XDataTreeNode ecxDataNode)
            {
            SimpleDataTreeNode foundMergedNode = null;
            foreach (SimpleDataTreeNode mergedNode in mergedCollection)
                {
                if ((mergedNode.Name.Equals(ecxDataNode.Name)))
                    {
                    // Found a name match
                    foundMergedNode = mergedNode;
                    break;
                    }
                }
            return foundMergedNode;
            }

        /// <summary>
        /// Recursively copies a source subtree into mergedCollection, reusing a node of the same
        /// name at each level. For example, merging source trees A(B) and A(C) into one collection
        /// gives a single A with children B and C. Tag keeps the first source node that created
        /// each merged node.
        /// </summary>
        private static void ConstructMergedTree(SimpleDataTreeNodeCollection mergedCollection, XDataTreeNode ecxDataNode)
            {
            // Check for existing EC Display Node that this Element Node can be combined under
            SimpleDataTreeNode ecdNode = GetChildMatchingTreeNode(mergedCollection, ecxDataNode);

            // If no EC Display Node exists, create one and add to the collection.
            if (null == ecdNode)
                {
                ecdNode = new SimpleDataTreeNode(ecxDataNode.Name);
                // Add a reference to the source ECX Data Node.
                ecdNode.Tag = ecxDataNode;
                mergedCollection.Add(ecdNode);
                }

            // If the ECX Data Node has child nodes, process them
            if (true == ecxDataNode.AllowChildren)
                {
                foreach (XDataTreeNode classNode in ecxDataNode.ChildNodes)
                    {
                    ConstructMergedTree(ecdNode.Nodes, classNode as XDataTreeNode);
                    }
                }
            }
        #endregion

        #region Template Mgr API: For MicroStation's Use
        /// <summary>
        /// Returns the name of the first member whose value equals value, or an empty string when
        /// none matches or the list is empty.
        /// </summary>
        public static string GetNameForValue(int value, ECStandardValueMemberArray list)
            {
            foreach (ECStandardValueMember item in list)
                {
                if (item.Value == value)
                    {
                    return item.Name;
                    }
                }

            return string.Empty;
            }

        /// <summary>
        /// Passes synchSelector unchanged to the native routine.
        /// </summary>
        public static void RefreshTemplateSelector(bool synchSelector)
            {
            mdlElementTemplate_rsc_refreshTemplateSelector(synchSelector);
            }

        public static void UpdateSelectedTemplatedElements()
            {
            mdlElementTemplate_rsc_updateSelectedTemplatedElements();
            }
        #endregion

        #region Template Manager API: For use by C# only
        /// <summary>
        /// Reinterprets the IntPtr as a native element reference pointer and returns true only when
        /// the native add reports Success; any other status gives false. The caller must pass a
        /// pointer to a valid element reference.
        /// </summary>
        public static bool AddActiveTemplateReference(System.IntPtr elementRef)
            {
            unsafe
                {
                Bentley.DgnPlatform.ElementRefBase* elRef = (Bentley.DgnPlatform.ElementRefBase*)elementRef.ToPointer();
                // return if this reference was added successfully, 
                return (Bentley.MstnPlatform.MstnElementTemplateMgrStatus.Success == mdlElementTemplate_addActiveReference(elRef));
                }
            }
        #endregion
        }
    }
