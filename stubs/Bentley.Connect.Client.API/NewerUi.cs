// Stand-in for the CAD host maker's managed library Bentley.Connect.Client.API: the client of the
// maker's online sign-in service. The stand-in has no service behind it, so no user session is ever
// active and nothing that needs one is available: no delegate token, no user, no roaming settings.
// Service addresses are looked up in the environment (CONNECT_SERVICE_URL_<name>, dots as underscores).
using System;
using Bentley.Connect.Client.API;

namespace Bentley.Connect.Client.API.V1
{
    public partial class ConnectClientAPI : IDisposable
    {
        public bool IsUserSessionActive() { return false; }

        public bool AreRoamingProjectSettingsAvailable(int productId, string productVersion, Guid projectGuid)
        {
            return IsUserSessionActive();
        }

        /// <summary>The address of a named service; null when none is known.</summary>
        public string GetBuddiUrl(string serviceName)
        {
            return Environment.GetEnvironmentVariable("CONNECT_SERVICE_URL_" + serviceName.Replace('.', '_'));
        }

        /// <summary>A token for the relying party; null without a user session.</summary>
        public string GetSerializedDelegateSecurityToken(string relyingParty) { return null; }

        /// <summary>The signed-in user; null without a user session.</summary>
        public UserInfo GetUserInformation() { return null; }

        public void Dispose() { }
    }

}

namespace Bentley.Connect.Client.API
{
    public partial class UserInfo
    {
        public string UserFullName { get; set; }
    }
}
