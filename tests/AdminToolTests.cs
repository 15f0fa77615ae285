/*
 * Tests the admin tool through its own controls while it is shown without a modal loop. Each test
 * gets a new copy of the controller folder and a tool opened over it by Program.Open. It then
 * clicks buttons, ticks and selects list rows and raises protected handlers by reflection. Finally
 * it checks the tool's Users and Groups tables and the texts in its lists. Some tests rewrite a
 * copied file and open a second tool over it. The last tests go through import, export,
 * Program.Save and the login loop in Program.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UasAdminExample;
using ValleTia.UiUASAdmin;
using Xunit;

/// <summary>
/// The admin tool as the start opens it over a copy of the stand-in controller, logged in as
/// Default User.
/// </summary>
public class AdminToolTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test edits its own copy of the folder,
    /// and files rewritten by one test do not affect another.
    /// </summary>
    private readonly string m_folder = Ui.CopyController();
    private UASAdminTool m_tool;
    private XmlImport m_import;

    public AdminToolTests()
    {
        UASAdminTool tool = null;
        // Program.Open reads the copied files and runs its login loop here. It returns null only
        // when the login is cancelled.
        Ui.Answering(() => tool = Program.Open(m_folder, out m_import), Ui.Click("Default User"));
        m_tool = tool;
        // Show leaves the tool open without blocking, so the test can work on its controls;
        // ShowDialog would not return until the form closed.
        m_tool.Show();
    }

    private T Field<T>(string name)
    {
        return Ui.Field<T>(m_tool, name);
    }

    private void Click(string button)
    {
        Field<Button>(button).PerformClick();
    }

    private void ShowTab(string tab)
    {
        Field<TabControl>("tabControl").SelectedTab = Field<TabPage>(tab);
    }

    private User User(string name)
    {
        return (User)m_tool.Users[name];
    }

    private Group Group(string name)
    {
        return (Group)m_tool.Groups[name];
    }

    private static ListViewItem Row(ListView list, string text)
    {
        // Single throws when no row, or more than one row, has this text, so a missing or doubled
        // row fails the test at this point.
        return list.Items.Cast<ListViewItem>().Single(item => item.Text == text);
    }

    private static ListViewItem Select(ListView list, string text)
    {
        ListViewItem row = Row(list, text);
        // Selecting a row is what fills the tool's property panes and sets its button states,
        // which later checks read.
        row.Selected = true;
        return row;
    }

    private static string[] Texts(ListView list)
    {
        return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
    }

    /// <summary>
    /// A user's click on a cell of the list.
    /// </summary>
    private static void ClickCell(ListView list, ListViewItem row, int subItem)
    {
        // The point is 3 pixels inside the cell's top-left corner, so it falls within that column
        // and not on its border.
        Rectangle cell = row.SubItems[subItem].Bounds;
        // OnMouseUp is protected, so it is called through Raise. The tool opens its in-place
        // editor from this event.
        Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
    }

    private static void Raise(Control control, string method, object args)
    {
        // GetMethod with these flags also finds protected methods inherited from WinForms base
        // classes. If no method has this name, the call on the null result throws.
        control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { args });
    }

    private ListView PropList(string propListCtrl, string list)
    {
        // In each pane, uasGrantListView holds the tickable groups or grants and appGrantListView
        // holds the application grants, as these tests use them.
        return Ui.Field<ListView>(Field<PropListCtrl>(propListCtrl), list);
    }

    [Fact]
    public void UsersAreAddedEditedDeactivatedInPlaceAndRemoved()
    {
        ListViewEx.ListViewEx users = Field<ListViewEx.ListViewEx>("listViewUsers");
        // A user added through NewUserForm is enabled, and its row is selected in the list.
        Ui.Answering(() => Click("buttonAddNewUser"), Ui.Type("OK", "Bob", "pw1", "pw1"));
        Assert.Equal(new object[] { "pw1", true }, new object[] { User("Bob").Password, User("Bob").Enabled });
        Assert.True(Row(users, "Bob").Selected);

        // Editing the name moves the user: the old key leaves Users and the user is stored under
        // the new one.
        Ui.Answering(() => Click("buttonEditUser"), Ui.Type("OK", "Robert", "pw2", "pw2"));
        Assert.False(m_tool.Users.Contains("Bob"));
        Assert.Equal("pw2", User("Robert").Password);

        ListViewItem row = Select(users, "Robert");
        // Sub-item 1 is the status column. A click there shows userActivatedComboBox over the
        // cell, index 1 is the disabled state, and Enter commits the choice to both the user and
        // the cell text.
        ClickCell(users, row, 1);
        ComboBox status = Field<ComboBox>("userActivatedComboBox");
        Assert.True(status.Visible);
        status.SelectedIndex = 1;
        Raise(status, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Assert.False(User("Robert").Enabled);
        Assert.Equal("Disable", Row(users, "Robert").SubItems[1].Text);

        // Removing asks for confirmation first. No keeps the user; Yes deletes the table entry and
        // the list row.
        Ui.Answering(() => Click("buttonRemoveUser"), Ui.Click("No"));
        Assert.True(m_tool.Users.Contains("Robert"));
        Ui.Answering(() => Click("buttonRemoveUser"), Ui.Click("Yes"));
        Assert.False(m_tool.Users.Contains("Robert"));
        Assert.DoesNotContain("Robert", Texts(users));
    }

    [Fact]
    public void UserRulesKeepTheDialogOpenAndProtectTheDefaultUser()
    {
        var messages = new List<string>();
        // One add dialog stays open through six refused inputs and is then cancelled.
        // buttonOK_Click sets DialogResult only when IsInputValid passes, and each refusal shows
        // exactly one message.
        Ui.Answering(() => Click("buttonAddNewUser"),
            Ui.Steps(Ui.Type("OK", "Admin", "a", "a"), Ui.Type("OK", "Carl", "a", "b"), Ui.Type("OK", "Carl-1", "a", "a"), Ui.Type("OK", "", "a", "a"),
                Ui.Type("OK", "Cärl", "a", "a"), Ui.Type("OK", "Carl", new string('a', 17), new string('a', 17)), Ui.Click("Cancel")),
            Ui.Message(messages, "OK"), Ui.Message(messages, "OK"), Ui.Message(messages, "OK"), Ui.Message(messages, "OK"), Ui.Message(messages, "OK"), Ui.Message(messages, "OK"));
        // The messages follow NewUserForm's check order. Admin already exists, and the retyped
        // password differs. "Carl-1" and the empty name fail the name pattern. "Cärl" fails
        // SpecialCharValidator. A 17-character password is longer than maxStringLength.
        Assert.Collection(messages,
            m => Assert.StartsWith("Can not add duplicate name", m),
            m => Assert.StartsWith("Password did not match", m),
            m => Assert.StartsWith("A property contains illegal characters", m),
            m => Assert.StartsWith("A property contains illegal characters", m),
            m => Assert.StartsWith("Internal support for Non-ascii", m),
            m => Assert.StartsWith("Unable to apply due to password", m));
        // None of the six inputs was added, so the count stays at the three users read from the
        // folder.
        Assert.Equal(3, m_tool.Users.Count);

        ListViewEx.ListViewEx users = Field<ListViewEx.ListViewEx>("listViewUsers");
        ListViewItem row = Select(users, "Default User");
        // Default User can be neither edited nor removed: both buttons are off while it is
        // selected.
        Assert.False(Field<Button>("buttonEditUser").Enabled);
        Assert.False(Field<Button>("buttonRemoveUser").Enabled);
        ComboBox status = Field<ComboBox>("userActivatedComboBox");
        ClickCell(users, row, 1);
        status.SelectedIndex = 1;
        // Disabling Default User asks for confirmation. No keeps it enabled and sets its cell back
        // to "Enable".
        Ui.Answering(() => Raise(status, "OnKeyDown", new KeyEventArgs(Keys.Enter)), Ui.Click("No"));
        Assert.True(User("Default User").Enabled);
        Assert.Equal("Enable", Row(users, "Default User").SubItems[1].Text);

        // This fills Users to 100 directly in the table. The next Add then shows the maximum-users
        // message and nothing else.
        for (int i = m_tool.Users.Count; i < 100; i++)
            m_tool.Users.Add("User" + i, new User("User" + i, "pw", new ArrayList(), true));
        messages.Clear();
        Ui.Answering(() => Click("buttonAddNewUser"), Ui.Message(messages, "OK"));
        Assert.StartsWith("The maximal number of users has been reached", messages.Single());
    }

    [Fact]
    public void TickingAUsersGroupsChangesMembershipAndCombinedGrants()
    {
        // Selecting Operator fills userPropCtrl1. Its first list ticks the user's groups, and its
        // second lists the grants those groups give.
        Select(Field<ListViewEx.ListViewEx>("listViewUsers"), "Operator");
        ListView groups = PropList("userPropCtrl1", "uasGrantListView");
        ListView grants = PropList("userPropCtrl1", "appGrantListView");
        Assert.Equal(new[] { true }, groups.Items.Cast<ListViewItem>().Where(i => i.Text == "Operators").Select(i => i.Checked));
        Assert.DoesNotContain("Administrate UAS", Texts(grants));

        // Each tick change updates User.Groups at once, and the grants list is rebuilt from the
        // new groups. Administrators adds Administrate UAS and Weld mode.
        Row(groups, "Administrators").Checked = true;
        Row(groups, "Operators").Checked = false;
        Assert.Equal(new[] { "Administrators" }, User("Operator").Groups.Cast<string>());
        Assert.Contains("Administrate UAS", Texts(grants));
        Assert.Contains("Weld mode", Texts(grants));

        Select(Field<ListViewEx.ListViewEx>("listViewUsers"), "Default User");
        var messages = new List<string>();
        // Unticking Default Group for Default User shows a warning. Cancel keeps the membership.
        Ui.Answering(() => Row(groups, "Default Group").Checked = false, Ui.Message(messages, "Cancel"));
        Assert.StartsWith("Warning! The definition of RobotWare UAS 'Default' user", messages.Single());
        Assert.Contains("Default Group", User("Default User").Groups.Cast<string>());
    }

    [Fact]
    public void GroupsAreAddedRenamedWithTheirMembersAndRemoved()
    {
        ShowTab("tabGroups");
        ListView groups = Field<ListView>("groupsList");
        var messages = new List<string>();
        // The empty name fails the name pattern and the dialog stays open. The second input then
        // adds Welders, which starts with no grants.
        Ui.Answering(() => Click("buttonAddNewGroup"), Ui.Steps(Ui.Type("OK", ""), Ui.Type("OK", "Welders")), Ui.Message(messages, "OK"));
        Assert.StartsWith("A property contains illegal characters", messages.Single());
        Assert.DoesNotContain("", Texts(groups));
        Assert.Contains("Welders", Texts(groups));
        Assert.Empty(Group("Welders").Grants);

        Select(groups, "Operators");
        // A rename also changes the name in each member's Groups list, as Operator's list shows.
        Ui.Answering(() => Click("buttonRenameGroup"), Ui.Type("OK", "Operators2"));
        Assert.Equal("Operators2", Group("Operators2").Name);
        Assert.Equal(new[] { "Operators2" }, User("Operator").Groups.Cast<string>());

        Select(groups, "Operators2");
        // Removing a group deletes it from Groups and from its members' lists.
        Ui.Answering(() => Click("buttonRemoveGroup"), Ui.Click("Yes"));
        Assert.False(m_tool.Groups.Contains("Operators2"));
        Assert.Empty(User("Operator").Groups);

        Select(groups, "Default Group");
        // Default Group cannot be renamed or removed.
        Assert.False(Field<Button>("buttonRenameGroup").Enabled);
        Assert.False(Field<Button>("buttonRemoveGroup").Enabled);

        // This fills Groups to 20. The next Add shows the maximum-groups message instead of a
        // dialog.
        for (int i = m_tool.Groups.Count; i < 20; i++)
            m_tool.Groups.Add("Group" + i, new Group("Group" + i, new ArrayList(), new Hashtable()));
        messages.Clear();
        Ui.Answering(() => Click("buttonAddNewGroup"), Ui.Message(messages, "OK"));
        Assert.StartsWith("The maximal number of groups has been reached", messages.Single());
    }

    [Fact]
    public void ReadOnlyGroupsLockRenameAndRemove()
    {
        string groupsFile = Path.Combine(m_folder, "UAS_Groups.xml");
        // Setting readonly="true" in the copied groups file reaches the second tool through
        // GetReadOnly. That tool locks rename and remove even for an ordinary group and fills
        // labelGroupsEditable.
        File.WriteAllText(groupsFile, File.ReadAllText(groupsFile).Replace("readonly=\"false\"", "readonly=\"true\""));
        UASAdminTool tool = null;
        Ui.Answering(() => tool = Program.Open(m_folder, out m_import), Ui.Click("Default User"));
        tool.Show();
        Ui.Field<TabControl>(tool, "tabControl").SelectedTab = Ui.Field<TabPage>(tool, "tabGroups");
        Select(Ui.Field<ListView>(tool, "groupsList"), "Operators");
        Assert.False(Ui.Field<Button>(tool, "buttonRenameGroup").Enabled);
        Assert.False(Ui.Field<Button>(tool, "buttonRemoveGroup").Enabled);
        Assert.NotEqual(string.Empty, Ui.Field<Label>(tool, "labelGroupsEditable").Text);
    }

    [Fact]
    public void AGroupsGrantsAreTickedAndItsApplicationGrantValuesEditedInPlace()
    {
        ShowTab("tabGroups");
        // UAS_OLD is not among the controller's grants. It is added before the selection so the
        // pane has to list an unknown grant.
        Group("Operators").Grants.Add("UAS_OLD");
        Select(Field<ListView>("groupsList"), "Operators");
        ListView grants = PropList("grantsPropCtrl1", "uasGrantListView");
        // Known grants are listed by their texts. The unknown grant is listed by its key.
        Assert.Equal(new[] { "Backup", "Execute program", "UAS_OLD" }, grants.CheckedItems.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
        // A PropListItem that carries only the key UAS_BACKUP is reported as ticked, so
        // isCheckedItem matches a grant by its key.
        Assert.True(Field<PropListCtrl>("grantsPropCtrl1").isCheckedItem(new PropListItem(string.Empty, string.Empty, "UAS_BACKUP", null, null)));
        // A grant the controller does not support is left and taken again by its name.
        Row(grants, "UAS_OLD").Checked = false;
        Assert.DoesNotContain("UAS_OLD", Group("Operators").Grants.Cast<string>());
        Row(grants, "UAS_OLD").Checked = true;
        Assert.Equal(new[] { "UAS_BACKUP", "UAS_EXECUTE_PROGRAM", "UAS_OLD" }, Group("Operators").Grants.Cast<string>().OrderBy(g => g));
        // Ticking a known grant stores its key, not its text, in Group.Grants.
        Row(grants, "Edit RAPID code").Checked = true;
        Assert.Contains("UAS_RAPID_EDIT", Group("Operators").Grants.Cast<string>());
        Row(grants, "Edit RAPID code").Checked = false;
        Assert.DoesNotContain("UAS_RAPID_EDIT", Group("Operators").Grants.Cast<string>());

        Select(Field<ListView>("groupsList"), "Default Group");
        var messages = new List<string>();
        // Unticking a grant of Default Group shows a warning. Cancel keeps the grant; OK then
        // removes it.
        Ui.Answering(() => Row(grants, "Backup").Checked = false, Ui.Message(messages, "Cancel"));
        Assert.Contains("UAS_BACKUP", Group("Default Group").Grants.Cast<string>());
        // Mono leaves the box unticked although the handler keeps it; tick it again first.
        Row(grants, "Backup").Checked = true;
        Ui.Answering(() => Row(grants, "Backup").Checked = false, Ui.Message(messages, "OK"));
        Assert.DoesNotContain("UAS_BACKUP", Group("Default Group").Grants.Cast<string>());
        Assert.All(messages, m => Assert.StartsWith("Warning! The definition of RobotWare UAS 'DefaultGroup'", m));

        Select(Field<ListView>("groupsList"), "Administrators");
        PropListCtrl pane = Field<PropListCtrl>("grantsPropCtrl1");
        int shown = -1;
        // The pane raises ComboBoxIndexChanged with the new index when GrantComboBox's selection
        // changes.
        pane.ComboBoxIndexChanged += (sender, e) => shown = e.Index;
        Ui.Field<ComboBox>(pane, "GrantComboBox").SelectedIndex = 1;
        Assert.Equal(1, shown);
        ListView appGrants = PropList("grantsPropCtrl1", "appGrantListView");
        TextBox number = Ui.Field<TextBox>(pane, "textBox");
        // A click on the value cell of an integer grant opens textBox holding the stored value.
        ClickCell(appGrants, Row(appGrants, "Maximum weld current"), 1);
        Assert.Equal("300", number.Text);
        // Out of range, not a number, too large for an integer: each is refused and the cell blanked.
        foreach (string refused in new[] { "450", "abc", "99999999999" })
        {
            // The editor is still open from the click above for the first value. Each later value
            // opens it again.
            if (refused != "450")
                ClickCell(appGrants, Row(appGrants, "Maximum weld current"), 1);
            number.Text = refused;
            Raise(number, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            // A refused entry blanks the cell but leaves the stored value at 300.
            Assert.Equal(string.Empty, Row(appGrants, "Maximum weld current").SubItems[1].Text);
        }
        Assert.Equal("300", ((ApplicationGrant)Group("Administrators").ApplicationGrants["WELD_MAX_CURRENT"]).Value);
        ClickCell(appGrants, Row(appGrants, "Maximum weld current"), 1);
        // 200 lies inside the grant's range, so it is stored.
        number.Text = "200";
        Raise(number, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Assert.Equal("200", ((ApplicationGrant)Group("Administrators").ApplicationGrants["WELD_MAX_CURRENT"]).Value);

        ComboBox list = Ui.Field<ComboBox>(pane, "comboBox");
        // A list-typed grant offers its listed values in order in comboBox, and Enter stores the
        // chosen value.
        ClickCell(appGrants, Row(appGrants, "Weld mode"), 1);
        Assert.Equal(new[] { "Manual", "Semi", "Auto" }, list.Items.Cast<string>());
        list.SelectedItem = "Semi";
        Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Assert.Equal("Semi", ((ApplicationGrant)Group("Administrators").ApplicationGrants["WELD_MODE"]).Value);
    }

    [Fact]
    public void OverviewListsEveryGrantWithVersionsAndGroupsAndSortsByColumn()
    {
        ShowTab("tabGrantsOverview");
        ListView overview = Field<ListView>("listViewGrantsOverview");
        Assert.Equal(14, overview.Items.Count);
        ListViewItem admin = Row(overview, "Administrate UAS");
        // The version column reads "start - end", with the end left empty when there is none. The
        // last column names the groups that hold the grant.
        Assert.Equal(new[] { "5.07 - ", "Administrators" }, new[] { admin.SubItems[1].Text, admin.SubItems[2].Text });
        Assert.Equal("5.07 - 6.99", Row(overview, "Full access").SubItems[1].Text);
        Assert.Equal("6.02.00 - ", Row(overview, "Weld mode").SubItems[1].Text);

        // After the first click on the name column, the rows are in descending order.
        Raise(overview, "OnColumnClick", new ColumnClickEventArgs(0));
        Assert.Equal(Texts(overview).OrderByDescending(t => t, System.StringComparer.CurrentCulture), Texts(overview));
        Raise(overview, "OnColumnClick", new ColumnClickEventArgs(2));
        Assert.Equal(Texts(overview).OrderBy(t => t, System.StringComparer.CurrentCulture).ToArray().Length, overview.Items.Count);
        // After a click on the groups column, that column is in ascending order.
        Assert.Equal(overview.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).OrderBy(t => t, System.StringComparer.CurrentCulture), overview.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));

        // A broken grant texts file: the tool still opens and lists the grants under their names.
        File.WriteAllText(Path.Combine(m_folder, "UAS_GrantsText.xml"), "<UASResources");
        UASAdminTool tool = null;
        Ui.Answering(() => tool = Program.Open(m_folder, out m_import), Ui.Click("Default User"));
        tool.Show();
        // The grant is still listed, under its key, together with the group that holds it.
        Assert.Equal("Administrators", Row(Ui.Field<ListView>(tool, "listViewGrantsOverview"), "UAS_ADMINISTRATION").SubItems[2].Text);
    }

    [Fact]
    public void ExportedFileImportsBackWithItsPasswordOnly()
    {
        string file = Path.Combine(m_folder, "backup.rsuas");
        // The tables are described before export so the import can be compared against them.
        string users = XmlTests.Describe(m_tool.Users), groups = XmlTests.Describe(m_tool.Groups);
        // The export writes the .rsuas file under the password given here.
        Ui.Answering(() => Click("ExportButton"), Ui.File(file), Ui.Type("OK", "secret"));
        Assert.True(File.Exists(file));

        m_tool.Users.Remove("Admin");
        m_tool.Groups.Remove("Operators");
        var messages = new List<string>();
        // The wrong password gives the decrypt message and leaves the tables as they were, so
        // Admin stays removed.
        Ui.Answering(() => Click("ImportButton"), Ui.File(file), Ui.Click("OK"), Ui.Type("OK", "wrong"), Ui.Message(messages, "OK"));
        Assert.StartsWith("Unable to decrypt UAS", messages.Single());
        Assert.False(m_tool.Users.Contains("Admin"));

        // With the right password both tables match the earlier description again, and the user
        // list is refreshed.
        Ui.Answering(() => Click("ImportButton"), Ui.File(file), Ui.Click("OK"), Ui.Type("OK", "secret"));
        Assert.Equal(users, XmlTests.Describe(m_tool.Users));
        Assert.Equal(groups, XmlTests.Describe(m_tool.Groups));
        Assert.Contains("Admin", Texts(Field<ListViewEx.ListViewEx>("listViewUsers")));
    }

    [Fact]
    public void ExportWithoutAnAdministratorAsksFirst()
    {
        // With Admin disabled, CheckUASAdmin finds no enabled administrator among this folder's
        // users, so the export asks first; No stops it.
        User("Admin").Enabled = false;
        var messages = new List<string>();
        Ui.Answering(() => Click("ExportButton"), Ui.Message(messages, "No"));
        Assert.StartsWith("Sorry! You do not have", messages.Single());
    }

    [Fact]
    public void OlderEncryptedUsersFileMergesItsUsers()
    {
        string file = Path.Combine(m_folder, "old.uas");
        // Passwords in this file are stored as Encrypt produces them.
        File.WriteAllText(file, "<UAS_Users xmlns=\"urn:dravevio-robotics-uas-users\"><UserList>"
            + "<User name=\"Admin\" password=\"" + Encrypt("changed") + "\" enabled=\"true\"><Group>Administrators</Group></User>"
            + "<User name=\"Eve\" password=\"" + Encrypt("sixteen-chars-pw") + "\" enabled=\"true\" /></UserList></UAS_Users>");
        var messages = new List<string>();
        // Option 2 for users keeps duplicates, so Admin keeps "admin123" and Eve is added. Option
        // 1 for groups replaces duplicates.
        Ui.Answering(() => Click("ImportButton"), Ui.File(file), Options(2, 1), Ui.Message(messages, "OK"));

        Assert.Equal("admin123", User("Admin").Password);
        // Eve's 16-character password comes back whole.
        Assert.Equal("sixteen-chars-pw", User("Eve").Password);
        // The file holds no groups, so the group step reports an error after the users are in.
        Assert.StartsWith("An error occurred importing users", messages.Single());
        // The group count stays at the three groups read from the folder.
        Assert.Equal(3, m_tool.Groups.Count);
    }

    [Fact]
    public void CombinedFileReplacesOrKeepsDuplicatesUpToTheCaps()
    {
        string file = Path.Combine(m_folder, "combined.uas");
        string users = "<User name=\"Admin\" password=\"" + Encrypt("changed") + "\" enabled=\"true\" />";
        for (int i = 0; i < 99; i++)
            users += "<User name=\"U" + i + "\" password=\"" + Encrypt("pw") + "\" enabled=\"true\" />";
        File.WriteAllText(file, "<UAS_Users xmlns=\"urn:dravevio-robotics-uas-users\" combinedFile=\"true\"><UserList>" + users + "</UserList>"
            + "<GroupList uas_version=\"1.0\" readonly=\"false\"><Group name=\"Operators\"><Grant>UAS_RESTORE</Grant></Group>"
            + "<Group name=\"Welders\"><Grant>UAS_RAPID_EDIT</Grant><ApplicationGrant key=\"WELD_MODE\" value=\"Manual\" /></Group></GroupList></UAS_Users>");
        var messages = new List<string>();
        // Option 1 for users replaces duplicates, so Admin takes the file's password. Option 2 for
        // groups keeps existing groups and adds Welders.
        Ui.Answering(() => Click("ImportButton"), Ui.File(file), Options(1, 2), Ui.Message(messages, "OK"));

        Assert.Equal("changed", User("Admin").Password);
        // The import stops at 100 users and shows the too-many-users message.
        Assert.Equal(100, m_tool.Users.Count);
        Assert.StartsWith("Applying this import will result in too many users", messages.Single());
        // Operators keeps its own grants; the file's UAS_RESTORE is not taken.
        Assert.Equal(new[] { "UAS_BACKUP", "UAS_EXECUTE_PROGRAM" }, Group("Operators").Grants.Cast<string>().OrderBy(g => g));
        Assert.Equal("Manual", ((ApplicationGrant)Group("Welders").ApplicationGrants["WELD_MODE"]).Value);
    }

    [Fact]
    public void OkWarnsWithoutAnAdministratorAndTheStartWritesTheEditsBack()
    {
        // A fresh tool shown modally, as the start shows it: No keeps it open, a later OK closes it.
        m_tool.Close();
        // A new tool is opened because a form already shown with Show cannot be shown with
        // ShowDialog.
        Ui.Answering(() => m_tool = Program.Open(m_folder, out m_import), Ui.Click("Default User"));
        User("Admin").Enabled = false;
        // A disabled user and an application grant are added so that both have to survive the save
        // and the reopen.
        m_tool.Users.Add("Bob", new User("Bob", "pw", new ArrayList { "Operators" }, false));
        Group("Operators").ApplicationGrants.Add("WELD_MODE", new ApplicationGrant("WELD_MODE", "Semi"));
        var messages = new List<string>();
        bool closed = false, openAfterNo = false;
        m_tool.FormClosed += (sender, e) => closed = true;
        DialogResult result = DialogResult.None;
        // The first OK, with Admin disabled, shows the administrator warning, and No keeps the
        // dialog open. The second OK, after Admin is enabled again, closes it with OK.
        Ui.Answering(() => result = m_tool.ShowDialog(),
            form =>
            {
                Click("buttonOK");
                openAfterNo = !closed;
                User("Admin").Enabled = true;
                Click("buttonOK");
            },
            Ui.Message(messages, "No"));
        Assert.StartsWith("Sorry! You do not have", messages.Single());
        Assert.True(openAfterNo);
        Assert.Equal(DialogResult.OK, result);
        string users = XmlTests.Describe(m_tool.Users), groups = XmlTests.Describe(m_tool.Groups);
        // Program.Save writes both files with the comments, version and read-only flag read at
        // open.
        Program.Save(m_folder, m_tool, m_import);

        UASAdminTool again = null;
        Ui.Answering(() => again = Program.Open(m_folder, out m_import), Ui.Click("Default User"));
        Assert.Equal(users, XmlTests.Describe(again.Users));
        Assert.Equal(groups, XmlTests.Describe(again.Groups));
        // The users file's second line still holds the comment that was read from the folder.
        Assert.StartsWith("<!-- Stand-in for the controller", File.ReadAllText(Path.Combine(m_folder, "UAS_Users.xml")).Split('\n')[1]);
        Assert.Equal(new object[] { "1.0", false }, new object[] { m_import.GetUASVersion(), m_import.GetReadOnly() });
    }

    [Fact]
    public void TheStartRefusesAWrongPasswordOrADisabledUser()
    {
        var messages = new List<string>();
        UASAdminTool tool = m_tool;
        // Each refused login shows one message, and the loop in LogIn shows the login form again.
        // Two messages therefore come before Admin logs in.
        Ui.Answering(() => tool = Program.Open(m_folder, out m_import), LogIn("Admin", "wrong"), Ui.Message(messages, "OK"),
            LogIn("Operator", "operator"), Ui.Message(messages, "OK"), LogIn("Admin", "admin123"));
        Assert.Equal(2, messages.Count);
        Assert.NotNull(tool);
        // Cancel makes LogIn return false, so Program.Open returns null.
        Ui.Answering(() => tool = Program.Open(m_folder, out m_import), Ui.Click("Cancel"));
        Assert.Null(tool);
    }

    [Fact]
    public void F1AsksForHelpOnTheAdminTool()
    {
        Assert.Equal("ControllerUASAdmin", LoginFormTests.HelpTopicOnF1(m_tool));
    }

    private static System.Action<Form> LogIn(string user, string password)
    {
        return form =>
        {
            Ui.Field<ComboBox>(form, "comboBoxUserName").Text = user;
            Ui.Field<TextBox>(form, "textBoxPassWord").Text = password;
            Ui.Click("Login")(form);
        };
    }

    /// <summary>
    /// Chooses the users' and groups' import options by their number, then OK.
    /// </summary>
    private static System.Action<Form> Options(int users, int groups)
    {
        return form =>
        {
            // boxes[0] is the users box and boxes[1] the groups box, in the order the
            // ImportOptionsForm constructor adds them. A radio button's index equals its
            // ImportOptions value.
            GroupBox[] boxes = Ui.Find<GroupBox>(form).ToArray();
            ((RadioButton)boxes[0].Controls[users]).Checked = true;
            ((RadioButton)boxes[1].Controls[groups]).Checked = true;
            Ui.Click("OK")(form);
        };
    }

    /// <summary>
    /// A password as the older user files hold it.
    /// </summary>
    private static string Encrypt(string password)
    {
        // Each character gives two bytes, and byte i is combined with key byte i, so the key's 32
        // bytes cover at most 16 characters.
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(password);
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] ^= UASCommon.EncryptionKey[i];
        // The result is Base64 text, as the password attribute of the file holds it.
        return System.Convert.ToBase64String(bytes);
    }
}
