/*
 * Answers yes/no and value questions about the running session (snapping, active model, work set,
 * licences, dialogs, views, selection and table elements) and exposes those answers to the
 * expression engine. Most predicates pass a native query's result straight through, or map a
 * nonzero or non-None result to true, and return a one-byte bool for native callers. The
 * selection-based checks read the current selection set. They return false unless its size, file
 * state, attachment state and element type meet their conditions. The named-expression evaluators
 * look up an expression by name, evaluate it and fall back to the caller's default on an empty
 * name, an unknown name or an unexpected result type. PublishSymbols ties everything together by
 * registering each callable, by name, under a "Session" namespace symbol in the global expression
 * context.
 */
namespace Bentley.Internal.MstnPlatformNET
{
    using System;
    using System.Runtime.InteropServices;

    using Bentley.Collections;

    using Bentley.DgnPlatformNET.Elements;
    using Bentley.DgnPlatformNET;
    using Bentley.DgnPlatformNET.DgnEC;
    using Bentley.DgnPlatformNET.UI;

    using Bentley.ECObjects.Expressions;

    using Bentley.ECObjects;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.XML;

    using Bentley.DgnPlatformNET.ElementHandler;
    using Bentley.MstnPlatformNET;
    using Bentley.DgnPlatform;
    using Bentley.Internal.DgnPlatformNET;
    using Bentley.PowerPlatform;
    using Bentley.Windowing;
    using Bentley.PowerPlatform.UI;

    /// <summary>
    /// Symbols related to current session
    /// </summary>
    public partial class SessionSymbols
    {
        #region AccuSnap

        /// <summary>
        /// AccuSnap is enabled
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAccuSnapEnabled()
        {
            // Any enable flag other than None counts as enabled, so a partly enabled AccuSnap
            // state still returns true.
            return Mdlaccusnap.mdlAccuSnap_isUserEnabled() == AccuSnapEnableFlag.None ? false : true;
        }

        /// <summary>
        /// Checks whether a given input value is defined as a snap mode
        /// </summary>
        /// <param name="snapMode"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSnapModeValid(SnapMode snapMode)
        {
            // Passes the native validity answer through unchanged, so the caller can test a snap
            // mode before using it.
            return Mdlaccusnap.mdlAccuSnap_isValidSnapMode(snapMode);
        }
        #endregion

        #region ActiveModel

        /// <summary>
        /// Active model is a design model
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ActiveModelTypeIsDesign()
        {
            // A design model is the one whose model type is DgnModelType.Normal; the type is read
            // from the active model reference on every call, so switching models changes the
            // answer right away.
            return Mdlmodelref.mdlModelRef_getModelType(MstnApi.ActiveModelRefP) == DgnModelType.Normal;
        }

        /// <summary>
        /// Active model is a drawing model
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ActiveModelTypeIsDrawing()
        {
            // Same query as the design check, compared against Drawing; a given model matches at
            // most one of the three type checks.
            return DgnModelType.Drawing == Mdlmodelref.mdlModelRef_getModelType(MstnApi.ActiveModelRefP);
        }

        /// <summary>
        /// Active model is a sheet model
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ActiveModelTypeIsSheet()
        {
            // Sheet models are told apart from design and drawing models purely by the native
            // model type value.
            return Mdlmodelref.mdlModelRef_getModelType(MstnApi.ActiveModelRefP) == DgnModelType.Sheet;
        }
        #endregion

        #region Connect/Sync/Studio features
        /// <summary>
        /// Working in a CONNECT Project
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool IsActiveWorkSetAssociatedToCONNECTProjectAndDGNMode()
        {
            // Fetches the active work set in the application context and asks the native layer
            // about its CONNECT association through
            // mdlDgnLib_isActiveWorkSetAssociatedWithCONNECTProject.
            // IsActiveWorkSetAssociatedToCONNECTProject uses
            // mdlDgnLib_isWorkSetAssociatedWithCONNECTProject instead, so the two can differ even
            // though both receive the same work set.
            return Mdlcadwsp.mdlDgnLib_isActiveWorkSetAssociatedWithCONNECTProject(Mdlcadwsp.mdlDgnLib_getActiveWorkSetInAppContext());
        }

        /// <summary>
        /// No Work set selected
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool IsActiveWorkSetNoWorkSet()
        {
            // The work set is fetched fresh on each call, so the result follows any change of work
            // set during the session.
            return Mdlcadwsp.mdlDgnLib_isActiveWorkSetNoWorkSet(Mdlcadwsp.mdlDgnLib_getActiveWorkSetInAppContext());
        }

        /// <summary>
        /// Working in a CONNECT Project
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe static bool IsActiveWorkSetAssociatedToCONNECTProject()
        {
            // Passes the same active work set as the CONNECT-and-DGN check, but to
            // mdlDgnLib_isWorkSetAssociatedWithCONNECTProject.
            return Mdlcadwsp.mdlDgnLib_isWorkSetAssociatedWithCONNECTProject(Mdlcadwsp.mdlDgnLib_getActiveWorkSetInAppContext());
        }

        /// <summary>
        /// On Sync feature enabled for environment, and Studio installed
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSyncFeatureEnabledAndStudioInstalled()
        {
            // Delegates entirely to the platform API, so nothing here can cache or change its
            // answer.
            return MstnPlatformNETAPI.IsSyncFeatureEnabledAndStudioInstalled();
        }
        /// <summary>
        /// Checks PW/Drive/iTwin context
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPwDriveItwinConfig()
        {
            // Returns the platform's context check unchanged.
            return MstnPlatformNETAPI.Checks4PwDriveIModelContext();
        }

