/*
 * Declares opaque value types that reserve the byte size of unmanaged C++ classes, so managed code
 * can hold them by value or by pointer without seeing their fields. Each struct has one private
 * field and relies on the Size given in StructLayout for its full extent, while the field's type
 * sets its alignment. Each Size must stay equal to the native size of its class, because a
 * mismatch misplaces whatever follows an embedded copy in memory.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatform
{
    /// <summary>
    /// Size 584 covers the whole native object: the long field fills only the first 8 bytes, and
    /// the Size attribute reserves the remaining 576.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 584)]
    [NativeCppClass]
    internal struct AccessStringData
    {
        /// <summary>
        /// The field is private and nothing in the struct reads it; it gives the struct 8-byte
        /// alignment and something to lay out.
        /// </summary>
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct AppMessageData
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 136)]
    [NativeCppClass]
    internal struct BaseLegacyConfigurationConverter
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct ClientCrypt
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    internal struct CommandData
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct CommandStringData
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct CommentData
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 88)]
    [NativeCppClass]
    internal struct DataPointData
    {
        private long nativeData;
    } ;

    /// <summary>
    /// Unlike the others, this struct uses an int field and Size 4, so it is 4-byte aligned and
    /// exactly one int wide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct DetailingSymbolStyleLibraryCollection
    {
        private int nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct DetailingSymbolStyleLibraryIterator
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct DrawingSeedDescriptor
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct EngineInfoProvider
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    internal struct ExternalMacrosParticipator
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct FeatureTrackingHandler
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 152)]
    [NativeCppClass]
    internal struct FeatureTrackingManager
    {
        private long nativeData;
    } ;

    /// <summary>
    /// Where Size is 8, the single long field already fills the struct, so the attribute adds no
    /// reserved bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct FeatureTrackingUserData
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct FederatedSheetIndexFilesManager
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [NativeCppClass]
    internal struct GuiLayoutProperties
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 440)]
    [NativeCppClass]
    internal struct GuiTreeNode
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IElementTemplateExtender
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IFeatureNotification
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IManagedApplicationSettingsAdminListener
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IManagedApplicationSettingsUserListener
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IManagedKeyTipProvider
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IMstnXDataTreeSessionMonitor
    {
        private long nativeData;
    } ;

    /// <summary>
    /// Size 128 here, unlike the 8-byte structs around it; the name's prefix does not imply a
    /// pointer-sized type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [NativeCppClass]
    internal struct ISessionMgr
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct ITemplatePropertiesChecker
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IUserInterfaceExtender
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 48)]
    [NativeCppClass]
    internal struct IWorkSetBuilderOptions
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IWorkSpaceEventListener
    {
        private long nativeData;
    } ;

    /// <summary>
    /// Public and marked CLSCompliant(false), so it is visible outside the assembly but flagged as
    /// not usable from every .NET language; Size 16 reserves eight bytes beyond its field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [CLSCompliant(false)]
    [NativeCppClass]
    public struct IXCommand
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct IXDataTreesProcessor
    {
        private long nativeData;
    } ;

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct KeyinData
    {
        /// <summary>
        /// Size 32 gives 8 bytes for the field plus 24 reserved, with the same 8-byte alignment as
        /// the other long-based structs.
        /// </summary>
        private long nativeData;
    } ;
}
