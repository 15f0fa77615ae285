/*
 * Dialog for a user's name and password, with the password typed twice. On OK, IsInputValid runs
 * its checks in a fixed order, reports only the first one that fails and keeps the dialog open.
 */
using System.Collections;
using System.Windows.Forms;
using RobotStudio.UI.Controller.UAS;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Asks for a new user's name and password, or changes those of an existing user.
	/// </summary>
	public class NewUserForm : UASInputForm
	{
		private TextBox textBoxName = new TextBox();
		private TextBox textBoxPassword = new TextBox();
		private TextBox textBoxRetype = new TextBox();
		private string m_oldName;
		private Hashtable m_users;
		private SpecialCharValidator m_specialCharValidator;

		public NewUserForm(bool isNew, string name, string password, Hashtable users, SpecialCharValidator specialCharValidator)
		{
			m_oldName = name;
			m_users = users;
			m_specialCharValidator = specialCharValidator;

			this.Text = isNew ? UASStrings.User : UASStrings.EditUser;
			textBoxName.Text = name;
			// When a user is edited, both password boxes start filled, so pressing OK without
			// changes passes the match check.
			textBoxPassword.Text = password;
			textBoxRetype.Text = password;
			textBoxPassword.UseSystemPasswordChar = true;
			textBoxRetype.UseSystemPasswordChar = true;
			textBoxName.Width = textBoxPassword.Width = textBoxRetype.Width = 200;

			AddRow(UASStrings.User, textBoxName);
			AddRow("Password", textBoxPassword);
			AddRow("Retype password", textBoxRetype);
			AddButtons();
		}

		public string GetUserName()
		{
			// The name is trimmed, so leading and trailing spaces never reach the checks or the
			// stored name; the password is taken exactly as typed.
			return textBoxName.Text.Trim();
		}

		public string GetPassword()
		{
			return textBoxPassword.Text;
		}

		protected override bool IsInputValid()
		{
			string name = GetUserName();
			string password = GetPassword();
			string error = null;

			// The name pattern is checked before the ASCII test, so "Cärl" passes the first and
			// fails the second, as the tests show. The clash check skips the user's own old name.
			if (!IsNameWellFormed(name))
				error = "IllegalCharacters";
			else if (name.Length > UASAdminTool.maxStringLength)
				error = "UserNameTooLong";
			else if (!m_specialCharValidator.IsValid(name) || !m_specialCharValidator.IsValid(password))
				error = "NonASCIICharNotSupportedInPWandUserName";
			else if (name != m_oldName && m_users.Contains(name))
				error = "NameAlreadyTaken";
			else if (password.Length > UASAdminTool.maxStringLength)
				error = "PasswordTooLong";
			else if (password != textBoxRetype.Text)
				error = "PasswordsDidNotMatch";

			return IsWithoutError(error);
		}
	}
}
