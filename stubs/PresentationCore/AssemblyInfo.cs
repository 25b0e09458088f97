// Stands in for WPF's PresentationCore under Mono, which has no WPF: CALTALOR binds to PresentationCore 4.0.0.0.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
