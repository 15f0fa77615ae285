namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Tells whether the controller can take a user name or password: ASCII characters only.
	/// </summary>
	public class SpecialCharValidator
	{
		public bool IsValid(string text)
		{
			foreach (char c in text)
			{
				if (c > 127)
				{
					return false;
				}
			}
			return true;
		}
	}
}