        /// <summary>
        /// Checks for Legacy STEP import
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ImportLegacyStepAP203()
        {
            // The answer is inverted: this returns true only when the GenericDgnDb feature aspect
            // is not allowed, and false when it is.
            bool bResult = (bool)(Featureaspect.featureAspect_isAllowed((int)PowerPlatform.AspectID.GenericDgnDb) ? false : true);
            return bResult;
        }
        #endregion

        #region Model Types

        /// <summary>
        /// Checks a certain mask of the active model
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ActiveModelIsMarkup()
        {
            // Resolves the active model reference to its underlying DgnModel, because the mask
            // test below works on the model and not on the reference.
            Bentley.DgnPlatform.DgnModel* dgnModelRef = Mdlmodelref.mdlModelRef_getDgnModel(MstnApi.ActiveModelRefP);
            // Tests the InfoMarkup bit of the model mask; any nonzero test result means the active
            // model is treated as markup.
            return (0 == Dgnmodel.dgnModel_testMask(dgnModelRef, (int)(eDGN_MODELMASK.eDGN_MODELMASK_InfoMarkup)) ? false : true);
        }

        /// <summary>
        /// Active model is a reference model
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool ActiveModelIsReference()
        {
            // Reports whether the active model reference is itself a reference (attached) model
            // and not the file's own model. IsSavedViewEnabled makes the same check.
            return Mdlmodelref.mdlModelRef_isReference(MstnApi.ActiveModelRefP);
        }

