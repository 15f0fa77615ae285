/*
 * Loads the controller folder's XML files through XmlImport and checks the objects it builds. One
 * test reads the grants definition, its resource texts and the application grants, with their
 * types, ranges, value lists and versions. Another changes one detail in each file and expects the
 * loader to return null. A third checks UASValidator.CheckUASAdmin against an enabled user whose
 * group holds UAS_ADMINISTRATION, turning off one condition at a time.
 */
using System.Collections;
using System.IO;
using System.Linq;
using ValleTia.UiUASAdmin;
using Xunit;

public class XmlTests
{
    private static string Read(string file)
    {
        // The files are read in place from Ui.Controller, not copied, because these tests only
        // read them.
        return File.ReadAllText(Path.Combine(Ui.Controller, file));
    }

    [Fact]
    public void GrantsDefinitionAndApplicationGrantsLoadFromXml()
    {
        XmlImport import = new XmlImport();
        // GetResourceIDs below turns a grant key into title and description resource IDs, and the
        // title ID maps to display text through the texts file.
        UASGrantsDefinition grants = import.LoadGrantsDefinition(Read("UAS_Grants.xml"), Read("UAS_ApplicationGrants.xml"));

        // Passing false gives the two-part form "5.07"; the call without the argument further down
        // gives three parts, as in "6.02.00".
        Assert.Equal("5.07", grants.BuiltinGrantsRoot.GetGrant("UAS_ADMINISTRATION").StartVersion.GetVersionString(false));
        string title, description;
        Assert.True(grants.GetResourceIDs("WELD_MODE", out title, out description));
        Assert.Equal("Weld mode", import.LoadCustomAppGrantsText(Read("UAS_ApplicationGrantsText.xml")).GetText(title));

        Hashtable appGrants = import.LoadCustomAppGrants(Read("UAS_ApplicationGrants.xml"), grants);
        // The custom grants are stored under the empty-string key; their items are keyed by grant
        // key, so each can be checked by name.
        var items = ((CustomApplicationGrant)appGrants[""]).CustomAppGrantItems.Cast<CustomApplicationGrantItem>().ToDictionary(i => i.Key);
        Assert.Equal(new[] { "UAS_JOG_ALLOWED", "UAS_SPEED_OVERRIDE_MAX", "UAS_ACCESS_LEVEL", "WELD_EDIT_SCHEDULES", "WELD_MAX_CURRENT", "WELD_MODE" }, items.Keys);
        Assert.Equal("typeInteger", items["WELD_MAX_CURRENT"].Valuetype);
        // Integer grants keep their range as text, here 50 to 400.
        Assert.Equal(new[] { "50", "400" }, new[] { items["WELD_MAX_CURRENT"].MinValue, items["WELD_MAX_CURRENT"].MaxValue });
        Assert.Equal(new[] { "Manual", "Semi", "Auto" }, items["WELD_MODE"].TypeList.Cast<string>());
        Assert.Equal("6.02.00", items["WELD_MODE"].StartVersion.GetVersionString());
    }

    [Fact]
    public void FilesOutsideTheSchemasAreRefused()
    {
        XmlImport import = new XmlImport();
        // Each case changes one detail: a token in the grants file, an enabled value other than
        // "true", a renamed root element, a token in the users file, and an unclosed element. Each
        // load returns null rather than a partial result.
        Assert.Null(import.LoadGrantsDefinition(Read("UAS_Grants.xml").Replace("dravevio", "other"), null));
        Assert.Null(import.LoadUsers(Read("UAS_Users.xml").Replace("enabled=\"true\"", "enabled=\"yes\""), true));
        Assert.Null(import.LoadGroups(Read("UAS_Groups.xml").Replace("<GroupList>", "<Groups>").Replace("</GroupList>", "</Groups>"), true));
        Assert.Null(import.LoadUsers(Read("UAS_Users.xml").Replace("dravevio", "other"), true));
        Assert.Null(import.LoadCustomAppGrantsText("<UASResources"));
    }

    [Fact]
    public void CheckUASAdminNeedsAnEnabledUserInAGroupWithTheGrant()
    {
        XmlImport import = new XmlImport();
        Hashtable users = import.LoadUsers(Read("UAS_Users.xml"), true);
        Hashtable groups = import.LoadGroups(Read("UAS_Groups.xml"), true);
        Assert.True(UASValidator.CheckUASAdmin(users, groups));

        ((User)users["Admin"]).Enabled = false;
        Assert.False(UASValidator.CheckUASAdmin(users, groups));

        ((User)users["Admin"]).Enabled = true;
        ((Group)groups["Administrators"]).Grants.Remove("UAS_ADMINISTRATION");
        Assert.False(UASValidator.CheckUASAdmin(users, groups));
    }

    /// <summary>
    /// Users or groups as sorted text, to compare two tables.
    /// </summary>
    public static string Describe(Hashtable table)
    {
        // Each entry becomes one line of "|"-separated fields with its inner lists sorted, and the
        // lines are sorted too, so Hashtable order does not matter.
        return string.Join("\n", table.Values.Cast<object>().Select(entry =>
        {
            User user = entry as User;
            if (user != null)
                return user.Name + "|" + user.Password + "|" + user.Enabled + "|" + string.Join(",", user.Groups.Cast<string>().OrderBy(g => g));
            // Any entry that is not a User is cast to Group, so a table holding another type
            // throws InvalidCastException.
            Group group = (Group)entry;
            return group.Name + "|" + string.Join(",", group.Grants.Cast<string>().OrderBy(g => g)) + "|"
                + string.Join(",", group.ApplicationGrants.Values.Cast<ApplicationGrant>().Select(a => a.Key + "=" + a.Value).OrderBy(a => a));
        }).OrderBy(line => line));
    }
}
