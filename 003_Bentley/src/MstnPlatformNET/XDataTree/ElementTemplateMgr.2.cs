/*
 * Static helpers that find the DgnModel for an EC property value, build ElementColor objects from
 * color struct values, merge XDataTree nodes by name into a SimpleDataTreeNode tree, look up
 * standard value names, and pass template calls to VCelteditLib. The one-argument
 * LoadElementColorFromPropertyValue calls GetModelFromInstance, falls back to the active model
 * ref's model, and then calls the two-argument overload, which picks the color type from the
 * struct's class name. The class holds no state, so the methods can be called in any order.
 */
using System;
using System.Linq;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Elements;
using Bentley.DgnPlatformNET.XDataTree;

using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.WinForms;
using Bentley.MstnPlatformNET.WinForms.ECPropertyPane;


using Bentley.DataTree;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    public class ElementTemplateMgr
        {
        /// <summary>
        /// Gets the DgnModel that belongs to the instance of a property value. Falls back to the active DgnModel.
        /// </summary>
        /// <param name="propVal">IECPropertyValue</param>
        /// <returns>DgnModel of the property value's instance</returns>
        public static DgnModel GetModelFromInstance(IECPropertyValue propVal)
            {
            DgnModel dgnModel = null;
            // The first choice is the element the instance is stored on, whose model ref gives the
            // model.
            IDgnECInstance dgnECInstance = DgnECManager.ExtractDgnECInstanceFromPropertyValue(propVal);
            if ((null != dgnECInstance) && (null != dgnECInstance.Element))
                {
                return dgnECInstance.Element.DgnModelRef.GetDgnModel();
                }

            // Otherwise ReferenceObject decides; CustomizeDataGrid.SetDataToEdit sets it to the
            // owning XDataTreeNode.
            IECInstance inst = propVal.Instance;
            if (null == inst.ReferenceObject)
                return Session.Instance.GetActiveDgnModel();

            // The interface test uses "is", so any implementing type matches here first, while the
            // next two branches need the exact type, so a subclass of XDataTreeNode or DgnModel
            // that does not implement the interface falls through to the active model.
            if (inst.ReferenceObject is IColorDgnModelProvider)
            {
                IColorDgnModelProvider cdmp = (IColorDgnModelProvider)(inst.ReferenceObject);
                // A null from GetColorModel is returned as is; the one-argument overload then
                // falls back to the active model ref.
                dgnModel = cdmp.GetColorModel();
            }
            else if (inst.ReferenceObject.GetType() == typeof(XDataTreeNode))
                {
                XDataTreeNode dataNode = inst.ReferenceObject as XDataTreeNode;
                dgnModel = dataNode.Owner.DictionaryModel;
                }
            else if (inst.ReferenceObject.GetType() == typeof(DgnModel))
                {
                dgnModel = inst.ReferenceObject as DgnModel;
                }
            else
                {
                return Session.Instance.GetActiveDgnModel();
                }

            return dgnModel;
            }
        /// <summary>
        /// Loads the ElementColor of IECStructValue
        /// </summary>
        /// <param name="colorStruct">IECStructValue the IECStructValue</param>     
        /// <param name="dgnModel">DgnModel the DgnModel</param>                            
        /// <returns>returns the ElementColor</returns>       
        public static ElementColor LoadElementColorFromPropertyValue(IECStructValue colorStruct, DgnModel dgnModel)
            {
            // Null inputs give null instead of throwing.
            if (null == colorStruct)
                return null;

            if (null == dgnModel)
                return null;

            IECClass structClass = colorStruct.ClassDefinition;
            if (null == structClass)
                return null;

            // The name comparison is case-sensitive, and any struct class other than these two
            // gives null.
            if (structClass.Name.Equals("DgnElementColor"))
                {
                ElementColor tmp = new ElementColor((ColorSupports)(ColorSupports.UseColorTable | ColorSupports.UsePaletteColor | ColorSupports.UseModel));
                // If loading fails, control falls through to the final null return.
                if (tmp.LoadFromStruct(colorStruct, dgnModel))
                    return tmp;
                }
            else if (structClass.Name.Equals("DgnElementFillColor"))
                {
                // The fill variant also allows fill color and fill transparency, and is returned
                // through its ElementColor base type.
                ElementFillColor tmp = new ElementFillColor((ColorSupports)(ColorSupports.UseColorTable | ColorSupports.UsePaletteColor | ColorSupports.UseModel | ColorSupports.UseFillColor | ColorSupports.UseFillTransparency));
                if (tmp.LoadFromStruct(colorStruct, dgnModel))
                    return tmp;
                }

            return null;
            }
        /// <summary>
        /// Loads the ElementColor of IECStructValue
        /// </summary>
        /// <param name="colorStruct">IECStructValue the IECStructValue</param>                                
        /// <returns>returns the ElementColor</returns>       
        public static ElementColor LoadElementColorFromPropertyValue(IECStructValue colorStruct)
            {
            if (null == colorStruct)
                return null;
            // Get dgnmodel from the Struct
            DgnModel dgnModel = ElementTemplateMgr.GetModelFromInstance(colorStruct);
            // This covers a color model provider that returned null.
            if (null == dgnModel)
                {
                dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
                if (null == dgnModel)
                    return null;
                }

            return ElementTemplateMgr.LoadElementColorFromPropertyValue(colorStruct, dgnModel);
            }
        /// <summary>
        /// create the merged tree when multiplesource supported
        /// </summary>
        /// <param name="mergedCollection">mergedCollection as SimpleDataTreeNodeCollection</param> 
        /// <param name="ecxDataNode">ecxDataNode as XDataTreeNode</param> 
        private static void ConstructMergedTree(SimpleDataTreeNodeCollection mergedCollection, XDataTreeNode ecxDataNode)
            {
            SimpleDataTreeNode mergedNode = null;
            // Linear search for the first existing sibling with the same case-sensitive name.
            foreach (SimpleDataTreeNode bufferedNode in mergedCollection)
                {
                if (bufferedNode.Name.Equals(ecxDataNode.Name))
                    {
                    mergedNode = bufferedNode;
                    break;
                    }
                }

            if (null == mergedNode)
                {
                // Only the first node with a given name sets the Tag; later same-named nodes just
                // merge their children. For example, "Walls" with child A from one source and
                // "Walls" with child B from another give one "Walls" node holding A and B, tagged
                // with the first source's node.
                mergedNode = new SimpleDataTreeNode(ecxDataNode.Name);
                mergedNode.Tag = ecxDataNode;
                mergedCollection.Add(mergedNode);
                }

            // Children are visited only when the node allows them, and each child level is merged
            // into the merged node's own Nodes collection.
            if (ecxDataNode.AllowChildren)
                {
                foreach (XDataTreeNode subNode in ecxDataNode.ChildNodes)
                    ConstructMergedTree(mergedNode.Nodes, subNode);
                }
            }
        /// <summary>
        /// Gets the name of a value in a list of standard values
        /// </summary>
        /// <param name="value">value is int</param>
        /// <param name="list">list as ECStandardValueMemberArray</param> 
        /// <returns>name of a values as string</returns>
        public static string GetNameForValue(int value, ECStandardValueMemberArray list)
            {
            // With duplicate values the first member wins, and an unmatched value gives an empty
            // string.
            foreach (ECStandardValueMember member in list)
                {
                if (member.Value == value)
                    {
                    return member.Name;
                    }
                }
            return string.Empty;
            }


        public static void RefreshTemplateSelector(bool synchSelector)
            {
            VCelteditLib.cVCelEdit_RefreshSelector(synchSelector);
            }

        public static void UpdateSelectedTemplatedElements()
            {
            VCelteditLib.cVCelEdit_UpdateSelectedTemplatedElements();
            }

        public static unsafe bool AddActiveTemplateReference(System.IntPtr elementRef)
            {
            // The IntPtr is reinterpreted as a native ElementRefBase pointer without checks, so
            // the caller must pass a valid element reference.
            Bentley.DgnPlatform.ElementRefBase* ptr;
            ptr = (Bentley.DgnPlatform.ElementRefBase*)(elementRef);
            // True only when the native call reports Success; any other status gives false.
            return (Bentley.MstnPlatform.MstnElementTemplateMgrStatus.Success== VCelteditLib.cVCelEdit_AppActiveTemplateRef(ptr))? true:false;
            }


        }
    }
