/*
 * Dialog with two boxes of three radio buttons, one box for users and one for groups. Each
 * button's Tag holds its ImportOptions value, and the Users and Groups properties read the checked
 * button back once the dialog is closed.
 */
using System.Drawing;
using System.Windows.Forms;
using RobotStudio.UI.Controller.UAS;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Asks how imported users and groups join the existing ones.
	/// </summary>
	public class ImportOptionsForm : UASInputForm
	{
		/// <summary>
		/// The order of these values must match the order of the texts in CreateOptionBox, because
		/// a button's index is cast to its option.
		/// </summary>
		public enum ImportOptions
		{
			DeleteExisting,
			ImportAndReplaceDuplicates,
			ImportButDontReplaceDuplicates
		}

		private GroupBox groupBoxUsers;
		private GroupBox groupBoxGroups;

		public ImportOptionsForm()
		{
			// Ampersands are stripped so that a menu mnemonic in this string does not show in the
			// title bar.
			this.Text = UASStrings.UAS_IMPORTOPTIONS.Replace("&", string.Empty);

			groupBoxUsers = CreateOptionBox(UASStrings.UAS_USERS, UASStrings.IMPORT_USERS_REPLACE_DUPS, UASStrings.IMPORT_USERS_DONT_REPLACE_DUPS);
			groupBoxGroups = CreateOptionBox(UASStrings.UAS_GROUPS, UASStrings.IMPORT_GROUPS_REPLACE_DUPS, UASStrings.IMPORT_GROUPS_DONT_REPLACE_DUPS);
			AddRow(null, groupBoxUsers);
			AddRow(null, groupBoxGroups);
			AddButtons();
		}

		public ImportOptions Users
		{
			get { return GetCheckedOption(groupBoxUsers); }
		}

		public ImportOptions Groups
		{
			get { return GetCheckedOption(groupBoxGroups); }
		}

		/// <summary>
		/// One radio button an option, in the order of ImportOptions; the first is checked.
		/// </summary>
		private static GroupBox CreateOptionBox(string title, string replaceText, string dontReplaceText)
		{
			GroupBox box = new GroupBox();
			box.Text = title;
			box.Size = new Size(480, 104);
			string[] texts = { UASStrings.IMPORT_DELETEEXISTING, replaceText, dontReplaceText };
			for (int i = 0; i < texts.Length; i++)
			{
				RadioButton option = new RadioButton();
				option.Text = texts[i];
				option.Tag = (ImportOptions)i;
				option.Checked = i == 0;
				// Rows are 26 pixels apart, so the buttons sit at 20, 46 and 72 and fit inside the
				// box's 104-pixel height.
				option.Location = new Point(12, 20 + 26 * i);
				option.Size = new Size(460, 24);
				box.Controls.Add(option);
			}
			return box;
		}

		private static ImportOptions GetCheckedOption(GroupBox box)
		{
			foreach (RadioButton option in box.Controls)
			{
				if (option.Checked)
					return (ImportOptions)option.Tag;
			}
			// This is reached only when no button is checked, because the first button of each box
			// starts checked.
			return ImportOptions.DeleteExisting;
		}
	}
}
