namespace WelraVia
{
	/// <summary>
	/// One attachment saved from an item: the name shown to the user and the path of the file it
	/// was extracted to.
	/// </summary>
	public class AttachmentList
	{
		public string fileName = "";

		public string filepath = "";
	}
}
