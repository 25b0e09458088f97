/*
 * The engine information provider that PublishingProviderNET makes on first request; the provider
 * interface asks nothing more of it.
 */
using Bentley.DgnIModelNET;

namespace Bentley.MstnPlatform
{
public class EngineInfoProviderNET : IIModelEngineInfoProvider
{
}
}
