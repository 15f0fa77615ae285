using System;
using System.Drawing;
using System.Windows.Forms;
using RobotStudio.UI.Controller.UAS;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// A dialog of rows, each a control with an optional label, above OK and Cancel. OK closes it
	/// only when IsInputValid passes; a failed check keeps it open.
	/// </summary>
	public class UASInputForm : System.Windows.Forms.Form
	{
		private int m_nextTop = 12;
		private int m_width = 0;

		public UASInputForm()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Adds a row; without a label the control starts at the left edge.
		/// </summary>
		protected void AddRow(string label, Control control)
		{
			int left = 12;
			if (label != null)
			{
				Label rowLabel = new Label();
				rowLabel.Text = label;
				rowLabel.AutoSize = true;
				rowLabel.Location = new Point(left, m_nextTop + 3);
				this.Controls.Add(rowLabel);
				left = 130;
			}
			control.Location = new Point(left, m_nextTop);
			this.Controls.Add(control);
			m_nextTop = control.Bottom + 8;
			m_width = Math.Max(m_width, control.Right + 12);
		}

		/// <summary>
		/// Adds OK and Cancel below the rows and sizes the dialog around them.
		/// </summary>
		protected void AddButtons()
		{
			Button buttonCancel = new Button();
			buttonCancel.Text = UASStrings.UAS_CANCEL;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(m_width - 12 - buttonCancel.Width, m_nextTop + 4);

			Button buttonOK = new Button();
			buttonOK.Text = UASStrings.UAS_OK;
			buttonOK.Location = new Point(buttonCancel.Left - 8 - buttonOK.Width, m_nextTop + 4);
			buttonOK.Click += new EventHandler(buttonOK_Click);

			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(m_width, buttonOK.Bottom + 12);
		}

		protected virtual bool IsInputValid()
		{
			return true;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (IsInputValid())
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// True without an error; otherwise shows the error's message, named in UASStrings.
		/// </summary>
		protected static bool IsWithoutError(string error)
		{
			if (error != null)
			{
				UASAdminTool.ShowErrorMessageBox(error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when the whole name matches UASAdminTool.regularExpression; a failed match is not.
		/// </summary>
		protected static bool IsNameWellFormed(string name)
		{
			System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(name, UASAdminTool.regularExpression);
			return match.Success && match.Value == name;
		}
	}
}
