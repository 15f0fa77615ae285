/*
 * Tests the controller login dialog through its private controls, which Ui.Field reads by
 * reflection. Each test builds a form for the same controller name, user list and validator, then
 * sets text, clicks buttons and checks DialogResult and the chosen credentials. Ui.Answering
 * closes the message box raised for non-ASCII input. The local-client test sets the static
 * RobApiSettings.AllowLocalLogin and restores it, because every form built afterwards shares that
 * setting. The F1 helper picks up the requested help topic from a trace line.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using RobotStudio.Services.RobApi;
using ValleTia.UiUASAdmin;
using Xunit;

public class LoginFormTests
{
    private static UASLoginForm Show()
    {
        // The first name in the list is the one the user box starts with, as the next test checks.
        UASLoginForm login = new UASLoginForm("IRC_1", new[] { "Admin", "Default User" }, new SpecialCharValidator());
        login.Show();
        return login;
    }

    [Fact]
    public void LoginStaysOffForEmptyOrOverlongInput()
    {
        using (UASLoginForm login = Show())
        {
            Button buttonLogin = Ui.Field<Button>(login, "buttonLogin");
            TextBox password = Ui.Field<TextBox>(login, "textBoxPassWord");
            ComboBox userName = Ui.Field<ComboBox>(login, "comboBoxUserName");
            Assert.EndsWith("IRC_1", login.Text);
            Assert.Equal("Admin", userName.Text);
            // With no password yet, the login button starts disabled.
            Assert.False(buttonLogin.Enabled);

            password.Text = "admin123";
            Assert.True(buttonLogin.Enabled);
            // Seventeen characters disable the button again, while the eight-character password
            // enables it.
            password.Text = new string('x', 17);
            Assert.False(buttonLogin.Enabled);
            password.Text = "admin123";
            // A name made only of blanks disables the button, even with an accepted password.
            userName.Text = "   ";
            Assert.False(buttonLogin.Enabled);
        }
    }

    [Fact]
    public void NonAsciiNameOrPasswordIsRefusedWithItsMessage()
    {
        using (UASLoginForm login = Show())
        {
            Ui.Field<ComboBox>(login, "comboBoxUserName").Text = "Jörg";
            Ui.Field<TextBox>(login, "textBoxPassWord").Text = "secret";
            var messages = new List<string>();
            // The message box is answered by recording its text and pressing OK; the form stays
            // open without an OK result.
            Ui.Answering(() => Ui.Field<Button>(login, "buttonLogin").PerformClick(), Ui.Message(messages, "OK"));
            Assert.StartsWith("Internal support for Non-ascii chars", messages.Single());
            Assert.NotEqual(DialogResult.OK, login.DialogResult);

            Ui.Field<ComboBox>(login, "comboBoxUserName").Text = "Admin";
            // Once the name is ASCII, the same click closes the form with OK and exposes both
            // entries.
            Ui.Field<Button>(login, "buttonLogin").PerformClick();
            Assert.Equal(DialogResult.OK, login.DialogResult);
            Assert.Equal(new[] { "Admin", "secret" }, new[] { login.UserName, login.Password });
        }
    }

    [Fact]
    public void DefaultUserLogsInWithTheDefaultAccount()
    {
        using (UASLoginForm login = Show())
        {
            // The default user button ends with Yes rather than OK and fills in fixed account
            // credentials.
            Ui.Field<Button>(login, "buttonDefaultUser").PerformClick();
            Assert.Equal(DialogResult.Yes, login.DialogResult);
            Assert.Equal(new[] { "Default User", "robotics" }, new[] { login.UserName, login.Password });
        }
    }

    [Fact]
    public void LocalClientBoxShowsWhenTheHostAllowsItAndF1AsksForHelp()
    {
        RobApiSettings.AllowLocalLogin = true;
        try
        {
            using (UASLoginForm login = Show())
            {
                Assert.True(Ui.Field<CheckBox>(login, "checkBoxLocalClient").Visible);
                Assert.Equal("ControllerLogin", HelpTopicOnF1(login));
            }
        }
        finally
        {
            // Reset in finally, so a failing assertion cannot leave local login on for the tests
            // that follow.
            RobApiSettings.AllowLocalLogin = false;
        }
        using (UASLoginForm login = Show())
        {
            Assert.False(Ui.Field<CheckBox>(login, "checkBoxLocalClient").Visible);
        }
    }

    /// <summary>
    /// Presses F1 on the form and returns the help topic the host was asked for.
    /// </summary>
    public static string HelpTopicOnF1(Form form)
    {
        TopicListener listener = new TopicListener();
        Trace.Listeners.Add(listener);
        try
        {
            // ProcessDialogKey is looked up on the form's runtime type and called with F1, as if
            // the key had been pressed.
            form.GetType().GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { Keys.F1 });
        }
        finally
        {
            // Removed in finally, so the listener does not collect trace lines written by later
            // tests.
            Trace.Listeners.Remove(listener);
        }
        return listener.Topic;
    }

    /// <summary>
    /// Keeps the text after the "Help topic: " prefix from the last matching trace line and ignores
    /// every other line.
    /// </summary>
    private class TopicListener : TraceListener
    {
        public string Topic;

        /// <summary>
        /// Nothing is kept here, because the topic only arrives through WriteLine.
        /// </summary>
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            if (message.StartsWith("Help topic: "))
                Topic = message.Substring("Help topic: ".Length);
        }
    }
}
