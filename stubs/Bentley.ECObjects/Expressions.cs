// Stand-in for the CAD host maker's EC expression library: the evaluator that named expressions are evaluated
// with. It reads literals (numbers, "strings", true, false, null), arithmetic (+ - * / Mod), comparison
// (= == <> != < <= > >=), logical operators (And AndAlso && Or OrElse || Not !), string concatenation (& or +
// on strings), parentheses, and symbols: Set.Name or Set.Name(args...), where Set is a namespace that one of the
// registered symbol providers named in the required symbol sets publishes. Errors throw (FormatException for a
// malformed expression, InvalidOperationException for an unknown symbol or a bad operand).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Bentley.ECObjects.Expressions
{
    public partial class ECContext
    {
        /// <summary>The symbol of that name (case ignored), or null.</summary>
        public Symbol GetSymbol(string name)
        {
            Symbol symbol;
            return m_symbols.TryGetValue(name, out symbol) ? symbol : null;
        }

        /// <summary>The symbols this context holds.</summary>
        public ICollection<Symbol> Symbols { get { return m_symbols.Values; } }
    }

    public partial interface IECSymbolProvider
    {
        /// <summary>Adds the provider's symbols (its namespace) to the context an expression is evaluated in.</summary>
        void PublishSymbols(ECContext context);
    }

    /// <summary>Evaluates expressions over the symbol sets the registered providers publish.</summary>
    public class ECExpressionEvaluator : IExpressionEvaluator
    {
        public object EvaluateExpression(string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            return new Parser(expression, ContextOf(requiredSymbolSets)).ParseWhole();
        }

        /// <summary>"Name = expression": sets the context object's property Name to the value; null when there is no such property.</summary>
        public object ProcessAssignmentExpression(string expression, object contextObject, StringCollection requiredSymbolSets)
        {
            int equals = expression.IndexOf('=');
            if (equals <= 0 || expression.IndexOf('=', equals + 1) == equals + 1)
                throw new FormatException("Not an assignment: " + expression);
            string target = expression.Substring(0, equals).Trim();
            object value = EvaluateExpression(expression.Substring(equals + 1), contextObject, requiredSymbolSets);
            PropertyInfo property = null == contextObject ? null : contextObject.GetType().GetProperty(target, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (null == property || !property.CanWrite)
                return null;
            property.SetValue(contextObject, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            return value;
        }

        /// <summary>The global context: the symbols of each registered provider that the expression requires.</summary>
        static ECContext ContextOf(StringCollection requiredSymbolSets)
        {
            ECContext context = new ECContext();
            if (null == requiredSymbolSets)
                return context;
            foreach (IECSymbolProvider provider in ECSymbolProviderManager.GlobalSymbolProviderManager.Providers)
                foreach (string set in requiredSymbolSets)
                    if (string.Equals(set.Trim(), provider.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        provider.PublishSymbols(context);
                        break;
                    }
            return context;
        }

        /// <summary>Recursive descent, one method a precedence level, evaluating as it reads.</summary>
        class Parser
        {
            readonly string m_text;
            readonly ECContext m_context;
            int m_pos;

            public Parser(string text, ECContext context)
            {
                m_text = text ?? "";
                m_context = context;
            }

            public object ParseWhole()
            {
                object value = Or(true);
                SkipSpace();
                if (m_pos < m_text.Length)
                    throw Error("unexpected '" + m_text[m_pos] + "'");
                return value;
            }

            FormatException Error(string what)
            {
                return new FormatException(string.Format("Expression \"{0}\", position {1}: {2}", m_text, m_pos + 1, what));
            }

            void SkipSpace()
            {
                while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos]))
                    m_pos++;
            }

            /// <summary>Takes the first of the given operators found next (a word operator only as a whole word).</summary>
            string Take(params string[] operators)
            {
                SkipSpace();
                foreach (string op in operators)
                {
                    if (string.Compare(m_text, m_pos, op, 0, op.Length, StringComparison.OrdinalIgnoreCase) != 0)
                        continue;
                    int end = m_pos + op.Length;
                    if (char.IsLetter(op[0]) && end < m_text.Length && (char.IsLetterOrDigit(m_text[end]) || '_' == m_text[end]))
                        continue;
                    m_pos = end;
                    return op;
                }
                return null;
            }

            // "run" is false on the side a logical operator does not need: it is read but not evaluated
            object Or(bool run)
            {
                object left = And(run);
                while (null != Take("OrElse", "Or", "||"))
                {
                    bool leftTrue = run && AsBool(left);
                    object right = And(run && !leftTrue);
                    left = run ? (object)(leftTrue || AsBool(right)) : null;
                }
                return left;
            }

            object And(bool run)
            {
                object left = Not(run);
                while (null != Take("AndAlso", "And", "&&"))
                {
                    bool leftTrue = run && AsBool(left);
                    object right = Not(run && leftTrue);
                    left = run ? (object)(leftTrue && AsBool(right)) : null;
                }
                return left;
            }

            object Not(bool run)
            {
                if (null != Take("Not") || (null != PeekNot() && null != Take("!")))
                {
                    object operand = Not(run);
                    return run ? (object)!AsBool(operand) : null;
                }
                return Comparison(run);
            }

            string PeekNot()
            {
                SkipSpace();
                return m_pos + 1 < m_text.Length && '!' == m_text[m_pos] && '=' == m_text[m_pos + 1] ? null : "!";
            }

            object Comparison(bool run)
            {
                object left = Concatenation(run);
                string op = Take("==", "<>", "!=", "<=", ">=", "=", "<", ">");
                if (null == op)
                    return left;
                object right = Concatenation(run);
                if (!run)
                    return null;
                int order = Compare(left, right, op);
                switch (op)
                {
                    case "<": return order < 0;
                    case "<=": return order <= 0;
                    case ">": return order > 0;
                    case ">=": return order >= 0;
                    case "<>": case "!=": return order != 0;
                    default: return order == 0;
                }
            }

            object Concatenation(bool run)
            {
                object left = Additive(run);
                while (null != PeekAmpersand() && null != Take("&"))
                {
                    object right = Additive(run);
                    left = run ? AsString(left) + AsString(right) : null;
                }
                return left;
            }

            string PeekAmpersand()
            {
                SkipSpace();
                return m_pos + 1 < m_text.Length && '&' == m_text[m_pos] && '&' == m_text[m_pos + 1] ? null : "&";
            }

            object Additive(bool run)
            {
                object left = Multiplicative(run);
                string op;
                while (null != (op = Take("+", "-")))
                {
                    object right = Multiplicative(run);
                    if (!run)
                        continue;
                    if ("+" == op && (left is string || right is string))
                        left = AsString(left) + AsString(right);
                    else
                        left = Arithmetic(left, right, op);
                }
                return left;
            }

            object Multiplicative(bool run)
            {
                object left = Unary(run);
                string op;
                while (null != (op = Take("*", "/", "Mod")))
                {
                    object right = Unary(run);
                    if (run)
                        left = Arithmetic(left, right, op);
                }
                return left;
            }

            object Unary(bool run)
            {
                if (null != Take("-"))
                {
                    object operand = Unary(run);
                    return run ? Arithmetic(0, operand, "-") : null;
                }
                if (null != Take("+"))
                    return Unary(run);
                return Primary(run);
            }

            object Primary(bool run)
            {
                SkipSpace();
                if (m_pos >= m_text.Length)
                    throw Error("an operand is missing");
                char c = m_text[m_pos];
                if ('(' == c)
                {
                    m_pos++;
                    object value = Or(run);
                    if (null == Take(")"))
                        throw Error("')' expected");
                    return value;
                }
                if ('"' == c)
                    return StringLiteral();
                if (char.IsDigit(c) || ('.' == c && m_pos + 1 < m_text.Length && char.IsDigit(m_text[m_pos + 1])))
                    return Number();
                if (char.IsLetter(c) || '_' == c)
                    return SymbolOrWord(run);
                throw Error("unexpected '" + c + "'");
            }

            string StringLiteral()
            {
                StringBuilder text = new StringBuilder();
                m_pos++;
                while (true)
                {
                    if (m_pos >= m_text.Length)
                        throw Error("the string is not closed");
                    char c = m_text[m_pos++];
                    if ('"' != c)
                        text.Append(c);
                    else if (m_pos < m_text.Length && '"' == m_text[m_pos])
                        text.Append(m_text[m_pos++]);   // "" is a quote
                    else
                        return text.ToString();
                }
            }

            object Number()
            {
                int start = m_pos;
                while (m_pos < m_text.Length && char.IsDigit(m_text[m_pos]))
                    m_pos++;
                bool real = false;
                if (m_pos < m_text.Length && '.' == m_text[m_pos])
                {
                    real = true;
                    m_pos++;
                    while (m_pos < m_text.Length && char.IsDigit(m_text[m_pos]))
                        m_pos++;
                }
                string digits = m_text.Substring(start, m_pos - start);
                int whole;
                if (!real && int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out whole))
                    return whole;
                return double.Parse(digits, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }

            string Identifier()
            {
                SkipSpace();
                int start = m_pos;
                while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || '_' == m_text[m_pos]))
                    m_pos++;
                if (start == m_pos)
                    throw Error("a name is expected");
                return m_text.Substring(start, m_pos - start);
            }

            object SymbolOrWord(bool run)
            {
                string name = Identifier();
                if (string.Equals(name, "true", StringComparison.OrdinalIgnoreCase))
                    return true;
                if (string.Equals(name, "false", StringComparison.OrdinalIgnoreCase))
                    return false;
                if (string.Equals(name, "null", StringComparison.OrdinalIgnoreCase))
                    return null;

                string path = name;
                Symbol symbol = m_context.GetSymbol(name);
                while (m_pos < m_text.Length && '.' == m_text[m_pos])
                {
                    m_pos++;
                    name = Identifier();
                    path += "." + name;
                    NamespaceSymbol space = symbol as NamespaceSymbol;
                    symbol = null == space ? null : space.Context.GetSymbol(name);
                }
                List<object> arguments = new List<object>();
                if (null != Take("("))
                {
                    if (null == Take(")"))
                    {
                        do
                            arguments.Add(Or(run));
                        while (null != Take(","));
                        if (null == Take(")"))
                            throw Error("')' or ',' expected");
                    }
                }
                if (null == symbol || symbol is NamespaceSymbol)
                    throw new InvalidOperationException(string.Format("Expression \"{0}\": unknown symbol {1}", m_text, path));
                if (!run)
                    return null;
                ValueSymbol value = symbol as ValueSymbol;
                if (null != value)
                    return value.Value;
                return Call((StaticMethodSymbol)symbol, path, arguments);
            }

            object Call(StaticMethodSymbol symbol, string path, List<object> arguments)
            {
                foreach (MethodInfo method in symbol.Type.Type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != symbol.MethodName || parameters.Length != arguments.Count)
                        continue;
                    object[] values = new object[parameters.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        Type type = parameters[i].ParameterType;
                        values[i] = null == arguments[i] || type.IsInstanceOfType(arguments[i]) ? arguments[i]
                                  : type.IsEnum ? Enum.ToObject(type, Convert.ToInt32(arguments[i], CultureInfo.InvariantCulture))
                                  : Convert.ChangeType(arguments[i], type, CultureInfo.InvariantCulture);
                    }
                    try
                    {
                        return method.Invoke(null, values);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
                throw new InvalidOperationException(string.Format("Expression \"{0}\": {1} has no method {2}.{3} of {4} arguments", m_text, path,
                                                                  symbol.Type.Type.Name, symbol.MethodName, arguments.Count));
            }

            static bool IsNumber(object value)
            {
                return value is int || value is double || value is long || value is float || value is short || value is uint || value is decimal;
            }

            object Arithmetic(object left, object right, string op)
            {
                if (!IsNumber(left) || !IsNumber(right))
                    throw new InvalidOperationException(string.Format("Expression \"{0}\": {1} needs numbers", m_text, op));
                if (left is int && right is int && "/" != op)
                {
                    int a = (int)left, b = (int)right;
                    switch (op)
                    {
                        case "+": return a + b;
                        case "-": return a - b;
                        case "*": return a * b;
                        default: return a % b;
                    }
                }
                double x = Convert.ToDouble(left, CultureInfo.InvariantCulture), y = Convert.ToDouble(right, CultureInfo.InvariantCulture);
                switch (op)
                {
                    case "+": return x + y;
                    case "-": return x - y;
                    case "*": return x * y;
                    case "/": return x / y;
                    default: return x % y;
                }
            }

            int Compare(object left, object right, string op)
            {
                if (IsNumber(left) && IsNumber(right))
                    return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
                if (left is string || right is string)
                    return string.CompareOrdinal(AsString(left), AsString(right));
                if (left is bool && right is bool)
                    return ((bool)left).CompareTo((bool)right);
                if (null == left || null == right)
                    return ReferenceEquals(left, right) ? 0 : 1;
                if ("=" == op || "==" == op || "<>" == op || "!=" == op)
                    return Equals(left, right) ? 0 : 1;
                throw new InvalidOperationException(string.Format("Expression \"{0}\": {1} cannot compare these values", m_text, op));
            }

            bool AsBool(object value)
            {
                if (value is bool)
                    return (bool)value;
                if (IsNumber(value))
                    return 0 != Convert.ToDouble(value, CultureInfo.InvariantCulture);
                throw new InvalidOperationException(string.Format("Expression \"{0}\": {1} is not true or false", m_text, AsString(value)));
            }

            static string AsString(object value)
            {
                return null == value ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
