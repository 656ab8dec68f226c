namespace USLf0icH0J46uoJsDS
{
    /// <summary>
    /// Second name of the hidden-string table; see Strings.StringTable.
    /// </summary>
    internal static class qo4tBeb0oaPwrGMqm1
    {
        public static string wtZFpyGgYw(int id)
        {
            return Strings.StringTable.Get(id);
        }
    }
}
