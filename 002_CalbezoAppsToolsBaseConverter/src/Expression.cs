/*
 * Evaluates a text expression of YBigInteger values with bitwise, shift, addition and
 * multiplication operators, using a value stack and an operator stack in the shunting-yard manner.
 * _getNextToken cuts the input into single-character operator or parenthesis tokens and into runs
 * of any other characters, which become numbers. Evalutate reduces the stacks through
 * _applyUnaryOp and _applyBinaryOp whenever a later operator, a closing parenthesis or the end of
 * input forces it. All binary operators share one precedence level, so evaluation runs left to
 * right except where parentheses group it.
 */
using System.Collections.Generic;
using Calbezo.Common.Library;

namespace Calbezo.Apps.Tools.BaseConverter
{
    public static class Expression
    {
        /// <summary>
        /// Each character is one operator, and shifts are held as single &lt; and &gt; once
        /// Evalutate folds the doubled forms. Minus and slash are not listed, so they stay inside
        /// number tokens.
        /// </summary>
        private static readonly string _operators = "&|^~<>+*";
        public static YBigInteger Evalutate(string expression)
        {
            // This must run before tokenizing, because _getNextToken takes one character per
            // operator and would otherwise turn << into two shift tokens.
            expression = expression.Replace("<<", "<").Replace(">>", ">");
            expression = expression.Trim(); // Remove leading and trailing whitespace

            var values = new Stack<YBigInteger>();
            var operators = new Stack<string>();

            // The loop ends when _getNextToken returns null on exhausted input. An empty
            // expression pushes nothing, so the final Pop throws.
            for (var token = _getNextToken(ref expression); !string.IsNullOrWhiteSpace(token); token = _getNextToken(ref expression))
            {
                if (_isNumber(token))
                {
                    // Parse as a number
                    values.Push(new(token));
                }
                else if (token == "(")
                {
                    operators.Push(token);
                }
                else if (token == ")")
                {
                    while (operators.Peek() != "(")
                    {
                        if (operators.Peek() == "~")
                        {
                            values.Push(_applyUnaryOp(operators.Pop(), values.Pop()));
                        }
                        else
                        {
                            // The first Pop takes the top value, which is the right operand, and
                            // C# evaluates arguments left to right, so _applyBinaryOp receives b
                            // before a.
                            values.Push(_applyBinaryOp(operators.Pop(), values.Pop(), values.Pop()));
                        }
                    }
                    // Discards the matching '('. If no '(' is on the stack, the Peek above throws
                    // instead.
                    operators.Pop();
                }
                else if (_isOperator(token))
                {
                    // Every stacked operator above the nearest '(' is applied before the new one
                    // is pushed, which gives equal precedence and left associativity: a+b*c yields
                    // (a+b)*c. A new ~ reduces nothing, so it binds to the operand that follows
                    // and is applied when the next operator arrives.
                    while (token != "~" && operators.Count > 0 && _hasPrecedence(operators.Peek()))
                    {
                        if (operators.Peek() == "~")
                        {
                            values.Push(_applyUnaryOp(operators.Pop(), values.Pop()));
                        }
                        else
                        {
                            values.Push(_applyBinaryOp(operators.Pop(), values.Pop(), values.Pop()));
                        }
                    }
                    operators.Push(token);
                }
            }

            while (operators.Count > 0)
            {
                if (operators.Peek() == "~")
                {
                    values.Push(_applyUnaryOp(operators.Pop(), values.Pop()));
                }
                else
                {
                    values.Push(_applyBinaryOp(operators.Pop(), values.Pop(), values.Pop()));
                }
            }

            return values.Pop();
        }

        private static bool _isOperator(string token)
        {
            return _operators.Contains(token);
        }

        private static bool _isNumber(char token)
        {
            return _isNumber($"{token}");
        }
        /// <summary>
        /// Any text that is not an operator or a parenthesis counts as number material, including
        /// letters and spaces.
        /// </summary>
        private static bool _isNumber(string token)
        {
            return !_isOperator(token) && !"()".Contains(token);
        }

        private static string _getNextToken(ref string expression)
        {
            expression = expression.Trim(); // Remove leading whitespace
            if (string.IsNullOrWhiteSpace(expression))
            {
                return null;
            }

            if (!_isNumber(expression[0]))
            {
                char op = expression[0];
                expression = expression[1..]; // Remove the operator token
                return $"{op}";
            }

            int count = 0;
            for (; count < expression.Length; count++)
            {
                // Spaces don't stop the scan, so '1 2' becomes one token, trimmed only at its
                // ends.
                if (!_isNumber(expression[count]))
                {
                    break;
                }
            }

            string number = expression[..count].Trim();
            expression = expression[count..]; // Remove the number token
            return number;
        }

        private static bool _hasPrecedence(string op)
        {
            // ')' is never pushed, so in practice this only stops reduction at '('.
            return op != "(" && op != ")";
        }

        private static YBigInteger _applyUnaryOp(string op, YBigInteger a)
        {
            return op switch
            {
                "~" => ~a,
                _ => throw new YException("'" + op + "' operator not supported", 0),
            };
        }

        private static YBigInteger _applyBinaryOp(string op, YBigInteger b, YBigInteger a)
        {
            switch (op)
            {
                case "&":
                    return a & b;
                case "|":
                    return a | b;
                case "^":
                    return a ^ b;
                case "<":
                    var countText = b.ToString();
                    // Drops the first two characters of the right operand's text and parses the
                    // rest as a long shift count; the same happens for right shifts below.
                    var count = long.Parse(countText[2..]);
                    return a.ShiftToLeft(count);
                case ">":
                    countText = b.ToString();
                    count = long.Parse(countText[2..]);
                    return a.ShiftToRight(count);
                case "+":
                    return a + b;
                case "*":
                    return a * b;
                default:
                    throw new YException("'" + op + "' operator not supported", 0);
            }
        }
    }
}
