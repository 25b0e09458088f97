/// <summary>
/// Gives Int16, Int64, UInt16 and Weight each a heap class with one public value field, so a single
/// value can be shared and changed through a reference; these constructors assign nothing and leave
/// the field at its default.
/// </summary>
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_System_Int16)
)] 
internal class __boxed_System_Int16 {
    public System.Int16 value; // = 0
    public __boxed_System_Int16() {
    }
}
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_Bentley_Internal_MicroStation_Weight)
)] 
internal class __boxed_Bentley_Internal_MicroStation_Weight {
    public Bentley.Internal.MicroStation.Weight value; // = default(Bentley.Internal.MicroStation.Weight)
    public __boxed_Bentley_Internal_MicroStation_Weight() {
    }
}
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_System_Int64)
)] 
internal class __boxed_System_Int64 {
    /// <summary>
    /// An Int64 holds values from -2^63 to 2^63 - 1.
    /// </summary>
    public System.Int64 value; // = 0
    public __boxed_System_Int64() {
    }
}
[System.Runtime.CompilerServices.RequiredAttributeAttribute(
    typeof(__boxed_System_UInt16)
)] 
internal class __boxed_System_UInt16 {
    /// <summary>
    /// Holds 0 to 65535, unlike the signed Int16 wrapper's range of -32768 to 32767.
    /// </summary>
    public System.UInt16 value; // = 0
    public __boxed_System_UInt16() {
    }
}
