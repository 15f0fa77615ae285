/*
 * Models the grant definition XML for XmlSerializer and looks up a grant's resource and help IDs
 * by name. UASGrantsDefinition holds two deserialized roots. The first has built-in Grant and
 * ApplicationGrant elements; the second has ApplicationGrants groups, each with its own
 * ApplicationGrant elements. A lookup checks the built-in root first, Grant by name and then
 * ApplicationGrant by key, and only then checks the groups in document order, so the first match
 * in that order wins. UASResources separately maps a resource ID to display text, dropping
 * newlines and tabs.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Command UAS grant.
	/// </summary>
	public class UASGrantsDefinition
	{
		/// <summary>
		/// Starts as an empty root, so lookups return false rather than throwing until a
		/// deserialized root is assigned through BuiltinGrantsRoot.
		/// </summary>
		private UAS_GrantsRoot _builtinGrants = new UAS_GrantsRoot();

		/// <summary>
		/// Starts as an empty root whose group array is null, so the fallback lookup returns false
		/// until a deserialized root is assigned.
		/// </summary>
		private UAS_ApplicationGrantsRoot _applicationGrants = new UAS_ApplicationGrantsRoot();

		#region Constructor

		/// <summary>
		///  UASGrantsDefinition constructor
		/// </summary>
		public UASGrantsDefinition()
		{
			// nothing to do in constructor...
		}

		#endregion

		#region Properties

		public UAS_GrantsRoot BuiltinGrantsRoot
		{
			get { return _builtinGrants; }
			set { _builtinGrants = value; }
		}

		public UAS_ApplicationGrantsRoot ApplicationGrantsRoot
		{
			get { return _applicationGrants; }
			set { _applicationGrants = value; }
		}

		#endregion



		/// <summary>
		/// Gets resource ID and help ID from any of the grants definitions
		/// </summary>
		/// <param name="grantName">Grant to look for.</param>
		/// <param name="resourceID">ResourceID of returned grant.</param>
		/// <param name="helpID">HelpID of returned grant.</param>
		/// <returns>True if grant is found, otherwise false.</returns>
		public bool GetResourceIDs(string grantName, out string resourceID, out string helpID)
		{
			// Built-in definitions are searched first, so a name present in both roots yields the
			// built-in IDs.
			bool found = BuiltinGrantsRoot.GetResourceIDs(grantName, out resourceID, out helpID);

			if (!found)
			{
				// Only reached on a miss. This call resets both out values to empty strings before
				// it searches, so a miss in both roots leaves resourceID and helpID as empty
				// strings, not null.
				found = ApplicationGrantsRoot.GetResourceIDs(grantName, out resourceID, out helpID);
			}

			return found;
		}
	}

	// Schema structures
    [XmlRoot("UAS_Grants", Namespace="urn:dravevio-robotics-uas-grants")]
    public partial class UAS_GrantsRoot
    {
		#region Member variables

		/// <summary>
		/// Maps the version attribute of the root element; the lookups here do not read it.
		/// </summary>
		private string _version;

		/// <summary>
		/// Filled from repeated Grant elements and stays null when the document has none, which
		/// GetGrant treats as no match.
		/// </summary>
		private UASGrant[] _builtinGrants;

		/// <summary>
		/// Filled from ApplicationGrant elements placed directly under the root; null when there
		/// are none.
		/// </summary>
		private UASApplicationGrant[] _builtinApplicationGrants;

		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public UAS_GrantsRoot()
		{

		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets resource ID and help ID from the full grant set (Builtin + Application)
		/// </summary>
		/// <param name="grantName">Grant to look for.</param>
		/// <param name="resourceID">ResourceID of returned grant.</param>
		/// <param name="helpID">HelpID of returned grant.</param>
		/// <returns>True if grant is found, otherwise false.</returns>
		public bool GetResourceIDs(string grantName, out string resourceID, out string helpID)
		{
			// Out parameters must be assigned on every path. Starting with empty strings makes the
			// not-found result empty, while a found grant that lacks the attribute yields null.
			resourceID = helpID = string.Empty;

			UASGrant grant = GetGrant(grantName);
			// Grant elements are matched by name and take priority over ApplicationGrant elements,
			// which are matched by key.
			if (grant != null)
			{
				resourceID = grant.resourceID;
				helpID = grant.helpID;
				return true;
			}

			UASApplicationGrant applicationGrant = GetApplicationGrant(grantName);
			if (applicationGrant != null)
			{
				resourceID = applicationGrant.resourceID;
				helpID = applicationGrant.helpID;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the grant with corresponding grant name.
		/// </summary>
		/// <param name="grantName">Grant name</param>
		/// <returns>A grant, null if not found</returns>
		public UASGrant GetGrant(string grantName)
		{
			// A null or empty name returns null before scanning, so an element whose name is
			// missing or empty can never be matched.
			if (string.IsNullOrEmpty(grantName))
			{
				return null;
			}

			if (BuiltinGrants == null)
			{
				return null;
			}

			// Linear scan in document order using case-sensitive ordinal equality. The first
			// element with the name wins, so a later duplicate is never returned.
			foreach (UASGrant grant in BuiltinGrants)
			{
				if (grant.name == grantName)
				{
					return grant;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the grant with corresponding grant name.
		/// </summary>
		/// <param name="grantName">Grant name</param>
		/// <returns>A grant, null if not found</returns>
		public UASApplicationGrant GetApplicationGrant(string grantName)
		{
			if (string.IsNullOrEmpty(grantName))
			{
				return null;
			}

			if (BuiltinApplicationGrants == null)
			{
				return null;
			}

			foreach (UASApplicationGrant grant in BuiltinApplicationGrants)
			{
				// Matches on key rather than name, since ApplicationGrant elements carry a key
				// attribute.
				if (grant.key == grantName)
				{
					return grant;
				}
			}

			return null;
		}
		#endregion

		#region Properties

		// Get/Set
		
		[XmlElement("Grant")]
		public UASGrant[] BuiltinGrants
		{
			get { return _builtinGrants; }
			set { _builtinGrants = value; }
		}

		// Get/Set
		
		[XmlElement("ApplicationGrant")]
		public UASApplicationGrant[] BuiltinApplicationGrants
		{
			get { return _builtinApplicationGrants; }
			set { _builtinApplicationGrants = value; }
		}
		// Get/Set
		[XmlAttribute]
		public string version
		{
			get { return _version; }
			set { _version = value; }
		}
		#endregion
    }

	[XmlRoot("UAS_ApplicationGrants", Namespace="urn:dravevio-robotics-uas-grants")]
    public partial class UAS_ApplicationGrantsRoot
	{
		#region Member variables
		/// <summary>
		/// One entry per ApplicationGrants element; null when the document has none.
		/// </summary>
		private UASApplicationGrantsGroup[] _applicationGrantGroup;
		
		#endregion // member variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public UAS_ApplicationGrantsRoot()
		{

		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets resource ID and help ID from  the full grant set (Builtin + Application)
		/// </summary>
		/// <param name="grantName">Grant to look for.</param>
		/// <param name="resourceID">ResourceID of returned grant.</param>
		/// <param name="helpID">HelpID of returned grant.</param>
		/// <returns>True if grant is found, otherwise false.</returns>
		public bool GetResourceIDs(string grantName, out string resourceID, out string helpID)
		{
			// Empty strings are the result on every miss, including when the group array is null.
			resourceID = helpID = string.Empty;

			if (ApplicationGrantGroup == null)
			{
				return false;
			}

			// Groups are searched in document order, and the first group holding the key supplies
			// both IDs. A null or empty name makes each group return null, so the method returns
			// false.
			foreach (UASApplicationGrantsGroup applicationGrants in ApplicationGrantGroup)
			{
				UASApplicationGrant grant = applicationGrants.GetApplicationGrant(grantName);
				if (grant != null)
				{
					resourceID = grant.resourceID;
					helpID = grant.helpID;
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Properties
		[XmlElement("ApplicationGrants")]
		public UASApplicationGrantsGroup[] ApplicationGrantGroup
		{
			get { return _applicationGrantGroup; }
			set { _applicationGrantGroup = value; }
		}

		#endregion // properties
	}

	public partial class UASApplicationGrantsGroup
	{
		#region Member variables

		/// <summary>
		/// resourceID and version are attributes of the group element itself and are not used when
		/// resolving a grant's IDs.
		/// </summary>
		private string _resourceID;
        private string _version;

		private UASApplicationGrant[] _applicationGrant;

		#endregion // member variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public UASApplicationGrantsGroup()
		{

		}

		#endregion

		#region Methods

		/// <summary>
		/// Get application grants from this ApplicationGrantsGroup.
		/// </summary>
		/// <param name="grantName">Grant name.</param>
		/// <returns>UASApplicationGrant or null if not found.</returns>
		public UASApplicationGrant GetApplicationGrant(string grantName)
		{
			// Same rules as the root-level search: a null or empty name, or no ApplicationGrant
			// children, gives null; otherwise the first key match in document order is returned.
			if (string.IsNullOrEmpty(grantName))
			{
				return null;
			}

			if (ApplicationGrants == null)
			{
				return null;
			}

			foreach (UASApplicationGrant grant in ApplicationGrants)
			{
				if (grant.key == grantName)
				{
					return grant;
				}
			}

			return null;
		}

		#endregion

		#region Properties
		[XmlElement("ApplicationGrant")]
		public UASApplicationGrant[] ApplicationGrants
		{
			get { return _applicationGrant; }
			set { _applicationGrant = value; }
		}
		
		[XmlAttribute]
		public string version
		{
			get { return _version; }
			set { _version = value; }
		}
		
		[XmlAttribute]
		public string resourceID
		{
			get { return _resourceID; }
			set { _resourceID = value; }
		}

		#endregion // properties
	}

	public class UASGrant
	{
		#region Member variables

		private string _name;

		private string _resourceID;

		private string _helpID;

		/// <summary>
		/// StartVersion and EndVersion map optional child elements and are null when the element is
		/// absent.
		/// </summary>
		private UASVersionType _startVersion;

		private UASVersionType _endVersion;

		#endregion // member variables

		#region Constructor
		public UASGrant()
		{
		}

		#endregion

		#region Properties

		[XmlElement("StartVersion")]
		public UASVersionType StartVersion
		{
			get { return _startVersion; }
			set { _startVersion = value; }
		}

		[XmlElement("EndVersion")]
		public UASVersionType EndVersion
		{
			get { return _endVersion; }
			set { _endVersion = value; }
		}

		[XmlAttribute]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		[XmlAttribute]
		public string helpID
		{
			get { return _helpID; }
			set { _helpID = value; }
		}

		[XmlAttribute]
		public string resourceID
		{
			get { return _resourceID; }
			set { _resourceID = value; }
		}

		#endregion
	}

	public partial class UASApplicationGrant
	{
		#region Member variables

		/// <summary>
		/// Bound to integer attributes. When minValue or maxValue is absent, it stays 0.
		/// </summary>
		private int _maxValue;

		private int _minValue;

		private string _key;

		private string _resourceID;

		private string _helpID;

		private UASValueType _valueType;

		private UASVersionType _startVersion;

		private UASVersionType _endVersion;

		/// <summary>
		/// Holds the Value strings of the ListValue child element; null when there is no ListValue.
		/// </summary>
		private UASListValueType _listValue;

		#endregion // member variables

		#region Constructor
		public UASApplicationGrant()
		{
		}

		#endregion

		#region Properties

		[XmlElement("ListValue")]
		public UASListValueType ListValue
		{
			get { return _listValue; }
			set { _listValue = value; }
		}

		[XmlElement("StartVersion")]
		public UASVersionType StartVersion
		{
			get { return _startVersion; }
			set { _startVersion = value; }
		}

		[XmlElement("EndVersion")]
		public UASVersionType EndVersion
		{
			get { return _endVersion; }
			set { _endVersion = value; }
		}

		[XmlAttribute]
		public UASValueType valueType
		{
			get { return _valueType; }
			set { _valueType = value; }
		}

		[XmlAttribute]
		public int maxValue
		{
			get { return _maxValue; }
			set { _maxValue = value; }
		}

		[XmlAttribute]
		public int minValue
		{
			get { return _minValue; }
			set { _minValue = value; }
		}

		[XmlAttribute]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}

		[XmlAttribute]
		public string helpID
		{
			get { return _helpID; }
			set { _helpID = value; }
		}

		[XmlAttribute]
		public string resourceID
		{
			get { return _resourceID; }
			set { _resourceID = value; }
		}


		#endregion
	}

	public class UASVersionType
	{
		#region Member variables

		/// <summary>
		/// Unsigned components read from the Major, Minor and Revision child elements; a missing
		/// element leaves 0.
		/// </summary>
		private uint _major;

		private uint _minor;

		private uint _revision;

		#endregion // member variables

		#region Constructor

		public UASVersionType()
		{
		}

		#endregion

		#region Public methods

		public string GetVersionString(bool useRevision)
		{
			if (useRevision)
			{
				// Minor and revision are padded to at least two digits. For example, Major 6,
				// Minor 8, Revision 1 gives 6.08.01, or 6.08 without the revision, while a minor
				// of 123 prints in full as 6.123.
				return string.Format("{0}.{1}.{2}", _major, _minor.ToString("00"), _revision.ToString("00"));
			}
			else
			{
				return string.Format("{0}.{1}", _major, _minor.ToString("00"));
			}
		}

		#endregion

		#region Properties

		[XmlElement("Major")]
		public uint Major
		{
			get { return _major; }
			set { _major = value; }
		}

		[XmlElement("Minor")]
		public uint Minor
		{
			get { return _minor; }
			set { _minor = value; }
		}

		[XmlElement("Revision")]
		public uint Revision
		{
			get { return _revision; }
			set { _revision = value; }
		}

		#endregion
	}

	public class UASListValueType
	{
		#region Member variables

		private string[] _values;

		#endregion // member variables

		#region Constructor
		public UASListValueType()
		{
		}

		#endregion

		#region Properties

		[XmlElement("Value")]
		public string[] Values
		{
			get { return _values; }
			set { _values = value; }
		}

		#endregion
	}

    /// <summary>
    /// Root of a separate text resource document. XmlSerializer accepts only a root element named
    /// Resources in this namespace, and GetText turns resource IDs taken from the grants into
    /// display strings.
    /// </summary>
    [XmlRoot("Resources", Namespace = "urn:abb-robotics-uas-text")]
    public class UASResources
    {
        public UASResources()
        {

        }
        /// <summary>
        /// language mirrors the root attribute and is not used by GetText.
        /// </summary>
        private string _language;
        private UASText[] _resources;

        /// <summary>
        /// Returns text of a resource.
        /// </summary>
        /// <param name="resourceID">ResourceID of resource to return.</param>
        /// <returns></returns>
        public string GetText(string resourceID)
        {
            if (string.IsNullOrEmpty(resourceID))
            {
                return string.Empty;
            }

            if (_resources == null)
            {
                return string.Empty;
            }

            // Linear scan where the first Text element with the ID wins. An unknown, null or empty
            // ID returns an empty string rather than null.
            foreach (UASText resource in _resources)
            {
                if (resource.resourceID == resourceID)
                {
                    // A missing text node becomes empty. Leading whitespace is trimmed, then every
                    // newline and tab is dropped. For example, newline, tab, Open, newline, tab,
                    // file becomes Openfile, while trailing spaces and carriage returns remain.
                    return RemoveTabsAndWhitespaces((resource.text ?? string.Empty).TrimStart());
                }
            }

            return string.Empty;
        }

        [XmlAttribute]
        public string language
        {
            get { return _language; }
            set { _language = value; }
        }

        [XmlElement("Text")]
        public UASText[] Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        /// <summary>
        /// Removes line-feeds and tabulators from string.
        /// </summary>
        /// <param name="str">String to remove LF and tabs from.</param>
        /// <returns>string without LF and tabs.</returns>
        private string RemoveTabsAndWhitespaces(string str)
        {
            // Builds the result one character at a time, keeping every character except '\n' and
            // '\t'; spaces and '\r' pass through.
            string newStr = string.Empty;

            foreach (char c in str)
            {
                if (c != '\n' && c != '\t')
                {
                    newStr += c;
                }
            }

            return newStr;
        }
    }

    public class UASText
    {
		#region Member variables

		private string _resourceID;

		private string _text;

		#endregion
		#region Constructor
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; the two-argument one builds entries
		/// in code.
		/// </summary>
		public UASText()
		{
		}

        public UASText(string resourceid, string text)
        {
            _resourceID = resourceid;
            _text = text;
        }
		#endregion

		#region Properties

		[XmlAttribute]
		public string resourceID
		{
			get { return _resourceID; }
			set { _resourceID = value; }
		}

		/// <summary>
		/// XmlText binds the element's inner text, so the string is the content between the Text
		/// tags rather than an attribute.
		/// </summary>
		[XmlText]
		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		#endregion
    }

}
