namespace AlreLio_NSF_to_PST_Converter
{
	/// <summary>
	/// Lookup of the program's hidden strings under the name the export-items form uses; it hands
	/// on to the one string table.
	/// </summary>
	public static class Util
	{
		public static string GetTranslationText(int id)
		{
			return Strings.StringTable.Get(id);
		}
	}
}
