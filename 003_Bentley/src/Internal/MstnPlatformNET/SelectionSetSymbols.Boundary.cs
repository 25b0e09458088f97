/*
 * Finds the named boundary of a selection of exactly one element, looking up the boundary whose
 * graphics element is the element at selection index 0.
 */
using Bentley.DgnPlatformNET;
using SLTHKernel;

namespace Bentley.Internal.MstnPlatformNET.Utilities { }

namespace Bentley.Internal.MstnPlatformNET
    {
    public partial class SelectionSetSymbols
        {
        //---------------------------------------------------------------
        // The named boundary whose graphic element is the one selected element, or null.
        //---------------------------------------------------------------
        private static NamedBoundary GetNamedBoundaryFromGraphElement ()
            {
            // The guard makes index 0 the only selected element; any other selection gives null.
            if (!IsSingleElementSelectionActive ())
                return null;

            return NamedBoundary.FindFromGraphicsElement (MicroStationDLLWrapper.mdlSelect.GetElement (0));
            }
        }
    }
