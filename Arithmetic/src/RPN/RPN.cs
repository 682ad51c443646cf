/*
 * Converts an infix formula to postfix tokens in one left-to-right pass: operands go straight to
 * the output, while operators and function names wait on a stack until a weaker or equal operator
 * or a closing parenthesis flushes them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Arithmetic.RPN
{
    public enum TokenType { None, String, Number, Function, Operator, Variable, DataSource }

    /// <summary>
    /// Splits an infix formula into tokens and orders them as postfix: * and / bind before + and -,
    /// equal operators group from the left, parentheses override. A name followed by "(" is a
    /// function. Anything unknown (a symbol, a bad number, an unmatched parenthesis) is passed on as
    /// an operator that no node implements, so Build refuses the formula.
    /// </summary>
    public class RPN
    {
        /// <summary>
        /// "(" and function names rank 0, so the popping loop for an operator stops at them.
        /// </summary>
        private static int Precedence(string op) => op == "*" || op == "/" ? 2 : op == "+" || op == "-" ? 1 : 0;

        public List<Token> ToRPN(string expression)
        {
            var output = new List<Token>();
            var stack = new Stack<Token>();
            // True after a number, a name or ")": a "-" then means subtraction, and elsewhere it
            // may start a number, so "3 -2" gives 3 2 - but "(-2)" gives the number -2.
            bool operand = false;
            int i = 0;
            while (i < expression.Length)
            {
                char c = expression[i];
                int start = i++;
                bool number = char.IsDigit(c) || c == '.';
                if (c == '-' && !operand && i < expression.Length)
                    number = char.IsDigit(expression[i]) || expression[i] == '.';
                if (char.IsWhiteSpace(c))
                    continue;
                if (number)
                {
                    while (i < expression.Length && (char.IsDigit(expression[i]) || expression[i] == '.'))
                        i++;
                    string text = expression.Substring(start, i - start);
                    // Parsed with the invariant culture, so "." is the decimal point whatever the
                    // machine's locale; "1.2.3" fails to parse and becomes an operator token.
                    output.Add(new Token(text, double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? TokenType.Number : TokenType.Operator));
                    operand = true;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < expression.Length && (char.IsLetterOrDigit(expression[i]) || expression[i] == '_'))
                        i++;
                    string name = expression.Substring(start, i - start);
                    // Only a "(" right after the name makes it a function; a name made of the
                    // channel prefix followed only by digits becomes a data source, and any other
                    // operand name becomes a variable.
                    operand = !(i < expression.Length && expression[i] == '(');
                    if (!operand)
                        stack.Push(new Token(name, TokenType.Function));
                    else
                        output.Add(new Token(name, name.Length > ArithmeticCommon.ChannelName.Length && name.StartsWith(ArithmeticCommon.ChannelName)
                            && name.Substring(ArithmeticCommon.ChannelName.Length).All(char.IsDigit) ? TokenType.DataSource : TokenType.Variable));
                }
                else if (c == '(')
                {
                    stack.Push(new Token("(", TokenType.Operator));
                    operand = false;
                }
                else if (c == ')')
                {
                    while (stack.Count > 0 && stack.Peek().Content != "(")
                        output.Add(stack.Pop());
                    // No "(" was found, so the stray ")" goes out as an operator token.
                    if (stack.Count == 0)
                        output.Add(new Token(")", TokenType.Operator));
                    else
                        stack.Pop();
                    // A function under the discarded "(" goes out now, so "f(x+1)" gives x 1 + f.
                    if (stack.Count > 0 && stack.Peek().TokenType == TokenType.Function)
                        output.Add(stack.Pop());
                    operand = true;
                }
                else if ("+-*/".IndexOf(c) >= 0)
                {
                    string op = c.ToString();
                    // Using >= pops equal ranks too, which groups from the left: "8-3-1" gives 8 3
                    // - 1 -, while "2+3*4" gives 2 3 4 * + because + cannot pop *.
                    while (stack.Count > 0 && Precedence(stack.Peek().Content) >= Precedence(op))
                        output.Add(stack.Pop());
                    stack.Push(new Token(op, TokenType.Operator));
                    operand = false;
                }
                else
                    output.Add(new Token(c.ToString(), TokenType.Operator));
            }
            // An unclosed "(" goes out here along with the pending operators.
            while (stack.Count > 0)
                output.Add(stack.Pop());
            // A blank formula gives one blank token, which Build refuses.
            if (output.Count == 0)
                output.Add(new Token(" "));
            return output;
        }
    }
}
