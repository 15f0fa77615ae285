using System.Collections;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Checks that the users and groups still let someone administer UAS.
	/// </summary>
	public static class UASValidator
	{
		private const string m_uasAdminGrant = "UAS_ADMINISTRATION";

		/// <summary>
		/// True when an enabled user belongs to a group that holds the UAS administration grant.
		/// </summary>
		public static bool CheckUASAdmin(Hashtable users, Hashtable groups)
		{
			foreach (User user in users.Values)
			{
				if (!user.Enabled)
				{
					continue;
				}
				foreach (string groupName in user.Groups)
				{
					Group group = (Group)groups[groupName];
					if (group != null && group.Grants.Contains(m_uasAdminGrant))
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
