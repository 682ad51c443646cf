/*
 * Declares a public class with no fields, methods or behavior.
 */
namespace Arithmetic
{
    public class EmptyPlaceholder
    {
    }
}
