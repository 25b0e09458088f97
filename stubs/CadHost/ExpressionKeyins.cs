// Part of the CAD host stand-in: what the native core joins to named expressions. The EC expression evaluator is
// handed to both generations' named expression managers, the newer generation's symbol sets (Session, Selection,
// ActiveView, ActiveLock, ActiveTable, Clipboard, DesignHistory, Workspace) are registered with the symbol
// provider registry, and the host's key-ins store and evaluate named expressions in the active design file:
//   expression define NAME [SETS]EXPRESSION   e.g. expression define IsBig 2 > 1 + 0
//   expression evaluate NAME|[SETS]EXPRESSION e.g. expression evaluate IsBig -> IsBig: True
using System;
using System.Collections.Specialized;
using Bentley.ECObjects.Expressions;
using Newer = Bentley.Internal.MstnPlatformNET;

namespace CadHost
{
    public static class ExpressionKeyins
    {
        delegate void Publisher(ref ECContext globalContext);

        /// <summary>A symbol set: one of 003's PublishSymbols methods, named by the namespace it publishes.</summary>
        class SymbolSet : IECSymbolProvider
        {
            readonly Publisher m_publish;

            public SymbolSet(Publisher publish)
            {
                m_publish = publish;
                ECContext published = new ECContext();
                publish(ref published);
                foreach (Symbol symbol in published.Symbols)
                    Name = symbol.Name;
            }

            public string Name { get; private set; }
            public void PublishSymbols(ECContext context) { m_publish(ref context); }
        }

        /// <summary>The older generation's evaluator interface over the same evaluator.</summary>
        class OlderEvaluator : Bentley.Internal.MicroStation.IExpressionEvaluator
        {
            readonly ECExpressionEvaluator m_evaluator = new ECExpressionEvaluator();
            public object EvaluateExpression(string expression, object contextObject, StringCollection requiredSymbolSets) { return m_evaluator.EvaluateExpression(expression, contextObject, requiredSymbolSets); }
            public object ProcessAssignmentExpression(string expression, object contextObject, StringCollection requiredSymbolSets) { return m_evaluator.ProcessAssignmentExpression(expression, contextObject, requiredSymbolSets); }
        }

        /// <summary>Sets the evaluator of both generations and registers the symbol sets.</summary>
        public static void Join()
        {
            Newer.NamedExpressionManager.ExpressionEvaluator = new ECExpressionEvaluator();
            Bentley.Internal.MicroStation.NamedExpressionManager.ExpressionEvaluator = new OlderEvaluator();
            foreach (Publisher publish in new Publisher[] { Newer.SessionSymbols.PublishSymbols, Newer.SelectionSetSymbols.PublishSymbols,
                                                            Newer.ActiveViewSymbols.PublishSymbols, Newer.ActiveLockSymbols.PublishSymbols,
                                                            Newer.ActiveTableSymbols.PublishSymbols, Newer.ClipboardSymbols.PublishSymbols,
                                                            Newer.DesignHistorySymbols.PublishSymbols, Newer.WorkspaceSymbols.PublishSymbols })
                Newer.NamedExpressionManager.AddSymbolsProvider(new SymbolSet(publish));
        }

        /// <summary>expression define NAME [SETS]EXPRESSION | expression evaluate NAME|[SETS]EXPRESSION</summary>
        public static bool Run(string keyin)
        {
            string[] words = keyin.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 3 || !string.Equals(words[0], "expression", StringComparison.OrdinalIgnoreCase))
                return false;
            string verb = words[1].ToLowerInvariant();
            if ("define" == verb)
            {
                string[] nameAndText = words[2].Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (nameAndText.Length < 2)
                    return false;
                StringCollection symbolSets = new StringCollection();
                string expression = Newer.NamedExpressionManager.GetInlineExpression(nameAndText[1], symbolSets) ?? nameAndText[1].Trim();
                int status = Newer.NamedExpressionManager.SaveToMasterFile(new Newer.NamedExpression(nameAndText[0], null, expression, symbolSets));
                Module1.WriteMessage(0 == status ? string.Format("Named expression {0} = {1}", nameAndText[0], expression)
                                                 : string.Format("Named expression {0} not stored, status {1}", nameAndText[0], status));
                return true;
            }
            if ("evaluate" != verb)
                return false;
            string text = words[2].Trim();
            try
            {
                // the in-text expression form {{...}}: a named or an inline expression, replaced by its value
                string value = Newer.NamedExpressionManager.ReplaceExpressionsInString("{{" + text + "}}");
                Module1.WriteMessage(value == "{{" + text + "}}" ? "No value: " + text : text + ": " + value);
            }
            catch (Exception e)
            {
                Module1.WriteMessage("Expression error: " + e.Message);
            }
            return true;
        }
    }
}
