/*
 * Parses an int, yielding 0 for null, invalid or overflowing text.
 */
namespace bps
{
    public static class IntParser
    {
        public static int intParse(string xs)
        {
            int x;
            int.TryParse(xs, out x);
            return x;
        }

    }
}
