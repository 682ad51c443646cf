namespace Arithmetic.RPN
{
    /// <summary>
    /// The subclasses shown build a new result token and leave both operands unchanged.
    /// </summary>
    public abstract class TokenOpeartor
    {
        /// <summary>
        /// 处理操作数
        /// </summary>
        /// <param name="leftToken">左操作数</param>
        /// <param name="rightToken">右操作数</param>
        /// <returns>处理后的结果</returns>
        public abstract Token ProcessOperator(Token leftToken, Token rightToken);
    }
}
