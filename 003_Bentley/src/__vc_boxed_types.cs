/// <summary>
/// Gives each marshal helper type its own heap wrapper class with a single public value field, so
/// one helper value can be handed around as an object reference and updated in place. Each class
/// carries RequiredAttributeAttribute naming itself, which tells any compiler importing the type to
/// refuse it unless it understands its meaning. Each constructor sets the field to the wrapped
/// type's default, so a new wrapper holds no helper state until a caller assigns one. This first
/// wrapper holds a BatchProcessStateDelegateUnsafeMarshalHelper.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_BatchProcessStateDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_BatchProcessStateDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.BatchProcessStateDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.BatchProcessStateDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_BatchProcessStateDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.BatchProcessStateDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wraps a BatchConvertStateDelegateUnsafeMarshalHelper with the same self-naming required
/// attribute as the wrapper above.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_BatchConvertStateDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_BatchConvertStateDelegateUnsafeMarshalHelper {
    /// <summary>
    /// The field is public and writable, so every holder of this wrapper sees any change made
    /// through another reference.
    /// </summary>
    public Bentley.Internal.MicroStation.Marshal.BatchConvertStateDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.BatchConvertStateDelegateUnsafeMarshalHelper)
    /// <summary>
    /// Until a caller assigns the field, it holds only the default value.
    /// </summary>
    public __boxed_Bentley_Internal_MicroStation_Marshal_BatchConvertStateDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.BatchConvertStateDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Heap wrapper for an InputCommandFilterDelegateUnsafeMarshalHelper; the class has one field and
/// one constructor and no other members.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_InputCommandFilterDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_InputCommandFilterDelegateUnsafeMarshalHelper {
    /// <summary>
    /// Anything that stores this wrapper and later reads value gets the latest assignment made
    /// through any reference.
    /// </summary>
    public Bentley.Internal.MicroStation.Marshal.InputCommandFilterDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.InputCommandFilterDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_InputCommandFilterDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.InputCommandFilterDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Same one-field pattern, here for a ViewIteratorDelegateUnsafeMarshalHelper.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_ViewIteratorDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_ViewIteratorDelegateUnsafeMarshalHelper {
    /// <summary>
    /// Keeping the helper in a class lets callers pass it around as a single object reference.
    /// </summary>
    public Bentley.Internal.MicroStation.Marshal.ViewIteratorDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.ViewIteratorDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_ViewIteratorDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.ViewIteratorDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wraps an UndoRedoFinishedDelegateMarshalHelper; this wrapped name has no Unsafe part, so match
/// it exactly when looking it up.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_UndoRedoFinishedDelegateMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_UndoRedoFinishedDelegateMarshalHelper {
    /// <summary>
    /// Readers and writers share this one field; the class adds no locking around it.
    /// </summary>
    public Bentley.Internal.MicroStation.Marshal.UndoRedoFinishedDelegateMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.UndoRedoFinishedDelegateMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_UndoRedoFinishedDelegateMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.UndoRedoFinishedDelegateMarshalHelper);
    }
}
/// <summary>
/// Wrapper for an ElementChangedDelegateUnsafeMarshalHelper, marked with the self-naming required
/// attribute like its siblings.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_ElementChangedDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_ElementChangedDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.ElementChangedDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.ElementChangedDelegateUnsafeMarshalHelper)
    /// <summary>
    /// A freshly built wrapper carries only the default helper value.
    /// </summary>
    public __boxed_Bentley_Internal_MicroStation_Marshal_ElementChangedDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.ElementChangedDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Holds an ElementUndoRedoDelegateUnsafeMarshalHelper in a class instance, so it can be reached by
