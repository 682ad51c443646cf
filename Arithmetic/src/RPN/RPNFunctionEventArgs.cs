/*
 * Carries a function name, its parameter tokens on an initially empty stack, and a result token.
 */
using System.Collections.Generic;

namespace Arithmetic.RPN
{
    public class RPNFunctionEventArgs
    {
        public string FunctionName;
        public Stack<Token> Parameters;
        public Token Result;

        public RPNFunctionEventArgs()
        {
            this.Parameters = new Stack<Token>();
        }
    }
}
