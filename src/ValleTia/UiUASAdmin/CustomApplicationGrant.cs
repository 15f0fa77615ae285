using System.Collections;
using System.Collections.Specialized;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// The application grants the controller supports, under one resource ID.
	/// </summary>
	public class CustomApplicationGrant
	{
		private string m_resourceID;
		private ArrayList m_alItems = new ArrayList();

		public CustomApplicationGrant(string resourceID)
		{
			m_resourceID = resourceID;
		}

		public string ResourceID
		{
			get {return m_resourceID;}
		}

		public ArrayList CustomAppGrantItems
		{
			get {return m_alItems;}
		}

		public void AddAppGrantItem(CustomApplicationGrantItem item)
		{
			m_alItems.Add(item);
		}
	}

	/// <summary>
	/// One application grant: its key, the value being edited, its value type as text
	/// (typeBoolean, typeInteger or typeList), the list values or the integer range, and the
	/// controller versions it is supported in.
	/// </summary>
	public class CustomApplicationGrantItem
	{
		private string m_key;
		private string m_value;
		private string m_valuetype;
		private StringCollection m_typeList = new StringCollection();
		private string m_minValue;
		private string m_maxValue;
		private Version m_startVersion;
		private Version m_endVersion;

		public CustomApplicationGrantItem(string key, string value, string valuetype)
		{
			m_key = key;
			m_value = value;
			m_valuetype = valuetype;
		}

		public string Key
		{
			get {return m_key;}
		}

		public string Value
		{
			get {return m_value;}
			set {m_value = value;}
		}

		public string Valuetype
		{
			get {return m_valuetype;}
		}

		public StringCollection TypeList
		{
			get {return m_typeList;}
		}

		public void AddTypeListitem(string listItem)
		{
			m_typeList.Add(listItem);
		}

		public string MinValue
		{
			get {return m_minValue;}
			set {m_minValue = value;}
		}

		public string MaxValue
		{
			get {return m_maxValue;}
			set {m_maxValue = value;}
		}

		public Version StartVersion
		{
			get {return m_startVersion;}
			set {m_startVersion = value;}
		}

		public Version EndVersion
		{
			get {return m_endVersion;}
			set {m_endVersion = value;}
		}
	}

	/// <summary>
	/// A controller version as its three parts of text.
	/// </summary>
	public class Version
	{
		private string m_major;
		private string m_minor;
		private string m_revision;

		public Version(string major, string minor, string revision)
		{
			m_major = major;
			m_minor = minor;
			m_revision = revision;
		}

		/// <summary>
		/// Major, minor and revision joined by dots, for example "6.08.01".
		/// </summary>
		public string GetVersionString()
		{
			return string.Format("{0}.{1}.{2}", m_major, m_minor, m_revision);
		}
	}
}