/// reference.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_ElementUndoRedoDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_ElementUndoRedoDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.ElementUndoRedoDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.ElementUndoRedoDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_ElementUndoRedoDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.ElementUndoRedoDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wrapper for an XAttributeChangedDelegateUnsafeMarshalHelper, built the same way as the element
/// wrappers above.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_XAttributeChangedDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_XAttributeChangedDelegateUnsafeMarshalHelper {
    /// <summary>
    /// Assigning to value replaces the stored helper for every reference to this wrapper.
    /// </summary>
    public Bentley.Internal.MicroStation.Marshal.XAttributeChangedDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.XAttributeChangedDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_XAttributeChangedDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.XAttributeChangedDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Holds an XAttributeUndoRedoDelegateUnsafeMarshalHelper behind one public field.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_XAttributeUndoRedoDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_XAttributeUndoRedoDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.XAttributeUndoRedoDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.XAttributeUndoRedoDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_XAttributeUndoRedoDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.XAttributeUndoRedoDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wrapper for a SelectCmdFilterDelegateUnsafeMarshalHelper; the self-naming attribute keeps
/// importers that don't understand it from using the type.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_SelectCmdFilterDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_SelectCmdFilterDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.SelectCmdFilterDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.SelectCmdFilterDelegateUnsafeMarshalHelper)
    /// <summary>
    /// Starts at the default value, like every wrapper in this set.
    /// </summary>
    public __boxed_Bentley_Internal_MicroStation_Marshal_SelectCmdFilterDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.SelectCmdFilterDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Heap holder for a ScanElemDscrDelegateUnsafeMarshalHelper.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_ScanElemDscrDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_ScanElemDscrDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.ScanElemDscrDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.ScanElemDscrDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_ScanElemDscrDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.ScanElemDscrDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Heap holder for a ScanElemRefDelegateUnsafeMarshalHelper, laid out the same way as the
/// ScanElemDscr wrapper.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_ScanElemRefDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_ScanElemRefDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.ScanElemRefDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.ScanElemRefDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_ScanElemRefDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.ScanElemRefDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wraps a NamedGroupMemberDelegateUnsafeMarshalHelper in a class with a single field.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_NamedGroupMemberDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_NamedGroupMemberDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.NamedGroupMemberDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.NamedGroupMemberDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_NamedGroupMemberDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.NamedGroupMemberDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wraps a NamedGroupDelegateUnsafeMarshalHelper; it is a separate class from the member wrapper
/// above and not interchangeable with it.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_NamedGroupDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_NamedGroupDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.NamedGroupDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.NamedGroupDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_NamedGroupDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.NamedGroupDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Holder for an MdlModifyElementDelegateUnsafeMarshalHelper, reached only through its public
/// field.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_MdlModifyElementDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_MdlModifyElementDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.MdlModifyElementDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.MdlModifyElementDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_MdlModifyElementDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.MdlModifyElementDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Holder for a PlotUpdateDelegateUnsafeMarshalHelper, following the same one-field layout.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_PlotUpdateDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_PlotUpdateDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.PlotUpdateDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.PlotUpdateDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_PlotUpdateDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.PlotUpdateDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wraps an MdlRasterEventAppDelegateUnsafeMarshalHelper.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_MdlRasterEventAppDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_MdlRasterEventAppDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.MdlRasterEventAppDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.MdlRasterEventAppDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_MdlRasterEventAppDelegateUnsafeMarshalHelper() {
        value = default(Bentley.Internal.MicroStation.Marshal.MdlRasterEventAppDelegateUnsafeMarshalHelper);
    }
}
/// <summary>
/// Wraps an MdlRasterEventDelegateUnsafeMarshalHelper, a separate type from the raster wrapper just
/// above.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Marshal_MdlRasterEventDelegateUnsafeMarshalHelper)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Marshal_MdlRasterEventDelegateUnsafeMarshalHelper {
    public Bentley.Internal.MicroStation.Marshal.MdlRasterEventDelegateUnsafeMarshalHelper value; // = default(Bentley.Internal.MicroStation.Marshal.MdlRasterEventDelegateUnsafeMarshalHelper)
    public __boxed_Bentley_Internal_MicroStation_Marshal_MdlRasterEventDelegateUnsafeMarshalHelper() {
        // Leaves the wrapped helper at its default until a caller stores one.
        value = default(Bentley.Internal.MicroStation.Marshal.MdlRasterEventDelegateUnsafeMarshalHelper);
    }
}
