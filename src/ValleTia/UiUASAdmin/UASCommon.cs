using System.IO;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// The schema files the UAS XML is validated against, beside this assembly, and the key of
	/// the older encrypted user files.
	/// </summary>
	public static class UASCommon
	{
		private static readonly string m_schemaFolder = Path.GetDirectoryName(typeof(UASCommon).Assembly.Location);

		public static readonly string GrantsSchemaFile = Path.Combine(m_schemaFolder, "UAS_Grants.xsd");
		public static readonly string CustomAppGrantsSchemaFile = Path.Combine(m_schemaFolder, "UAS_ApplicationGrants.xsd");
		public static readonly string GroupsSchemaFile = Path.Combine(m_schemaFolder, "UAS_Groups.xsd");
		public static readonly string UsersSchemaFile = Path.Combine(m_schemaFolder, "UAS_Users.xsd");

		/// <summary>
		/// XOR key of the passwords in older encrypted user files: 32 bytes, so a 16-character
		/// password in Unicode decrypts whole.
		/// </summary>
		public static readonly byte[] EncryptionKey =
		{
			0x5A, 0x13, 0xC7, 0x2E, 0x91, 0x4B, 0xE8, 0x06, 0x3D, 0xA4, 0x7F, 0x52, 0xB9, 0x18, 0x6C, 0xD3,
			0x27, 0x8E, 0x45, 0xF0, 0x1A, 0xB3, 0x69, 0xCC, 0x04, 0x97, 0x3E, 0x71, 0xDA, 0x2B, 0x86, 0x5F
		};
	}
}
