namespace WelraVia
{
	/// <summary>
	/// One row of the export-option list in the export dialog: the option name the code matches on,
	/// its description, and whether it is ticked.
	/// </summary>
	public class ExportDataOption
	{
		public bool exportcheck;

		public string ExportOption = "";

		public string ExportDesc = "";
	}
}
