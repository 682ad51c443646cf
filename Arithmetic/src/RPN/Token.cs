/*
 * Pairs a token's raw text with its type; the single-argument constructor sets the type to
 * TokenType.None.
 */
namespace Arithmetic.RPN
{
    public class Token
    {
        public string Content;

        public TokenType TokenType { get; set; }

        public Token(string content, TokenType tokenType)
        {
            this.TokenType = tokenType;
            this.Content = content;
        }

        public Token(string content)
        {
            this.TokenType = TokenType.None;
            this.Content = content;
        }
    }
}
