/*
 * Holds one BuddiClient, created at type initialization and shared by all callers.
 */
using Bentley.InstllFramework.Common;
using WixInstallBA;

namespace CompanionProductExtension
{
    public static class SharedResources
	{
		public static readonly BuddiClient BuddiClientInstance = new BuddiClient(0);
	}
}
