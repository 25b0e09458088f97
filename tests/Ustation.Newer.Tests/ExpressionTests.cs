/*
 * Named expressions are loaded from XML into a new master design file, then looked up and
 * evaluated as an int, as criteria and inside strings. Unknown names, malformed text and an empty
 * document give back the defaults or failure codes.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// Named expressions of the newer generation: kept in the master design file, evaluated by the evaluator the host sets.
public class ExpressionTests
{
    public ExpressionTests()
    {
        CadHost.Host.Start();
    }

    [Fact]
    public void ExpressionsLoadIntoTheMasterFileAndEvaluate()
    {
        // A new design file is opened first, so a master file exists to hold the loaded
        // expressions.
        Bentley.MstnPlatformNET.Session.Instance.NewDesignFile("expressions.dgn");
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<Root><NamedExpression><Name>IsBig</Name><Expression>42</Expression>"
                  + "<RequiredSymbolSets><SymbolSet>Session</SymbolSet></RequiredSymbolSets></NamedExpression></Root>");
        // "/Root" selects the element whose NamedExpression children are loaded; 0 means success,
        // while an empty document returns 32768.
        Assert.Equal(0, NamedExpressionManager.LoadExpressionFromXML(doc, "/Root"));

        NamedExpression found = NamedExpressionManager.GetExpressionFromDgnlibFile("IsBig", null, false);
        Assert.Equal("42", found.Expression);
        Assert.Equal(new[] { "Session" }, new[] { found.RequiredSymbolSets[0] });
        Assert.Equal(42, NamedExpressionManager.EvaluateAsInt("IsBig", null, -1));
        Assert.True(NamedExpressionManager.EvaluateAsCriteria("[Session]true", null, false));
        // Known names inside double braces are replaced by their value, and unknown ones are left
        // untouched.
        Assert.Equal("a 42 b {{Missing}}", NamedExpressionManager.ReplaceExpressionsInString("a {{IsBig}} b {{Missing}}"));
    }

    [Fact]
    public void UnknownOrMalformedExpressionsGiveTheDefault()
    {
        Assert.Equal(7, NamedExpressionManager.EvaluateAsInt("NoSuchExpression", null, 7));
        // "[Session" has no closing bracket, so the default passed in, true, comes back.
        Assert.True(NamedExpressionManager.EvaluateAsCriteria("[Session", null, true));
        Assert.Null(NamedExpressionManager.GetInlineExpression("[]x", new StringCollection()));
        Assert.Equal(32768, NamedExpressionManager.LoadExpressionFromXML(new XmlDocument(), "/Root"));
    }
}
