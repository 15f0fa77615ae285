/*
 * Turns the UAS XML strings for grants, groups and users into in-memory objects, mostly Hashtables
 * keyed by name. Each load method can first run XMLValidator against the matching schema, and it
 * returns null when validation or parsing fails. Grant definitions go through XmlSerializer.
 * Groups and users are read with a forward-only XmlTextReader that collects child elements until
 * the parent's end tag. The group and user readers also keep the version, the read-only flag and
 * the XML comments in instance fields, which the getters expose afterwards.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValleTia.UiUASAdmin
{
    public class XmlImport
    {
        // Assumes a maximum depth of 1
        string m_uasVersion = "0";
        /// <summary>
        /// Set only by the group loaders, and true only when the attribute is exactly "true", so a
        /// missing attribute or "True" gives false.
        /// </summary>
        bool m_readOnly = false;
        /// <summary>
        /// Comments are appended on every load and never cleared, so two users strings loaded
        /// through the same instance have their comments joined together.
        /// </summary>
        string m_usersComments = "";
        /// <summary>
        /// Filled the same way by both group loaders, so their comments are joined as well.
        /// </summary>
        string m_groupsComments = "";

        #region Load XML-file

        /// <summary>
        /// Returns null when the built-in string is null or empty, when it fails validation, or
        /// when deserialization throws anything at all. An invalid application string is not an
        /// error: it leaves only the built-in part filled.
        /// </summary>
        public UASGrantsDefinition LoadGrantsDefinition(String XML_BuiltinString, string XML_ApplicationString)
        {
            // Return null if the definition file is empty
            if (string.IsNullOrEmpty(XML_BuiltinString))
                return null;

            // Validate the grant definition prior to deserializing
            XMLValidator xmlValidator = new XMLValidator();
            // Built-in and application grants are checked against the same namespace, but each
            // uses its own schema file.
            bool validated = xmlValidator.ValidateXML(XML_BuiltinString, UASCommon.GrantsSchemaFile, "urn:dravevio-robotics-uas-grants");
            if (!validated)
                return null;

            try
            {
                UASGrantsDefinition grantsDefintion = new UASGrantsDefinition();
                // Deserializing from XML into objects
                XmlSerializer builtinGrantDeSerializer = new XmlSerializer(typeof(UAS_GrantsRoot));
                // The built-in string is read a second time here, now as objects, after the
                // validator has already parsed it once.
                grantsDefintion.BuiltinGrantsRoot = (UAS_GrantsRoot)builtinGrantDeSerializer.Deserialize(new StringReader(XML_BuiltinString));

                if (!string.IsNullOrEmpty(XML_ApplicationString))
                {
                    // Validate the application grant definition prior to deserializing
                    validated = xmlValidator.ValidateXML(XML_ApplicationString, UASCommon.CustomAppGrantsSchemaFile, "urn:dravevio-robotics-uas-grants");
                    // Returning here keeps the built-in grants that are already deserialized and
                    // leaves ApplicationGrantsRoot unset.
                    if (!validated)
                        return grantsDefintion;

                    XmlSerializer appGrantsDeSerializer = new XmlSerializer(typeof(UAS_ApplicationGrantsRoot));
                    grantsDefintion.ApplicationGrantsRoot = (UAS_ApplicationGrantsRoot)appGrantsDeSerializer.Deserialize(new StringReader(XML_ApplicationString));
                }

                return grantsDefintion;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one CustomApplicationGrant. It takes the built-in grants first, then, if
        /// XML_InString validates, the user-defined grants from
        /// grantsDefinition.ApplicationGrantsRoot; the string itself is only validated and is not
        /// read for data. Only XmlException is caught, and it gives a null result.
        /// </summary>
        public Hashtable LoadCustomAppGrants(string XML_InString, UASGrantsDefinition grantsDefinition)
        {
            try
            {
                // create empty Grant
                CustomApplicationGrant applicationGrant = new CustomApplicationGrant("");

                // start by adding all the build in application grants
                if (grantsDefinition.BuiltinGrantsRoot.BuiltinApplicationGrants != null)
                {
                    foreach (UASApplicationGrant grant in grantsDefinition.BuiltinGrantsRoot.BuiltinApplicationGrants)
                    {
                        CustomApplicationGrantItem item = ConvertApplicationGrant(grant);
                        // ConvertApplicationGrant returns null for a null grant, and such entries
                        // are skipped.
                        if (item != null)
                        {
                            applicationGrant.AddAppGrantItem(item);
                        }
                    }
                }

                // validate application grant using XML grant file
                XMLValidator xmlValidator = new XMLValidator();
                // A failed validation does not abort the method, so the result still holds the
                // built-in grants.
                bool validated = xmlValidator.ValidateXML(XML_InString, UASCommon.CustomAppGrantsSchemaFile, "urn:dravevio-robotics-uas-grants");

                // extend with the user defined application grants
                if (validated && grantsDefinition.ApplicationGrantsRoot.ApplicationGrantGroup != null)
                {
                    foreach (UASApplicationGrantsGroup grantGroup in grantsDefinition.ApplicationGrantsRoot.ApplicationGrantGroup)
                    {
                        // Each group adds its grants in document order, after all built-in grants.
                        foreach (UASApplicationGrant grant in grantGroup.ApplicationGrants)
                        {
                            CustomApplicationGrantItem item = ConvertApplicationGrant(grant);
                            if (item != null)
                            {
                                applicationGrant.AddAppGrantItem(item);
                            }
                        }
                    }

                }

                // create new Hashtable that is being returned from this method,
                // we want to make sure same format as in the old implementation
                Hashtable hashtable = new Hashtable();
                // The table always has exactly one entry, keyed by the grant's ResourceID.
                hashtable.Add(applicationGrant.ResourceID, applicationGrant);

                return hashtable;
            }
            catch (XmlException exception)
            {
                Trace.WriteLine("\r\n\tXML Application grant file error: " + exception.Message, "Debug");
            }
            return null;
        }

        /// <summary>
        /// Copies one deserialized grant into a CustomApplicationGrantItem, passing string.Empty as
        /// the second argument and the enum name of the value type, such as typeList, as the third.
        /// A version stays null when it is absent. Otherwise minor and revision are padded to two
        /// digits: Major 1, Minor 2, Revision 7 gives the strings "1", "02" and "07".
        /// </summary>
        private CustomApplicationGrantItem ConvertApplicationGrant(UASApplicationGrant applicationGrant)
        {
            if (applicationGrant == null)
                return null;

            CustomApplicationGrantItem item = new CustomApplicationGrantItem(applicationGrant.key, string.Empty, applicationGrant.valueType.ToString());
            item.StartVersion = applicationGrant.StartVersion == null ? null : new Version(applicationGrant.StartVersion.Major.ToString(), applicationGrant.StartVersion.Minor.ToString("00"), applicationGrant.StartVersion.Revision.ToString("00"));
            item.EndVersion = applicationGrant.EndVersion == null ? null : new Version(applicationGrant.EndVersion.Major.ToString(), applicationGrant.EndVersion.Minor.ToString("00"), applicationGrant.EndVersion.Revision.ToString("00"));
            // The limits are kept as their ToString text.
            item.MinValue = applicationGrant.minValue.ToString();
            item.MaxValue = applicationGrant.maxValue.ToString();
            if (applicationGrant.ListValue != null)
            {
                // List values are added in document order.
                foreach (string listValuItem in applicationGrant.ListValue.Values)
                {
                    item.AddTypeListitem(listValuItem);
                }
            }

            return item;
        }

        /// <summary>
        /// Returns null for a null or empty string without building a serializer. XmlSerializer
        /// reports deserialization errors as InvalidOperationException; these are traced and also
        /// give null.
        /// </summary>
        public UASResources LoadCustomAppGrantsText(string XML_InString)
        {
            try
            {
                UASResources uasResources = null;
                if (XML_InString != null && XML_InString != String.Empty)
                {
                    XmlSerializer ser = new XmlSerializer(typeof(UASResources));
                    uasResources = (UASResources)ser.Deserialize(new StringReader(XML_InString));
                }
                return uasResources;
            }
            catch (InvalidOperationException exception)
            {
                Trace.WriteLine("\r\n\tXML Grant file error: " + exception.Message, "Debug");
            }
            return null;
        }



        /// <summary>
        /// Reads a groups file in one forward pass. A Group start tag records the name, Grant,
        /// CustomGrant and ApplicationGrant children add to the pending lists, and the Group end
        /// tag stores a Group and starts fresh lists. Because the lists are replaced rather than
        /// cleared, each stored Group keeps its own list objects.
        /// </summary>
        public Hashtable LoadGroups(string XML_InString, bool validateXML)
        {
            if (validateXML)
            {
                XMLValidator xmlValidator = new XMLValidator();
                bool validated = xmlValidator.ValidateXML(XML_InString, UASCommon.GroupsSchemaFile, "urn:dravevio-robotics-uas-groups");

                if (!validated)
                    return null;
            }

            try
            {
                XmlTextReader xmlReader = new XmlTextReader(new StringReader(XML_InString));
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                // With no resolver, no external resources named in the document are fetched.
                xmlReader.XmlResolver = null;

                Hashtable parsedGroups = new Hashtable();
                ArrayList grantList = new ArrayList();
                Hashtable customAppGrantList = new Hashtable();
                string name = "";

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case "UAS_Groups":
                                // GetAttribute returns null for a missing attribute, so the stored
                                // version can become null.
                                m_uasVersion = xmlReader.GetAttribute("uas_version");
                                m_readOnly = xmlReader.GetAttribute("readonly") == "true";
                                break;

                            case "Group":
                                // A self-closing Group element has no end tag, so it is stored at
                                // once with empty lists. Any other group is stored when its end
                                // tag is reached.
                                name = xmlReader.GetAttribute("name");

                                // An empty group
                                if (xmlReader.IsEmptyElement)
                                    parsedGroups.Add(name, new Group(name, new ArrayList(), new Hashtable()));

                                break;
                            case "Grant":
                                // Takes the text content of the Grant element, or an empty string
                                // when it has none.
                                string grant = xmlReader.ReadString();

                                grantList.Add(grant);
                                break;

                            case "CustomGrant":
                            case "ApplicationGrant":
                                string key = xmlReader.GetAttribute("key");
                                // Both element names are handled alike. A repeated key inside one
                                // group makes Hashtable.Add throw ArgumentException, and that
                                // exception propagates to the caller.
                                customAppGrantList.Add(key, new ApplicationGrant(key, xmlReader.GetAttribute("value")));
                                break;
                        }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == "Group")
                    {
                        // A repeated group name also makes Add throw ArgumentException, and it
                        // propagates to the caller.
                        parsedGroups.Add(name, new Group(name, grantList, customAppGrantList));
                        grantList = new ArrayList();
                        customAppGrantList = new Hashtable();
                    }
                    else if (xmlReader.NodeType == XmlNodeType.Comment)
                    {
                        // We do not want to lose any comments, 
                        // e.g. copyright information or information about adminstrative roles
                        m_groupsComments += xmlReader.Value;
                    }
                }
                xmlReader.Close();

                return parsedGroups;
            }
            catch (XmlException exception)
            {
                Trace.WriteLine("\r\n\tXML Group file error: " + exception.Message, "Debug");
            }
            return null;
        }

        /// <summary>
        /// Parses the same way as LoadGroups, but first skips everything up to the GroupList
        /// element, whose attributes give the version and read-only flag. After that, reading goes
        /// on to the end of the whole document, not just to the end of GroupList.
        /// </summary>
        public Hashtable LoadGroupsFromCombinedFile(string XML_InString, bool validateXML)
        {
            if (validateXML)
            {
                XMLValidator xmlValidator = new XMLValidator();
                bool validated = xmlValidator.ValidateXML(XML_InString, UASCommon.GroupsSchemaFile, "urn:dravevio-robotics-uas-groups");

                if (!validated)
                    return null;
            }

            try
            {
                XmlTextReader xmlReader = new XmlTextReader(new StringReader(XML_InString));
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                xmlReader.XmlResolver = null;

                Hashtable parsedGroups = new Hashtable();
                ArrayList grantList = new ArrayList();
                Hashtable customAppGrantList = new Hashtable();
                string name = "";


                // Search for the mandatory GroupList element
                while (xmlReader.Read())
                {
                    // If there is no GroupList, this loop uses up the whole reader, the next loop
                    // reads nothing, and an empty table is returned.
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "GroupList")
                    {
                        m_uasVersion = xmlReader.GetAttribute("uas_version");
                        m_readOnly = xmlReader.GetAttribute("readonly") == "true";
                        break;
                    }
                }

                // If GroupList is the empty tag no exception is thrown
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case "Group":
                                name = xmlReader.GetAttribute("name");

                                // An empty group
                                if (xmlReader.IsEmptyElement)
                                    parsedGroups.Add(name, new Group(name, new ArrayList(), new Hashtable()));

                                break;
                            case "Grant":
                                string grant = xmlReader.ReadString();

                                grantList.Add(grant);
                                break;

                            case "CustomGrant":
                            case "ApplicationGrant":
                                string key = xmlReader.GetAttribute("key");
                                customAppGrantList.Add(key, new ApplicationGrant(key, xmlReader.GetAttribute("value")));
                                break;
                        }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == "Group")
                    {
                        // Same rule as LoadGroups: a duplicate name throws ArgumentException past
                        // the XmlException handler.
                        parsedGroups.Add(name, new Group(name, grantList, customAppGrantList));
                        grantList = new ArrayList();
                        customAppGrantList = new Hashtable();
                    }
                    else if (xmlReader.NodeType == XmlNodeType.Comment)
                    {
                        // We do not want to lose any comments, 
                        // e.g. copyright information or information about adminstrative roles
                        m_groupsComments += xmlReader.Value;
                    }
                }
                xmlReader.Close();

                return parsedGroups;
            }
            catch (XmlException exception)
            {
                Trace.WriteLine("\r\n\tXML Group file error: " + exception.Message, "Debug");
            }
            return null;
        }



        /// <summary>
        /// Returns true at the first UAS_Users element whose combinedFile attribute is exactly
        /// "true". Any other value, no such element, or a parse error gives false.
        /// </summary>
        public bool CheckIfCombinedFile(string XML_InString)
        {
            try
            {
                XmlTextReader xmlReader = new XmlTextReader(new StringReader(XML_InString));
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                xmlReader.XmlResolver = null;

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "UAS_Users")
                    {
                        string combinedFile = xmlReader.GetAttribute("combinedFile");
                        if (combinedFile == "true")
                            return true;
                    }
                }
                return false;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads users the way groups are read. A User start tag records the name, password and
        /// enabled flag, the text of each Group child joins the pending list, and the User end tag
        /// stores a User and starts a new list. Passwords are stored exactly as they appear in the
        /// attribute.
        /// </summary>
        public Hashtable LoadUsers(string XML_InString, bool validateXML)
        {
            if (validateXML)
            {
                XMLValidator xmlValidator = new XMLValidator();
                bool validated = xmlValidator.ValidateXML(XML_InString, UASCommon.UsersSchemaFile, "urn:dravevio-robotics-uas-users");

                if (!validated)
                    return null;
            }

            try
            {
                XmlTextReader xmlReader = new XmlTextReader(new StringReader(XML_InString));
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                xmlReader.XmlResolver = null;

                Hashtable parsedUsers = new Hashtable();
                ArrayList groups = new ArrayList();
                string name = "";
                string password = "";
                bool enabled = true;

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        if (xmlReader.Name == "User")
                        {
                            name = xmlReader.GetAttribute("name");
                            password = xmlReader.GetAttribute("password");
                            // Only the exact value "true" enables the user, and a missing
                            // attribute disables it, so a User never gets the initial true set
                            // above.
                            enabled = xmlReader.GetAttribute("enabled") == "true";

                            if (xmlReader.IsEmptyElement)
                            {
                                // A self-closing User element has no end tag, so it is stored here
                                // with no groups.
                                parsedUsers.Add(name, new User(name, password, new ArrayList(), enabled));
                            }
                        }
                        else if (xmlReader.Name == "Group")
                        {
                            string group = xmlReader.ReadString();
                            groups.Add(group);
                        }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == "User")
                    {
                        // A duplicate user name makes Hashtable.Add throw ArgumentException, and
                        // that exception propagates to the caller.
                        parsedUsers.Add(name, new User(name, password, groups, enabled));
                        groups = new ArrayList();
                    }
                    else if (xmlReader.NodeType == XmlNodeType.Comment)
                    {
                        // We do not want to lose any comments, 
                        // e.g. copyright information or information about adminstrative roles
                        m_usersComments += xmlReader.Value;
                    }
                }
                xmlReader.Close();

                return parsedUsers;
            }
            catch (XmlException exception)
            {
                Trace.WriteLine("\r\n\tXML User file error: " + exception.Message, "Debug");
            }
            return null;
        }

        /// <summary>
        /// Set only by the group loaders; LoadUsers does not change it.
        /// </summary>
        public bool GetReadOnly()
        { return m_readOnly; }

        /// <summary>
        /// Holds "0" until a group loader reaches a UAS_Groups or GroupList element, and becomes
        /// null if that element has no uas_version.
        /// </summary>
        public string GetUASVersion()
        { return m_uasVersion; }

        public string GetUsersComments()
        { return m_usersComments; }

        public string GetGroupsComments()
        { return m_groupsComments; }

        #endregion

        #region Password Encryption/Decryption

        /// <summary>
        /// Turns a stored password back into text. It decodes the Base64 text, XORs each byte with
        /// the byte at the same index of UASCommon.EncryptionKey, and reads the result as
        /// little-endian UTF-16, two bytes per character. The loop stops at the shorter of the data
        /// and the key.
        /// </summary>
        private string DecryptPassword(string toBeDecrypted)
        {
            // Convert the result from the Base64 encryption into a byte array
            byte[] toBeDecryptedBytes = Convert.FromBase64String(toBeDecrypted);
            // The Base64 decoding above throws FormatException on text that is not valid Base64.
            // GetDecryptedXML catches only XmlException, so this exception reaches its caller.
            byte[] decryptedBytes = new byte[toBeDecryptedBytes.Length];

            // XOR the encryption key with the bytes of the password in Unicode mode
            for (int j = 0; j < toBeDecryptedBytes.Length && j < UASCommon.EncryptionKey.Length; j++)
            {
                decryptedBytes[j] = (byte)(toBeDecryptedBytes[j] ^ UASCommon.EncryptionKey[j]);
            }

            UnicodeEncoding decryptEncoder = new UnicodeEncoding();
            String decryptedPwd = decryptEncoder.GetString(decryptedBytes);

            return decryptedPwd;
        }

        /// <summary>
        /// Loads the users XML into a document, puts the decrypted text into the password attribute
        /// of each User element, and returns the document written out again. On any XmlException,
        /// including malformed input and the one thrown below, it returns the string "E_FAIL"
        /// instead.
        /// </summary>
        public string GetDecryptedXML(string inXML)
        {
            try
            {
                XmlDocument encUsersFile = new XmlDocument();
                encUsersFile.XmlResolver = null;
                encUsersFile.LoadXml(inXML);

                foreach (XmlElement user in encUsersFile.GetElementsByTagName("User"))
                {
                    // GetAttribute returns an empty string for a missing attribute, so a User with
                    // no password attribute also takes the throw branch.
                    string enc_password = user.GetAttribute("password");

                    if (enc_password != "")
                    {
                        string password = DecryptPassword(enc_password);
                        user.SetAttribute("password", password);
                    }
                    else
                    {
                        // The catch below turns this into the "E_FAIL" result. Users handled
                        // before this one were already changed in the document, but that document
                        // is discarded.
                        throw new System.Xml.XmlException("User with no password");
                    }
                }

                StringBuilder stringBuilder = new StringBuilder();
                encUsersFile.Save(new StringWriter(stringBuilder));

                string decryptedXML = stringBuilder.ToString();
                return decryptedXML;

            }
            catch (XmlException exception)
            {
                Trace.WriteLine("\r\n\tXML User file error: " + exception.Message, "Debug");
            }
            return "E_FAIL";
        }
        #endregion
    }
}
