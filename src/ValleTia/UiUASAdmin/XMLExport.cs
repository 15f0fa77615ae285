/*
 * Serializes user administration data to indented ISO-8859-1 XML strings and validates each result
 * against a schema before returning it. GroupsToXml writes each Group with its grant names and
 * key/value application grants. UsersToXml writes each User with its password, enabled flag and
 * group names. Both write into a MemoryStream and decode its bytes with the same encoding. Both
 * return the fixed string E_FAIL when writing throws an XmlException or validation fails, so
 * callers must compare the result against it.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Resources;
using System.Collections;
using System.Diagnostics;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Contains methodes for exporting Group and User to xml-strings.
	/// </summary>
	public static class XmlExport
	{
		#region Public static methods
		/// <summary>
		/// Converts the Groups to xml-string.
		/// </summary>
        public static string GroupsToXml(Hashtable groups, string comments, bool readOnly, string uasVersion)
		{
			
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    // The writer's encoding sets both the XML declaration and the byte encoding.
                    // Decoding with the same ISO-8859-1 encoding below turns the bytes back into
                    // the written text.
                    XmlTextWriter w = new XmlTextWriter(ms, Encoding.GetEncoding("iso-8859-1"));
                    w.Formatting = Formatting.Indented;
                    w.Indentation = 4;
                    w.WriteStartDocument();
                    w.WriteComment(comments);
                    w.WriteStartElement("UAS_Groups");
                    // Declares the default namespace so that the schema validation below, which is
                    // given the same namespace, finds the root element in it.
                    w.WriteAttributeString("xmlns", "urn:dravevio-robotics-uas-groups");
                    w.WriteAttributeString("uas_version", uasVersion);
                    w.WriteAttributeString("readonly", readOnly ? "true" : "false");
                    
                    w.WriteStartElement("GroupList");

                    // Hashtable values come out in no defined order, so the order of groups in the
                    // output can differ between calls.
                    foreach (Group grp in groups.Values)
                    {
                        w.WriteStartElement("Group");
                        w.WriteAttributeString("name", grp.Name);

                        foreach (String elem in grp.Grants)
                        {
                            w.WriteElementString("Grant", elem);
                        }

                        foreach (ApplicationGrant grant in grp.ApplicationGrants.Values)
                        {
                            w.WriteStartElement("ApplicationGrant");
                            w.WriteAttributeString("key", grant.Key);
                            w.WriteAttributeString("value", grant.Value);
                            w.WriteEndElement();
                        }

                        w.WriteEndElement();
                    }
                    
                    // GroupList
                    w.WriteEndElement();
                    
                    // Groups
                    w.WriteEndElement();
                    // Close flushes the buffered writer into the stream. MemoryStream.ToArray
                    // still works after the stream is closed, so the bytes can be read afterwards.
                    w.Close();
                }
                catch (XmlException e)
                {
                    Trace.WriteLine("\r\n\tXML Group outfile error: " + e.Message, "Debug");
                    // Only XmlException is caught; any other exception propagates to the caller.
                    return "E_FAIL";
                }
                
                string xmlString = Encoding.GetEncoding("iso-8859-1").GetString(ms.ToArray());

                XMLValidator validator = new XMLValidator();
                // An invalid document is not returned; the caller gets the same E_FAIL string as
                // for a write error.
                bool valid = validator.ValidateXML(xmlString, UASCommon.GroupsSchemaFile, "urn:dravevio-robotics-uas-groups");
                if (!valid)
                {
                    return "E_FAIL";
                }

                return xmlString;
            }
		}

		/// <summary>
		/// Converts the Users to xml-string.
		/// </summary>
        public static string UsersToXml(Hashtable users, string comments)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				try
				{
					XmlTextWriter w = new XmlTextWriter(ms, Encoding.GetEncoding("iso-8859-1"));
					w.Formatting = Formatting.Indented;
					w.Indentation = 4;
					w.WriteStartDocument();
					w.WriteComment(comments);
					w.WriteStartElement("UAS_Users");
					w.WriteAttributeString("xmlns", "urn:dravevio-robotics-uas-users");
					w.WriteStartElement("UserList");
					// Users also come out in Hashtable order. Each user's Groups entries must be
					// strings, since the inner foreach casts them.
					foreach (User user in users.Values)
					{
						w.WriteStartElement("User");
						w.WriteAttributeString("name", user.Name);
						w.WriteAttributeString("password", user.Password);
						w.WriteAttributeString("enabled", user.Enabled ? "true" : "false");
						foreach (string g in user.Groups)
						{
							w.WriteElementString("Group", g);
						}
						w.WriteEndElement();
					}
					//userlist
					w.WriteEndElement();

					//Users
					w.WriteEndElement();
					w.Close();
				}
				catch (XmlException e)
				{
					Trace.WriteLine("\r\n\tXML User outfile error: " + e.Message, "Debug");
					return "E_FAIL";
				}
				string xmlString = Encoding.GetEncoding("iso-8859-1").GetString(ms.ToArray());

				XMLValidator validator = new XMLValidator();
				// Validated against the users schema and namespace, following the same path as the
				// groups export.
				bool valid = validator.ValidateXML(xmlString, UASCommon.UsersSchemaFile, "urn:dravevio-robotics-uas-users");
				if (!valid)
				{
					return "E_FAIL";
				}

				return xmlString;
			}
		}
		#endregion
	}
}
