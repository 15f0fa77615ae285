using System.Collections;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Contains the group name, the names of the controller grants the group holds and its
	/// application grants, keyed by grant key.
	/// </summary>
	public class Group
	{
		#region Private attributes
		private string m_strName;
		private ArrayList m_alGrants;
		private Hashtable m_htApplicationGrants;
		#endregion

		#region Construction
		public Group(string inName, ArrayList grants, Hashtable applicationGrants)
		{
			m_strName = inName;
			m_alGrants = grants;
			m_htApplicationGrants = applicationGrants;
		}
		#endregion

		#region Properties
		public string Name
		{
			get {return m_strName;}
			set {m_strName = value;}
		}

		public ArrayList Grants
		{
			get {return m_alGrants;}
		}

		public Hashtable ApplicationGrants
		{
			get {return m_htApplicationGrants;}
		}
		#endregion
	}

	/// <summary>
	/// An application grant a group holds, with its value as text.
	/// </summary>
	public class ApplicationGrant
	{
		private string m_strKey;
		private string m_strValue;

		public ApplicationGrant(string key, string value)
		{
			m_strKey = key;
			m_strValue = value;
		}

		public string Key
		{
			get {return m_strKey;}
		}

		public string Value
		{
			get {return m_strValue;}
		}
	}
}
