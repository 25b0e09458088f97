namespace Bentley.MstnPlatformNET
{
    /// <summary>The kind of application an add-in is (as the older generation's MdlApplicationType).</summary>
    public enum MdlApplicationType
    {
        StayResidentServer = 12,
        AutoDgn = 11,
        PlotDriver = 9,
        UIServer = 8,
        SharedLibrary = 7,
        Translator = 6,
        Video = 5,
        CodeSet = 4,
        DesignApp = 3,
        InitApp = 2,
        Required = 1,
        User = 0
    }
}
