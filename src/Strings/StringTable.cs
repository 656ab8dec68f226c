namespace Strings
{
    /// <summary>
    /// The program's table of hidden strings. This build does not hold their text: each lookup
    /// returns a placeholder made from the number alone, the same for the same number.
    /// </summary>
    public static class StringTable
    {
        public static string Get(int id)
        {
            return "[" + id + "]";
        }
    }
}
