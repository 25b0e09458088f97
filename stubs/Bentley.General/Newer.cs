// Stand-in for the CAD host maker's general library: the exception namespace the newer generation's
// core hooks import (none of its members is called yet).
namespace Bentley.Exceptions
{
    public static partial class ExceptionHelpers { }
}
