using System;
using System.Collections.Specialized;
using System.Xml;
using Bentley.ECObjects.Expressions;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// Named expressions of the newer generation: kept in the master design file, evaluated by the evaluator its owner sets.
public class ExpressionTests
{
    // evaluates "true"/"false" and integer literals (the expression language itself is outside code)
    class LiteralEvaluator : IExpressionEvaluator
    {
        public object EvaluateExpression(string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            bool b;
            int i;
            return bool.TryParse(expression.Trim(), out b) ? (object)b : int.TryParse(expression.Trim(), out i) ? (object)i : null;
        }
        public object ProcessAssignmentExpression(string expression, object contextObject, StringCollection requiredSymbolSets) { return null; }
    }

    public ExpressionTests()
    {
        CadHost.Host.Start();
        NamedExpressionManager.ExpressionEvaluator = new LiteralEvaluator();
    }

    [Fact]
    public void ExpressionsLoadIntoTheMasterFileAndEvaluate()
    {
        Bentley.MstnPlatformNET.Session.Instance.NewDesignFile("expressions.dgn");
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<Root><NamedExpression><Name>IsBig</Name><Expression>42</Expression>"
                  + "<RequiredSymbolSets><SymbolSet>Session</SymbolSet></RequiredSymbolSets></NamedExpression></Root>");
        Assert.Equal(0, NamedExpressionManager.LoadExpressionFromXML(doc, "/Root"));

        NamedExpression found = NamedExpressionManager.GetExpressionFromDgnlibFile("IsBig", null, false);
        Assert.Equal("42", found.Expression);
        Assert.Equal(new[] { "Session" }, new[] { found.RequiredSymbolSets[0] });
        Assert.Equal(42, NamedExpressionManager.EvaluateAsInt("IsBig", null, -1));
        Assert.True(NamedExpressionManager.EvaluateAsCriteria("[Session]true", null, false));
        Assert.Equal("a 42 b {{Missing}}", NamedExpressionManager.ReplaceExpressionsInString("a {{IsBig}} b {{Missing}}"));
    }

    [Fact]
    public void UnknownOrMalformedExpressionsGiveTheDefault()
    {
        Assert.Equal(7, NamedExpressionManager.EvaluateAsInt("NoSuchExpression", null, 7));
        Assert.True(NamedExpressionManager.EvaluateAsCriteria("[Session", null, true));
        Assert.Null(NamedExpressionManager.GetInlineExpression("[]x", new StringCollection()));
        Assert.Equal(32768, NamedExpressionManager.LoadExpressionFromXML(new XmlDocument(), "/Root"));
    }
}