        /// <summary>
        /// Asks the active-model layer whether the model is 3D and returns that answer as is; the
        /// ternary maps true to true and false to false. It is published under the same name,
        /// ActiveModelIs3D.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ActiveModelIs3D()
        {
            bool bResult = (bool)(Mdlactivemodel.mdlActiveModel_is3d() ? true : false);
            return bResult;
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// Is Item Browser in Bentley View mode.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ItemBrowserInBentleyView()
        {
            return true;
        }

        /// <summary>
        /// Active task type of the active workflow.
        /// </summary>
        /// <returns></returns>
        public static int ActiveTaskType()
        {
            return 0;
        }

        /// <summary>
        /// Are there any tasks available to the user (does not include DataSources)
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool AreCustomTasksAvailable()
        {
            // Passes the platform's custom-task availability straight through; data sources do not
            // count as tasks, as the summary states.
            return MstnPlatformNETAPI.AreCustomTasksAvailable();
        }

        /// <summary>
        /// Is Dockable Dialog Open.
        /// </summary>
        /// <param name="dialogIdName"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsDockableDialogOpen(string dialogIdName)
        {
            // Looks the window up by its id name in the window manager returned by
            // GetForMicroStation and treats it as WindowContent. The name must match the key the
            // dialog was registered under.
            Bentley.Windowing.WindowContent winContent = (Bentley.Windowing.WindowContent)Bentley.Windowing.WindowManager.GetForMicroStation().Windows[dialogIdName];

            // A null lookup result means no such window is known, which is reported as not open
            // rather than raised as an error.
            if (null == winContent)
                return false;

            // Open means the window is registered and currently Visible; a registered but hidden
            // window returns false.
            return winContent.Visible ? true : false;
        }

        /// <summary>
        /// Compare .Net Enum value to featureAspect value
        /// </summary>
        /// <param name="enumEntryName"></param>
        /// <returns></returns>
        public static int GetFeatureAspectId(string enumEntryName)
        {
            // Maps an AspectID member name to its integer id so that expressions can pass names
            // and not raw numbers. Enum.Parse is called with ignoreCase true, so "genericdgndb"
            // resolves to the same id as "GenericDgnDb".
            try
            {
                Object value;

                // Enum.Parse also accepts a numeric string, so "5" yields 5 whether or not that
                // value names a member.
                value = Enum.Parse(typeof(Bentley.PowerPlatform.AspectID), enumEntryName, true);
                return (int)value;
            }
            catch (System.ArgumentException)
            {
                // An unknown name, an empty or whitespace string, or null all end here:
                // ArgumentNullException derives from ArgumentException and is caught too. Each of
                // them yields 0.
                return 0;
            }
        }

        /// <summary>
        /// Is feature Aspect Allowed.
        /// </summary>
        /// <param name="featureAspectId"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsFeatureAspectAllowed(int featureAspectId)
        {
            // Passes the id to the native feature-aspect check with no range check of its own; ids
            // from GetFeatureAspectId can be fed in directly.
            return (bool)Featureaspect.featureAspect_isAllowed(featureAspectId);
        }

        /// <summary>
        /// Is Display Set Active.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsDisplaySetActive()
        {
            // Reads the DisplaySets display-control flag of the currently selected view only; any
            // nonzero value counts as active, and the other views are not consulted.
            return (0 == Mdlview.mdlView_getDisplayControl((int)DisplayControlType.DisplaySets, Mdlwindow.mdlWindow_getSelectedViewIndex()) ? false : true);
        }

        /// <summary>
        /// Evaluates the popset query as a C expression through EvalCExprAsInt, passing the
        /// expression text and "POPSET" as the second argument. The result is widened to long, and
        /// any nonzero value means enabled.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPopsetEnabled()
        {
            return (0 == (long) EvalCExprAsInt("mdlPopSet_isEnabled()", "POPSET") ? false : true);
        }

        /// <summary>
        /// Same pattern as the popset check, with "ANIMATOR" as the second argument; only a zero
        /// result reports not paused.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAnimationPreviewPaused()
        {
            return (0 == (long) EvalCExprAsInt("mdlAnimate_isPreviewPaused()", "ANIMATOR") ? false : true);
        }

        /// <summary>
        /// Mirrors the paused check with the in-progress query. Paused and playing come from two
        /// separate native calls, so callers should not infer one from the other.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAnimationPreviewPlaying()
        {
            return (0 == (long) EvalCExprAsInt("mdlAnimate_isPreviewInProgress()", "ANIMATOR") ? false : true);
        }

        /// <summary>
        /// The version argument is accepted for the expression signature but never read; the status
        /// is always queried with 0 in its place, as the comment below explains.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsProductLicensed(int productId, string version)
        {
            // do not use Version number, because based on what's requested, it can often return No license
            // only checking that the license is present
            LICENSE_STATUS retVal = LicenseClient.LicenseClient_GetStatus(productId, 0);

            // Only a fully enabled licence or one in its grace period counts as licensed; every
            // other status, including any expired or trial state, returns false.
            return (LICENSE_STATUS.LICENSE_STATUS_LICENSE_FULL_ENABLED == retVal || LICENSE_STATUS.LICENSE_STATUS_IN_GRACE_PERIOD == retVal) ? true : false;
        }

        /// <summary>
        /// Evaluate provided Named Expression as double
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static double EvalNEAsDouble(string expression, double defaultVal)
        {
            // Empty and null names short-circuit to the default before any lookup happens.
            if (string.IsNullOrEmpty(expression))
                return defaultVal;

            // Resolves the named expression by its name; the evaluation below uses the stored
            // expression text, not the name.
            NamedExpression namedExpression = NamedExpressionManager.GetExpressionByName(expression);

            // An unknown name is not an error; the caller's default stands in for it.
            if (null == namedExpression)
                return defaultVal;

            // Evaluates the stored text with no context object and with the expression's own
            // required symbol sets. Only an exact double result is returned, with no numeric
            // conversion: an expression that yields the int 3, given a default of 1.5, returns
            // 1.5.
            object returnedValue = NamedExpressionManager.EvaluateExpression(namedExpression.Expression, null, namedExpression.RequiredSymbolSets);

            // The expression could evaluate to the defined value, so don't test for the defaultVal
            if (returnedValue.GetType() == typeof(double))
                return (double)returnedValue;

            // if it didn't return the correct type, return the default that was set.
            return defaultVal;
        }

        /// <summary>
        /// Evaluate provided Named Expression as int
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static int EvalNEAsInt(string expression, int defaultVal)
        {
            // Constant true used only to turn a bool result into 1 or 0 below; it is never
            // reassigned.
            bool returnValue = true;
             
            // Same guard order as the double variant: empty or null name first, then unknown name,
            // each giving the default.
            if (string.IsNullOrEmpty(expression))
                return defaultVal;

            // Looked up by name exactly as in the other EvalNE methods.
            NamedExpression namedExpression = NamedExpressionManager.GetExpressionByName(expression);

            // Unknown name falls back to the default.
            if (null == namedExpression)
                return defaultVal;

            // Evaluated with the expression's required symbol sets and no context object.
            object returnedValue = NamedExpressionManager.EvaluateExpression(namedExpression.Expression, null, namedExpression.RequiredSymbolSets);

            // An exact int comes back unchanged, and a bool maps true to 1 and false to 0. Other
            // types such as long or double take the default: a result of 2.0 with default -1
            // returns -1.
            if (returnedValue.GetType() == typeof(int))
                return (int)returnedValue;
            else if (returnedValue.GetType() == typeof(bool))
                return returnValue == (bool)returnedValue ? 1 : 0;
            
            // Reached for any result type other than int or bool.
            return defaultVal;
        }

        /// <summary>
        /// Evaluate provided Named Expression as bool
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool EvalNEAsBool(string expression, [MarshalAs(UnmanagedType.U1)] bool defaultVal)
        {
            // Null or empty names give the default without a lookup.
            if (string.IsNullOrEmpty(expression))
                return defaultVal;

            // Name lookup shared with the other evaluators.
            NamedExpression namedExpression = NamedExpressionManager.GetExpressionByName(expression);

            // Unknown name gives the default.
            if (null == namedExpression)
                return defaultVal;

            // No context object is passed, so the expression can reach only its required symbol
            // sets.
            object returnedValue = NamedExpressionManager.EvaluateExpression(namedExpression.Expression, null, namedExpression.RequiredSymbolSets);

            // Only a real bool is accepted; an int 1 is not treated as true and gives the default.
            if (returnedValue.GetType() == typeof(bool))
                return (bool)returnedValue;

            // Reached for every non-bool result.
            return defaultVal;
        }

        /// <summary>
        /// Evaluate provided Named Expression as string
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static string EvalNEAsString(string expression, string defaultVal)
        {
            // Null or empty names return the default as they are.
            if (string.IsNullOrEmpty(expression))
                return defaultVal;

            // Same lookup as the other evaluators.
            NamedExpression namedExpression = NamedExpressionManager.GetExpressionByName(expression);

            // Unknown names give the default.
            if (null == namedExpression)
                return defaultVal;

            // check for direct cast.  Seems like .NET drops to FALSE if bool is returned, but cast the value to string
            // as "True"
            object returnedValue = NamedExpressionManager.EvaluateExpression(namedExpression.Expression, null, namedExpression.RequiredSymbolSets);
            // A string result comes back unchanged; the other types are converted below.
            if (returnedValue.GetType() == typeof(string))
                return (string)returnedValue;

            // Converts any other result through ToString: a bool true becomes "True", and a double
            // is formatted with the current culture.
            try
            {
                return returnedValue.ToString();
            }
            catch (System.ArgumentException)
            {
                // Only ArgumentException is caught here; the default is returned only for that
                // exception.
                return defaultVal;
            }
            
        }

        /// <summary>
        /// Set Text Element Justification
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetTextElementJustification(int value)
        {
            // Only values that match a defined member of TextElementJustification are applied. Any
            // other value leaves the active setting untouched and returns false, so expression
            // callers can tell whether the change took effect.
            if (Enum.IsDefined(typeof(Bentley.DgnPlatformNET.TextElementJustification), value))
            {
                // Writes the active text node justification, so this symbol changes session state
                // and does not just report it.
                ActiveSettings.SetTextNodeJustification((UInt32)value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is Level Manager Allowed
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsLevelManagerAllowed()
        {
            // Level manager access depends only on the CAPPROPERTY_LEVENABLED capability; no model
            // or file state is consulted.
            if (Mdlcapability.mdlCapability_isEnabled((uint) MsdLibraryCapabilities.CAPPROPERTY_LEVENABLED))
                return true;
            
            // Capability not enabled.
            return false;            
        }
        #endregion
        #region View

        /// <summary>
        /// Is viewDisplayed: same behavior as for the Display Control element VIEW_VISIBLE
        /// </summary>
        /// <param name="viewIndex">1-based view index</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsViewDisplayed(int viewIndex)
        {
            // Both conditions must hold: the view is active, and its visibility query returns
            // exactly 1. The && is evaluated before the ternary, so the ternary maps the whole
            // conjunction to true or false, and a visibility value other than 1 counts as not
            // displayed.
            return Mdlview.mdlView_isActive(viewIndex) && 1 == Mdlview.mdlView_isVisible(viewIndex) ? true : false;
        }
        #endregion

        #region CapabilityType
        /// <summary>
        /// Is capability enabled 
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsCapabilityEnabled(string capabilityString)
        {
            // The initial value is only a placeholder that TryParse overwrites. This TryParse
            // overload is case-sensitive, so "Element_association" parses but
            // "element_association" does not, and any unknown name returns false.
            Session.CapabilityType type = Session.CapabilityType.Element_association;
            // A numeric string also parses, so a capability can be given by its number.
            if (Enum.TryParse<Session.CapabilityType>(capabilityString, out type))
            {
                // The parsed value is passed to the native capability check as an unsigned id.
                if (Mdlcapability.mdlCapability_isEnabled((uint)type))
                   return true;
            }
            
            // Reached when the name does not parse or the capability is disabled.
            return false;
        }

        /// <summary>
        /// Is Terrain model enabled 
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsTerrainModelEnabled(string capabilityString)
        {
            // The capability is consulted only when TreatActiveModelAs3D holds; in any other model
            // this returns false whatever the capability says.
            if (TreatActiveModelAs3D())
            {
                // Placeholder value, overwritten by TryParse before it is used.
                Session.CapabilityType type = Session.CapabilityType.Element_association;
                // Same case-sensitive name parsing as IsCapabilityEnabled.
                if (Enum.TryParse<Session.CapabilityType>(capabilityString, out type))
                {
                    // Checked only after both the 3D condition and the parse have succeeded.
                    if (Mdlcapability.mdlCapability_isEnabled((uint)type))
                        return true;
                }
            }
            
           // Not 3D, name not parsed, or capability disabled.
           return false;
        }

        /// <summary>
        /// Is saved view enabled 
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsSavedViewEnabled(string capabilityString)
        {
            // Saved views are offered only while the active model is not a reference attachment;
            // in that case the capability name is not parsed at all.
            if (!Mdlmodelref.mdlModelRef_isReference(MstnApi.ActiveModelRefP))
            {
                // Placeholder, overwritten by TryParse.
                Session.CapabilityType type = Session.CapabilityType.Element_association;
                // Same case-sensitive parsing as the other capability checks.
                if (Enum.TryParse<Session.CapabilityType>(capabilityString, out type))
                {
                    // Checked only after the reference test and the parse have both succeeded.
                    if (Mdlcapability.mdlCapability_isEnabled((uint)type))
                        return true;
                }
            }
            // Active model is a reference, the name is unknown, or the capability is off.
            return false;
        }
        #endregion

        #region IsRibbonModal
        /// <summary>
        /// Is Ribbon in Modal mode
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsRibbonModal()
        {
            // Returns the platform's modal-ribbon flag unchanged.
            return MstnPlatformNETAPI.IsModalRibbonEnabled();
        }
        #endregion

        #region IsItemTypeAttached
        /// <summary>
        /// Does the given element contain any ECInstance.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="dgnModelRef"></param>
        /// <param name="fromClone"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool CheckElementTypeAndIsItemTypeAttached(Bentley.DgnPlatformNET.Elements.Element element, Bentley.DgnPlatformNET.DgnModelRef dgnModelRef, [MarshalAs(UnmanagedType.U1)] bool fromClone)
        {
            // Text nodes count as tagged when they carry custom items of their own. Failing that,
            // a TextNodeElement is asked whether its text was placed from an item type, with
            // fromClone passed through. That answer is final, even when it is false.
            if (element.ElementType == MSElementType.TextNode)
            {
                // The node's own items are checked before the text-placement test.
                if (new CustomItemHost(element).CustomItems.Count > 0)
                    return true;
                else
                {
                    if (element as TextNodeElement != null)
                    {
                        // fromClone reaches this call only; every other branch ignores it except
                        // when it passes it on through recursion.
                        bool foundItem = Bentley.DgnPlatformNET.ItemTypeText.IsTextPlacedFromItemType(element as TextNodeElement, fromClone);
                        return foundItem;
                    }
                }
            }

            // A cell header is tagged if it carries items itself or if any child does. Children
            // are searched depth first through this same method, and the search stops at the first
            // hit.
            if (element.ElementType == MSElementType.CellHeader)
            {
                if (new CustomItemHost(element).CustomItems.Count > 0)
                    return true;

                // Children go through the full type dispatch again, so a text node or parametric
                // cell nested inside a cell is handled by its own branch.
                foreach (Bentley.DgnPlatformNET.Elements.Element childele in element.GetChildren())
                {
                    if (CheckElementTypeAndIsItemTypeAttached(childele, dgnModelRef, fromClone))
                        return true;
                }
            }

            // Only an extended element that is a ParametricCellElement is delegated; other
            // extended elements fall through to the generic item check.
            if (element.ElementType == MSElementType.ExtendedElement)//Parametriccell
            {
                if (element as ParametricCellElement != null)
                {
                    // The parametric cell's answer is final, whether it is true or false.
                    return CheckParametricCellsForItemType(element as ParametricCellElement);
                }
            }

            // Generic case for every other element type, and for cells and text nodes whose
            // earlier checks did not return.
            if (new CustomItemHost(element).CustomItems.Count > 0)
                return true;

            // No custom items found anywhere along the path.
            return false;
        }

        /// <summary>
        /// Is Item attached to the selected element.
        /// </summary>
        /// <param name="fromClone"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool IsItemTypeAttachedToElement([MarshalAs(UnmanagedType.U1)] bool fromClone)
        {
            Bentley.DgnPlatformNET.Elements.Element element = null;
            Bentley.DgnPlatformNET.DgnModelRef dgnModelRef = null;

            // NumSelected returns a boxed value, which is converted before it is compared.
            Int32 selectionSetSize = Convert.ToInt32(Bentley.DgnPlatformNET.SelectionSetManager.NumSelected());

            // Exactly one selected element is required, so the loop below runs only once, with
            // index 0.
            if (1 != selectionSetSize)
                return false;

            for (int i = 0; i < selectionSetSize; i++)
            {
                // Both out references are cleared before each GetElement so a failed fetch cannot
                // leave values from an earlier pass.
                element = null;
                dgnModelRef = null;

                // Fetches the selected element together with the model reference it lives in.
                Bentley.DgnPlatformNET.SelectionSetManager.GetElement((uint)i, ref element, ref dgnModelRef);
                // Elements whose file is read-only are passed over, so item-related commands stay
                // disabled for them.
                if (null != dgnModelRef && false == dgnModelRef.GetDgnFile().IsReadOnly)
                {
                    // IsDgnAttchmentActivated decides whether the element's attachment counts;
                    // when it returns false the element is skipped and not inspected.
                    if (!IsDgnAttchmentActivated(dgnModelRef))
                        continue;

                    // A null element is skipped; otherwise the full type dispatch decides.
                    if (null != element && CheckElementTypeAndIsItemTypeAttached(element, dgnModelRef, fromClone))
                        return true;
                }
            }
            // Selection size was not 1, the file was read-only, the attachment did not count, or
            // nothing carried an item.
            return false;
        }

        /// <summary>
        /// Public entry for the ordinary item check: it runs the shared selection logic with
        /// fromClone false, which reaches only the text-node placement test.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsItemTypeAttached()
        {
            return IsItemTypeAttachedToElement(false);
        }

        /// <summary>
        /// Check whether the provided element has ECinstances
        /// </summary>
        /// <param name="element"></param>
        /// <param name="dgnModelRef"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsECInstanceAttachedToElement(Bentley.DgnPlatformNET.Elements.Element element, Bentley.DgnPlatformNET.DgnModelRef dgnModelRef)
        {
            // Checks only the element's own custom items; children and parametric definitions are
            // not searched, unlike the selection-based check.
            if (new CustomItemHost(element).CustomItems.Count > 0)
                return true;

            // Element carries no custom items.
            return false;
        }

        /// <summary>
        /// Parametric child elements
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool CheckParametricChildElementsForItemType(IDgnECInstance instance)
        {
            // Sets a relationship-expression named value on the instance before
            // GetRelationshipInstances is called. That value selects which related instances come
            // back; it is removed again at the end of a search that finds nothing.
            NamedValueAccessor<RelationshipExpressionAccessor, string>.SetIn((IExtendable)instance, "ParametricCellToDefinitionElement:0: ");

            // Walks each related instance: first that instance's element's own items, then its own
            // related instances through recursion. The search is depth first and returns on the
            // first hit.
            foreach (IDgnECInstance ecInstance in instance.GetRelationshipInstances().GetRelatedInstances())
            {
                Bentley.DgnPlatformNET.Elements.Element element;

                // The element behind the related instance is where custom items are looked for.
                element = ecInstance.Element;
                if (new CustomItemHost(element).CustomItems.Count > 0)
                    return true;
                else if (CheckParametricChildElementsForItemType(ecInstance))
                    return true;
            }

            // Detaches the named value once the whole subtree has been searched without a hit.
            NamedValueAccessor<RelationshipExpressionAccessor, string>.RemoveFrom((IExtendable)instance);

            // No related element in this subtree carries an item.
            return false;
        }

        /// <summary>
        /// Checks whether given ParametricCell has Itemtype attached or not.
        /// </summary>
        /// <param name="paraCellElement"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CheckParametricCellsForItemType(ParametricCellElement paraCellElement)
        {
            // The parametric cell's own items are checked before any of its EC relationships are
            // walked.
            if (new CustomItemHost((Element)paraCellElement).CustomItems.Count > 0)
                return true;

            // Reads every extrinsic EC instance on the cell, because SearchAllExtrinsic is
            // requested.
            foreach (IDgnECInstance instance in Bentley.DgnPlatformNET.DgnEC.DgnECManager.Manager.GetElementProperties((Bentley.DgnPlatformNET.Elements.Element)paraCellElement, ECQueryProcessFlags.SearchAllExtrinsic))
            {
                // Only instances whose class name is exactly "ParametricCellElement" lead into the
                // related-element search; other instances are ignored.
                if ("ParametricCellElement" == instance.ClassDefinition.Name)
                {
                    // Returns on the first subtree that has an item.
                    if (CheckParametricChildElementsForItemType(instance))
                        return true;
                }
            }

            // No items on the cell or its related elements.
            return false;
        }

        /// <summary>
        /// Check whether selected computation cell is displaying its origin.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool CheckDisplayStateOfParametricCell([MarshalAs(UnmanagedType.U1)] bool isVisible)
        {
            Bentley.DgnPlatformNET.Elements.Element element = null;
            Int32 selectionSetSize;
            Bentley.DgnPlatformNET.DgnModelRef dgnModelRef = null;

            // The whole check is gated on the JMdlComputationCellEditor feature aspect; when that
            // aspect is not allowed, both public placement-point symbols return false.
            if (!Featureaspect.featureAspect_isAllowed((int)PowerPlatform.AspectID.JMdlComputationCellEditor))
                return false;

            // Converted from the boxed selection count.
            selectionSetSize = Convert.ToInt32(Bentley.DgnPlatformNET.SelectionSetManager.NumSelected());

            // With an empty selection there is nothing to report.
            if (0 == selectionSetSize)
                return false;

            // Any number of selected elements is accepted, unlike the item checks. The first
            // element of a handled cell type decides the answer, and any elements after it are
            // never looked at.
            for (int i = 0; i < selectionSetSize; i++)
            {
                element = null;
                dgnModelRef = null;
                // Output references are reset above so each pass starts clean.
                Bentley.DgnPlatformNET.SelectionSetManager.GetElement((uint)i, ref element, ref dgnModelRef);

                // Unlike the item check, read-only files are not excluded here.
                if (null != dgnModelRef)
                {
                    // Elements in attachments that do not count are skipped.
                    if (!IsDgnAttchmentActivated(dgnModelRef))
                        continue;

                    if (null != element)
                    {
                        // Three cell kinds are handled the same way. When isVisible is true the
                        // answer is the cell's IsPlacementPointsHidden result; otherwise it is
                        // IsPlacementPointsDisplayed.
                        if (element.ElementType == MSElementType.ExtendedElement)
                        {
                            // An extended element that is not a parametric cell fails the cast and
                            // the loop moves on to the next selected element.
                            ParametricCellElement parametricCell = element as ParametricCellElement;
                            if (null != parametricCell)
                            {
                                // For example, IsPlacementPointShow passes true, so it returns
                                // true when the cell's placement points are currently hidden.
                                if (isVisible)
                                    return parametricCell.IsPlacementPointsHidden();

                                return parametricCell.IsPlacementPointsDisplayed();
                            }
                        }
                        else if (element.ElementType == MSElementType.SharedCell)
                        {
                            // Shared cells use the same hidden/displayed mapping as parametric
                            // cells.
                            SharedCellElement sharedCell = element as SharedCellElement;
                            if (null != sharedCell)
                            {
                                if (isVisible)
                                    return sharedCell.IsPlacementPointsHidden();

                                return sharedCell.IsPlacementPointsDisplayed();
                            }
                        }
                        else if (element.ElementType == MSElementType.CellHeader)
                        {
                            // Ordinary cell headers follow the same mapping.
                            CellHeaderElement cell = element as CellHeaderElement;
                            if (null != cell)
                            {
                                if (isVisible)
                                    return cell.IsPlacementPointsHidden();

                                return cell.IsPlacementPointsDisplayed();
                            }
                        }
                    }
                }
            }
            // No selected element was a handled cell type in a counted attachment.
            return false;
        }

        /// <summary>
        /// Is placement point of selected ParametricCell visible
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPlacementPointShow()
        {
            // Passes true, so the result is the first handled cell's IsPlacementPointsHidden
            // answer.
            return CheckDisplayStateOfParametricCell(true);
        }

        /// <summary>
        /// Is placement point of selected ParametricCell invisible
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsPlacementPointHide()
        {
            // Passes false, so the result is the first handled cell's IsPlacementPointsDisplayed
            // answer.
            return CheckDisplayStateOfParametricCell(false);
        }

        /// <summary>
        /// Check for Item Attachment in Clone Items in element.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CloneItems()
        {
            // Gated on the CloneItems feature aspect before the selection is read at all.
            if (!Featureaspect.featureAspect_isAllowed((int)PowerPlatform.AspectID.CloneItems))
                return false;

            // Runs the same single-selection item check with fromClone true, which changes only
            // the text-node placement test.
            return IsItemTypeAttachedToElement(true);
        }
        #endregion - End IsItemTypeAttached

        #region TableEditing

        /// <summary>
        /// Returns the TextTableElement for the selected single selected TextTableElement element
        /// </summary>
        /// <returns></returns>
        public static Bentley.DgnPlatformNET.Elements.TextTableElement GetSelectedTableElement()
        {
            Bentley.DgnPlatformNET.Elements.Element element = null;
            Bentley.DgnPlatformNET.DgnModelRef dgnModelRef = null;

            // NumSelected is held as a boxed ValueType and converted before the comparison.
            ValueType tempVal = Bentley.DgnPlatformNET.SelectionSetManager.NumSelected();

            // Exactly one selected element is required; with zero or several selected this returns
            // null.
            if(1 != Convert.ToInt32(tempVal))
                return null;

            element = null;
            dgnModelRef = null;
            // Index 0 is the only selected element, because of the check above.
            Bentley.DgnPlatformNET.SelectionSetManager.GetElement((uint)0, ref element, ref dgnModelRef);
            // Only extended elements are tried as tables.
            if(null != element && element.ElementType == MSElementType.ExtendedElement)
            {
                // The cast yields null for any other extended element, which leads to the final
                // null.
                Bentley.DgnPlatformNET.Elements.TextTableElement textTableElement = (element as Bentley.DgnPlatformNET.Elements.TextTableElement);
                if (null != textTableElement)
                    return textTableElement;
            }
            // Nothing selected as required, or the element is not a text table.
            return null;
        }

        /// <summary>
        /// Is single selected TextTableElement element
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsSelectedElementTable()
        {
            // Only this check is gated on the TableElement_IsSelected feature aspect; the
            // table-source checks below call GetSelectedTableElement without that gate.
            if (!Featureaspect.featureAspect_isAllowed((int)PowerPlatform.AspectID.TableElement_IsSelected))
                return false;

            // A null table means zero or several elements are selected, or the single one is not a
            // text table.
            if (null == GetSelectedTableElement())
                return false;

            return true;
        }

        /// <summary>
        /// Is TextTableElement element source report
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsTableSourceReport()
        {
            // Reads the selection again on each call, so the answer follows the current selection.
            Bentley.DgnPlatformNET.Elements.TextTableElement element = SessionSymbols.GetSelectedTableElement();
            if (null != element)
            {
                // The element may have no text table behind it, in which case the result is false.
                Bentley.DgnPlatformNET.Elements.TextTable textTable = element.GetTextTableForElement();
                if (null != textTable)
                    return textTable.IsDataSourceReport();
            }
            return false;
        }

        /// <summary>
        /// Is TextTableElement element source excel file
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsTableSourceExcel()
        {
            // Same single-selection table lookup as the report check.
            Bentley.DgnPlatformNET.Elements.TextTableElement element = SessionSymbols.GetSelectedTableElement();
            if (null != element)
            {
                // A missing table gives false.
                Bentley.DgnPlatformNET.Elements.TextTable textTable = element.GetTextTableForElement();
                if (null != textTable)
                    return textTable.IsDataSourceExcel();
            }
            return false;
        }

        /// <summary>
        /// Is TextTableElement element source csv file
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsTableSourceCsv()
        {
            // Same single-selection table lookup.
            Bentley.DgnPlatformNET.Elements.TextTableElement element = SessionSymbols.GetSelectedTableElement();
            if (null != element)
            {
                // A missing table gives false.
                Bentley.DgnPlatformNET.Elements.TextTable textTable = element.GetTextTableForElement();
                if (null != textTable)
                    return textTable.IsDataSourceCsv();
            }
            return false;
        }

        /// <summary>
        /// Is TextTableElement element using excel formatting
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsUsingExcelFormatting()
        {
            // Same single-selection table lookup.
            Bentley.DgnPlatformNET.Elements.TextTableElement element = SessionSymbols.GetSelectedTableElement();
            if (null != element)
            {
                // A missing table gives false.
                Bentley.DgnPlatformNET.Elements.TextTable textTable = element.GetTextTableForElement();
                if (null != textTable)
                    return textTable.IsUsingExcelFormatting();
            }
            // No single selected table, or it has no text table.
            return false;
        }
        #endregion
        #region Translations

        /// <summary>
        /// Builds the "Session" namespace and registers each callable symbol in it. Every name is
        /// resolved by string against SessionSymbols, so renaming a C# method without updating its
        /// string here breaks the expression binding with no compile-time error.
        /// </summary>
        public static void PublishSymbols(ref ECContext globalContext)
        {
            string localizedString;

            // A separate context holds all session members, so they are reached through the
            // Session namespace and not at the global level.
            ECContext sessionContext = new ECContext();
            // The namespace symbol wraps the child context under the name "Session".
            NamespaceSymbol sessionSymbol = new NamespaceSymbol("Session", sessionContext);
            // The namespace goes into the caller's global context; members are added to the child
            // context afterwards.
            globalContext.AddSymbol(sessionSymbol);


            // Every static method symbol below is looked up on this one type.
            TypeIdentifier ti = new TypeIdentifier(typeof(SessionSymbols));

            // The first argument of StaticMethodSymbol is the name expressions use and the third
            // is the C# method name; reusing one string makes the two identical.
            localizedString = "IsItemTypeAttached";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "CloneItems";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            // Here the names differ: expressions call IsV8DgnFile, which binds to the method
            // IsActiveFileV8Dgn.
            sessionContext.AddSymbol(new StaticMethodSymbol("IsV8DgnFile", ti, "IsActiveFileV8Dgn"));
        
            // Expression name IsV7DgnFile binds to IsActiveFileV7Dgn.
            sessionContext.AddSymbol(new StaticMethodSymbol("IsV7DgnFile", ti, "IsActiveFileV7Dgn"));
        
            // Expression name IsDwgFile binds to IsActiveFileDwg.
            sessionContext.AddSymbol(new StaticMethodSymbol("IsDwgFile", ti, "IsActiveFileDwg"));
        
            // Expression name IsDxfFile binds to IsActiveFileDxf.
            sessionContext.AddSymbol(new StaticMethodSymbol("IsDxfFile", ti, "IsActiveFileDxf"));
        
            localizedString = "IsReadOnlyFile";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsBentleyView";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "ActiveModelIs3D";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ItemBrowserInBentleyView";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            // Custom Tasks
            localizedString = "ActiveTaskType";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveWorkflow";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "ActiveWorkflowName";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "AreCustomTasksAvailable";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsCustomTaskAvailable";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveCommandKeyin";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
            // End Custom Tasks

            localizedString = "IsMdlLoaded";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            // The C-expression evaluators are also used internally, by the popset and animation
            // checks.
            localizedString = "EvalCExprAsDouble";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EvalCExprAsInt";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EvalCExprAsBool";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EvalCExprAsString";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            // The four EvalNE evaluators take a name and a default and return that default on an
            // empty name, an unknown name or a mismatched result type.
            localizedString = "EvalNEAsDouble";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EvalNEAsInt";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EvalNEAsBool";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EvalNEAsString";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "TreatActiveModelAs3D";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ImportLegacyStepAP203";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveModelIsReference";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveModelIs3dPrintingModel";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveModelIsMarkup";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveModelTypeIsDesign";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveModelTypeIsSheet";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveModelTypeIsDrawing";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsVectorIconProcessingAllowed";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsActiveFileInCfgVarList";
            // A configuration-variable membership test, published under the same name as its
            // method.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsDisplaySetActive";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsDotNetDialogOpen";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsNamedToolBoxOpen";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsToolBoxOpen";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsMdlDialogOpen";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            // Support for docked Dotnet dialog (now Wpf)
            localizedString = "IsDockableDialogOpen";
            // Expressions pass the dialog id name, which is looked up in the window manager's
            // Windows collection.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsViewDisplayed";
            // Expressions must pass a 1-based view index.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            //    DSDK Pub Function
            localizedString = "IsFeatureAspectAllowed";
            // Pairs with GetFeatureAspectId, so an expression can test an aspect by name; an
            // unknown name becomes id 0.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "GetFeatureAspectId"; // Return FeatureAspect Id
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            //    client add pub function 
            localizedString = "ActiveAnnotationScale";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
            // Registered as a value symbol and not a method, using what ActiveModelAnnotationScale
            // yields when PublishSymbols runs.
            sessionContext.AddSymbol(new ValueSymbol("ActiveModelAnnotationScale", ActiveModelAnnotationScale));
            localizedString = "IsSnapModeValid";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveSnapMode";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
                  
            localizedString = "DefaultSnapMode";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsProductLicensed";
            // The version argument expressions pass is ignored by the method.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsPopsetEnabled";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsAccuSnapEnabled";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsAnimationPreviewPaused";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsAnimationPreviewPlaying";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "GetTextElementJustification";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "SetTextElementJustification";
            // Unlike most symbols here, calling this from an expression changes the active text
            // justification.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "GetSnapModeMenuMark";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsUndoActive";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsRedoActive";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "UndoCommandString";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "RedoCommandString";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsContextualTabSetKeyActive";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsUIItemStateEnabled";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsUIItemStateVisible";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsUIItemStateChecked";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "GetUIItemStateMenuMark";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
        
            localizedString = "IsSheetIndexReadOnly";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
    
            localizedString = "IsCapabilityEnabled";
            // Expressions pass a capability name that must match a Session.CapabilityType member
            // exactly, including its case.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            //Publish the ACS expression
            localizedString = "ActiveAnnotationScaleString";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveAcsDescription";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
            // end of ACS pub

            localizedString = "ActiveFileAllowsExports";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveFileAllowsPrinting";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveFileIsScratch";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "ActiveFileIsAConfiguredDgnlib";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsUserLoggedIn";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsConnectClientEnabled";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsTaskNavigationInRibbon";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsLevelManagerAllowed";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsTerrainModelEnabled";
            // Same capability-name argument, with the extra condition that the active model is
            // treated as 3D.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsSavedViewEnabled";
            // Same capability-name argument, refused while the active model is a reference.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsComponentsCenterOptionVisible";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        
            localizedString = "IsPlacementPointHide";
            // Both placement-point symbols read the first handled cell in the selection and need
            // the computation-cell feature aspect.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsPlacementPointShow";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsActiveWorkSetAssociatedToCONNECTProject";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsActiveWorkSetNoWorkSet";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsActiveWorkSetAssociatedToCONNECTProjectAndDGNMode";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EnableVariableEditTool";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EditParametricCellInPlaceActivate";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EditParametricCellInPlaceDeactivate";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsRemoveAssociatedVariable";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EditGraphicalCellActivate";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EditGraphicalCellDeactivate";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "EditSharedCellActivate";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsSelectedElementTable";
            // The only table symbol that also checks a feature aspect.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsNewVersionOfComponentCenterInstalled";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsSyncFeatureEnabledAndStudioInstalled";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsPwDriveItwinConfig";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsRefreshCell";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsProjectWiseSessionAvailable";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsTableSourceReport";
            // The table-source symbols need exactly one selected text table and return false
            // otherwise.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsTableSourceExcel";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsTableSourceCsv";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsPlaceAgainCell";
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));

            localizedString = "IsUsingExcelFormatting";
            // Final registration; after it returns, the Session namespace is complete in the
            // global context.
            sessionContext.AddSymbol(new StaticMethodSymbol(localizedString, ti, localizedString));
        }
        #endregion
    }
}
