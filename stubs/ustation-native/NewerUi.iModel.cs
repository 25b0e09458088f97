// Stand-in for the CAD host's native core: the iModel change tracker (subscriptions of the session to
// changes of cloud-hosted models) and the sign-in authenticator that 003's iModel wrappers hold by
// pointer. The stand-in host connects to no model hub, so no subscription is ever made.
namespace Bentley.MstnPlatform
{
    public unsafe struct iModelChangeTracker
    {
        static iModelChangeTracker* s_instance;
        public int subscriptionCount;

        public static iModelChangeTracker* GetInstance()
        {
            if (null == s_instance)
            {
                s_instance = (iModelChangeTracker*)Module1.@new((ulong)sizeof(iModelChangeTracker));
                s_instance->subscriptionCount = 0;
            }
            return s_instance;
        }

        public static bool HasAnySubscription(iModelChangeTracker* tracker) { return tracker->subscriptionCount > 0; }
    }

    public struct OIDCAuthenticator { }
}
