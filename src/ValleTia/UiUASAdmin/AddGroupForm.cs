/*
 * Dialog that asks for a group name. The typed name is trimmed, then checked in order against the
 * name pattern, maxStringLength and the names of the other groups, and only the first failure is
 * reported.
 */
using System.Collections;
using System.Windows.Forms;
using RobotStudio.UI.Controller.UAS;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Asks for a new group's name, or a new name for an existing group.
	/// </summary>
	public class AddGroupForm : UASInputForm
	{
		private TextBox textBoxName = new TextBox();
		private string m_oldName;
		private Hashtable m_groups;

		public AddGroupForm(bool isNew, string oldName, Hashtable groups)
		{
			m_oldName = oldName;
			m_groups = groups;

			this.Text = isNew ? UASStrings.Group : UASStrings.RenameGroup;
			textBoxName.Text = oldName;
			textBoxName.Width = 200;

			AddRow(UASStrings.Group, textBoxName);
			AddButtons();
		}

		public string GetGroupName()
		{
			return textBoxName.Text.Trim();
		}

		protected override bool IsInputValid()
		{
			string name = GetGroupName();
			string error = null;

			// Keeping the old name is allowed, so renaming a group to its own name passes the
			// clash check.
			if (!IsNameWellFormed(name))
				error = "IllegalCharacters";
			else if (name.Length > UASAdminTool.maxStringLength)
				error = "GroupNameTooLong";
			else if (name != m_oldName && m_groups.Contains(name))
				error = "NameAlreadyTaken";

			return IsWithoutError(error);
		}
	}
}
