// The start: plays the host program's part. It reads a controller's UAS files, logs in against
// the controller's users, opens the admin tool and, after OK, writes the users and groups back.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ValleTia.UiUASAdmin;

namespace UasAdminExample
{
    public static class Program
    {
        // The controller's user and group files declare this encoding, as XmlExport writes them.
        private static readonly Encoding m_encoding = Encoding.GetEncoding("iso-8859-1");

        [STAThread]
        public static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine("stubs", "controller"));
            XmlImport import;
            UASAdminTool tool = Open(folder, out import);
            if (tool == null)
                return;
            if (tool.ShowDialog() == DialogResult.OK)
                Save(folder, tool, import);
        }

        /// <summary>
        /// Loads the controller folder, asks for a login and returns the admin tool over it, or
        /// null when the login is cancelled. The importer keeps what was read beside the tables.
        /// </summary>
        public static UASAdminTool Open(string folder, out XmlImport import)
        {
            import = new XmlImport();
            string appGrantsXml = Read(folder, "UAS_ApplicationGrants.xml");
            UASGrantsDefinition grants = import.LoadGrantsDefinition(Read(folder, "UAS_Grants.xml"), appGrantsXml) ?? new UASGrantsDefinition();
            Hashtable appGrants = import.LoadCustomAppGrants(appGrantsXml, grants);
            UASResources grantsText = import.LoadCustomAppGrantsText(Read(folder, "UAS_GrantsText.xml"));
            UASResources appGrantsText = import.LoadCustomAppGrantsText(Read(folder, "UAS_ApplicationGrantsText.xml"));
            Hashtable users = import.LoadUsers(Read(folder, "UAS_Users.xml"), true);
            Hashtable groups = import.LoadGroups(Read(folder, "UAS_Groups.xml"), true);

            string ctrlName = Path.GetFileName(folder);
            if (!LogIn(ctrlName, users))
                return null;

            return new UASAdminTool(ctrlName, users, groups, appGrants, grants, grantsText, appGrantsText,
                import.GetReadOnly(), true, new SpecialCharValidator());
        }

        /// <summary>
        /// Writes the tool's users and groups to the controller folder, with the read-only flag,
        /// version and comments the folder had.
        /// </summary>
        public static void Save(string folder, UASAdminTool tool, XmlImport import)
        {
            string usersXml = XmlExport.UsersToXml(tool.Users, import.GetUsersComments());
            string groupsXml = XmlExport.GroupsToXml(tool.Groups, import.GetGroupsComments(), import.GetReadOnly(), import.GetUASVersion());
            if (usersXml == "E_FAIL" || groupsXml == "E_FAIL")
            {
                MessageBox.Show("The users and groups could not be written to the controller.", Path.GetFileName(folder), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            File.WriteAllText(Path.Combine(folder, "UAS_Users.xml"), usersXml, m_encoding);
            File.WriteAllText(Path.Combine(folder, "UAS_Groups.xml"), groupsXml, m_encoding);
        }

        /// <summary>
        /// The controller's part of a login: the user must exist, be enabled and give its password.
        /// </summary>
        private static bool LogIn(string ctrlName, Hashtable users)
        {
            Hashtable known = users ?? new Hashtable();
            User defaultUser = (User)known["Default User"];
            while (true)
            {
                using (UASLoginForm login = new UASLoginForm(ctrlName, known.Keys.Cast<string>().OrderBy(name => name), new SpecialCharValidator()))
                {
                    login.DefaultUserEnabled = defaultUser != null && defaultUser.Enabled;
                    DialogResult result = login.ShowDialog();
                    if (result != DialogResult.OK && result != DialogResult.Yes)
                        return false;

                    User user = (User)known[login.UserName];
                    if (user != null && user.Enabled && user.Password == login.Password)
                        return true;
                    MessageBox.Show("Login failed: unknown user, wrong password or a disabled user.", ctrlName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// A missing file reads as null, which the importer and the tool report themselves.
        /// </summary>
        private static string Read(string folder, string fileName)
        {
            string path = Path.Combine(folder, fileName);
            return File.Exists(path) ? File.ReadAllText(path, m_encoding) : null;
        }
    }
}
