/*
 * Empty class whose only member is a parameterless constructor.
 */
namespace Bentley.MstnPlatformNET
{
    public class ExternalMacrosParticipator
    {
        public ExternalMacrosParticipator()
        {
        }
    }
}
