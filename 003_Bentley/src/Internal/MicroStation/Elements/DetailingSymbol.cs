/*
 * A complex element for detailing symbols. It has a static check that asks the native symbol
 * routine whether a raw element handle is a valid symbol, plus enums for symbol types and symbol
 * text components.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Wrappers;
    using Bentley.Internal.MicroStation.Xml;
    using Bentley.Ustn.Element;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), CLSCompliant(false), ComVisible(true), Guid("8FF80F3A-24A6-11D6-9126-00010240B5EC")]
    public class DetailingSymbol : ComplexElement
    {
        internal unsafe DetailingSymbol(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(ElemHandle* el)
        {
            // Any nonzero native result counts as valid, and only 0 gives false.
            if (0 == NativeMethods.mdlSymbol_isValidElement(el))
            {
                return false;
            }
            return true;
        }

        [Guid("6F9D0E9E-7B2F-4E01-A9B9-1DE80CBB176F"), ComVisible(true)]
        public enum SymbolTextComponent
        {
            SheetText = 3,
            RefText = 2,
            SubTitle = 1,
            Title = 0
        }

        [Guid("493FB3F7-E07A-4CBC-80A9-E3E3B5EEC531"), ComVisible(true)]
        public enum SymbolType
        {
            DetailMarker = 4,
            ArrowMarker = 3,
            TitleText = 2,
            SectionMarker = 1,
            /// <summary>
            /// Invalid is 0, so a default-valued SymbolType is Invalid.
            /// </summary>
            Invalid = 0
        }
    }
}
