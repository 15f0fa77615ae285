using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Reads and writes the password-protected .rsuas archive holding the users and groups XML.
	/// </summary>
	public static class UasZipHelper
	{
		private const string m_usersEntry = "UAS_Users.xml";
		private const string m_groupsEntry = "UAS_Groups.xml";

		// The XML declares this encoding, as XmlExport writes it.
		private static readonly Encoding m_encoding = Encoding.GetEncoding("iso-8859-1");

		public static void Save(string usersXml, string groupsXml, string fileName, string password)
		{
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(fileName)))
			{
				zip.Password = password;
				WriteEntry(zip, m_usersEntry, usersXml);
				WriteEntry(zip, m_groupsEntry, groupsXml);
			}
		}

		/// <summary>
		/// False when the password is wrong or the file is no such archive.
		/// </summary>
		public static bool Load(string fileName, string password, out string usersXml, out string groupsXml)
		{
			usersXml = groupsXml = null;
			try
			{
				using (ZipFile zip = new ZipFile(fileName))
				{
					zip.Password = password;
					usersXml = ReadEntry(zip, m_usersEntry);
					groupsXml = ReadEntry(zip, m_groupsEntry);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static void WriteEntry(ZipOutputStream zip, string name, string xml)
		{
			byte[] bytes = m_encoding.GetBytes(xml);
			zip.PutNextEntry(new ZipEntry(name));
			zip.Write(bytes, 0, bytes.Length);
			zip.CloseEntry();
		}

		private static string ReadEntry(ZipFile zip, string name)
		{
			using (StreamReader reader = new StreamReader(zip.GetInputStream(zip.GetEntry(name)), m_encoding))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
