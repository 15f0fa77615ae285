using System.Xml.Serialization;
using System.Collections;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Contains referances to user name, and all groups in witch user is member, for one user.
	/// </summary>
	public class User
	{
		#region Private attributes
		/// <summary>
		/// Entries must be strings, because UsersToXml casts each one to string.
		/// </summary>
		private ArrayList m_alGroups;
		private string m_strName;
		private string m_passWord;
		private bool m_bEnabled;
		#endregion

		#region Construction
		/// <summary>
		/// constructor
		/// </summary>
		public User(string inName, string password, ArrayList userGroups, bool enabled)
		{
			m_strName   = inName;
			m_passWord  = password;
			// The caller's list is stored by reference, so later changes to it show up in Groups
			// and in exported XML.
			m_alGroups  = userGroups;
			m_bEnabled  = enabled;
		}

		#endregion

		#region Properties
		public ArrayList Groups
		{
			get {return m_alGroups;}
			set {m_alGroups = value;}
		}
		public string Name
		{
			get {return m_strName;}
			set {m_strName = value;}
		}
		public string Password
		{
			get{return m_passWord;}
			set{m_passWord=value;}
		}

		public bool Enabled
		{
			get{return m_bEnabled;}
			set{m_bEnabled=value;}

		}
		#endregion

		#region overrides
		/// <summary>
		/// Lists and combo boxes display a User by its name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
