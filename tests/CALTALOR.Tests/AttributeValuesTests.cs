/*
 * Tests the parsers that turn a ';'-separated value string into typed arrays. Read reaches a
 * non-public nested type through reflection and calls one of its static methods by name. It also
 * unwraps the reflection wrapper, so each test sees the parser's own exception. The typed test
 * switches the thread culture to German only around the float parse and restores it in finally, so
 * later tests on the same thread keep their culture.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using CALTALOR;
using Xunit;

namespace CALTALOR.Tests
{
    // The "v1;v2;..." value arrays every attribute, model and shape callback is parsed with (no native code involved).
    public class AttributeValuesTests
    {
        static object Read(string method, string valuearray)
        {
            // If the nested type is renamed, GetNestedType gives null and the next call fails with
            // a NullReferenceException, which the catch below does not handle.
            Type receiver = typeof(QUAVENIA).GetNestedType("PrivateAttributesReceiver", BindingFlags.NonPublic);
            try
            {
                // The target must be a public static method taking one string; null as the
                // instance argument is what makes this a static call.
                return receiver.GetMethod(method).Invoke(null, new object[] { valuearray });
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets Assert.Throws<FormatException> see the
                // parser's own type and message instead of TargetInvocationException; the stack
                // trace restarts here.
                throw e.InnerException;
            }
        }

        [Fact]
        public void StringArraysSplitAndUnescape()
        {
            // By the expected values, "%1" reads as ';', "%0" as '%', and the trailing ';' adds a
            // final empty element, so "a;b%1c;50%0;" gives four strings.
            Assert.Equal(new[] { "a", "b;c", "50%", "" }, (string[])Read("ReadValueAsStringArray", "a;b%1c;50%0;"));
            // "%2" is the encoding of an empty array, so it gives no elements rather than one.
            Assert.Empty((string[])Read("ReadValueAsStringArray", "%2"));
            // An empty string gives one empty element, not an empty array.
            Assert.Equal(new[] { "" }, (string[])Read("ReadValueAsStringArray", ""));
        }

        [Fact]
        public void TypedArraysFollowTheirRules()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses ',' as the decimal mark, so this checks that "1.5" is read
            // independently of the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { 1.5, -2e3 }, (double[])Read("ReadValueAsFloatArray", "1.5;-2e3"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Besides "t" and "f", "1" is accepted as true.
            Assert.Equal(new[] { true, false, true }, (bool[])Read("ReadValueAsBoolArray", "t;f;1"));
            Assert.Empty((int[])Read("ReadValueAsInt32Array", "%2"));
            // Parsing stops at the first bad element; the message quotes only that element, 'x',
            // after "1" has parsed.
            Assert.Equal("Could not parse string as Int32: 'x'", Assert.Throws<FormatException>(() => Read("ReadValueAsInt32Array", "1;x")).Message);
        }
    }
}
