/*
 * Binary operators on tokens. One joins both contents into a String token. The others parse both
 * contents as decimals with the invariant culture, add, multiply or divide them, and format the
 * result back invariantly as a Number token.
 */
using InterfaceFactoryNS.CommonTypes;
using System;

namespace Arithmetic.RPN
{
    public class TokenOperatorStringAdd : TokenOpeartor
    {
        public override Token ProcessOperator(Token leftToken, Token rightToken)
        {
            // Nothing is parsed here, so numeric text is joined as text: "1" and "2" give "12".
            return new Token(leftToken.Content + rightToken.Content, TokenType.String);
        }
    }

    public class TokenOperatorDecimalAdd : TokenOpeartor
    {
        public override Token ProcessOperator(Token leftToken, Token rightToken)
        {
            // The invariant culture means "1.5" + "2.25" gives "3.75" on any machine; non-numeric
            // content makes decimal.Parse throw.
            return new Token((decimal.Parse(leftToken.Content, System.Globalization.CultureInfo.InvariantCulture) + decimal.Parse(rightToken.Content, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture), TokenType.Number);
        }
    }

    public class TokenOperatorDecimalMul : TokenOpeartor
    {
        public override Token ProcessOperator(Token leftToken, Token rightToken)
        {
            // Decimal multiplication adds the operands' scales, so "2.5" * "4" yields "10.0".
            return new Token((decimal.Parse(leftToken.Content, System.Globalization.CultureInfo.InvariantCulture) * decimal.Parse(rightToken.Content, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture), TokenType.Number);
        }
    }

    public class TokenOperatorDecimalDiv : TokenOpeartor
    {
        public override Token ProcessOperator(Token leftToken, Token rightToken)
        {
            // A right operand of "0" throws DivideByZeroException.
            return new Token((decimal.Parse(leftToken.Content, System.Globalization.CultureInfo.InvariantCulture) / decimal.Parse(rightToken.Content, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture), TokenType.Number);
        }
    }
}
