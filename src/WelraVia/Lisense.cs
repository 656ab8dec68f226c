namespace WelraVia
{
	/// <summary>
	/// The licence plan the program runs under. This build is always the unpaid trial: Plan cannot
	/// be set, and nothing here reads a key or a setting.
	/// </summary>
	public class Lisense
	{
		public string Plan
		{
			get
			{
				return "Trial";
			}
		}
	}
}
