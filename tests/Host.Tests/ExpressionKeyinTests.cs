/*
 * Checks named expressions in both generations and the folders set at host start. Each test starts
 * the host with a fresh file; the Keyin helper returns the host's last message, which carries the
 * result or error. Define echoes the stored text, evaluate prints the name and value, and a
 * leading [Set] names the symbol set the expression needs.
 */
using System.IO;
using System.Linq;
using CadHost;
using Xunit;
using Older = Bentley.Internal.MicroStation;

// Named expressions evaluated by the evaluator the host sets at start, and the special folders it makes.
public class ExpressionKeyinTests
{
    public ExpressionKeyinTests()
    {
        Host.Start();
        Host.Keyin("newfile expressions.dgn");
    }

    static string Keyin(string keyin)
    {
        Host.Keyin(keyin);
        return Host.Messages.Last();
    }

    [Fact]
    public void ANamedExpressionIsStoredAndEvaluatedInBothGenerations()
    {
        Assert.Equal("Named expression IsBig = 2 > 1 + 0", Keyin("expression define IsBig 2 > 1 + 0"));
        Assert.Equal("IsBig: True", Keyin("expression evaluate IsBig"));

        // The older generation saves into the master file and evaluates through its session
        // symbols as a bool.
        Older.NamedExpressionManager.SaveToMasterFile(new Older.NamedExpression("OlderBig", null, "(2 > 1 + 0) And \"a\" & 1 = \"a1\"", null));
        Assert.True(Older.SessionSymbols.EvalNEAsBool("OlderBig", false));
    }

    [Fact]
    public void SymbolsComeFromTheRequiredSymbolSets()
    {
        // "Six" is undefined, so it falls back to 7; evaluating Seven + 1 below gives 8.
        Keyin("expression define Seven [Session]Session.EvalNEAsInt(\"Six\", 7)");
        Assert.EndsWith(": 8", Keyin("expression evaluate [Session]Session.EvalNEAsInt(\"Seven\", 0) + 1"));
        // The Selection set does not provide Session symbols, so the call is an error.
        Assert.StartsWith("Expression error: ", Keyin("expression evaluate [Selection]Session.ActiveModelIs3D()"));
    }

    [Fact]
    public void MalformedOrUnknownExpressionsAreReported()
    {
        // Position 4 is just past "2 >", where the missing operand should be.
        Assert.StartsWith("Expression error: Expression \"2 >\", position 4", Keyin("expression evaluate [Session]2 >"));
        Assert.StartsWith("Expression error: ", Keyin("expression evaluate [Session](1 + 2"));
        Assert.Equal("No value: NoSuchExpression", Keyin("expression evaluate NoSuchExpression"));
    }

    [Fact]
    public void TheProductsFileLocationsAndFoldersAreSetAtStart()
    {
        Bentley.FileLocations.IFileLocations locations = Bentley.General.Switchboard.StandardFileLocations;
        Assert.IsType<Bentley.MstnPlatformNET.MicroStationFileLocations>(locations);
        Assert.True(Directory.Exists(locations.LocalUserApplicationDataPath));
        Assert.True(Directory.Exists(locations.LocalUserTemporaryPath));
        // The temporary folder sits under one named CADHost.
        Assert.Equal("CADHost", Path.GetFileName(Path.GetDirectoryName(locations.LocalUserTemporaryPath)));
    }
}
