/*
 * Declares an empty Thumbnail class with no members.
 */
namespace Bentley.Internal.MstnPlatformNET
    {
    using Bentley.DgnPlatformNET;
    
    
    public class Thumbnail
        {
        }
    }
