/*
 * Immutable string wrapper, built only through create, which always returns a new instance, or
 * through the shared Empty.
 */
namespace ni.utils.str
{
    public sealed class Str
    {
        public static readonly Str Empty = new Str("");

        private readonly string myValue;

        private Str(string value)
        {
            myValue = value;
        }

        public static Str create(string value)
        {
            return new Str(value);
        }
    }
}
