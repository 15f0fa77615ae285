// Stand-in for the host program's shell UI (the host is not rebuilt): help, file dialogs over the
// WinForms ones, message dialogs, a dialog frame around a control, and a password box.
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ValleTia.GUISupport
{
    /// <summary>
    /// The host opens its help on a topic; this stand-in has no help pages and only traces the topic.
    /// </summary>
    public static class HelpServices
    {
        public static void ShowHelp(string topic)
        {
            Trace.WriteLine("Help topic: " + topic);
        }
    }

    public class ShellOpenFileDialog
    {
        protected FileDialog m_dialog;

        public ShellOpenFileDialog() : this(new OpenFileDialog())
        {
        }

        protected ShellOpenFileDialog(FileDialog dialog)
        {
            m_dialog = dialog;
        }

        public string Title
        {
            get { return m_dialog.Title; }
            set { m_dialog.Title = value; }
        }

        public string InitialDirectory
        {
            get { return m_dialog.InitialDirectory; }
            set { m_dialog.InitialDirectory = value; }
        }

        public string FileName
        {
            get { return m_dialog.FileName; }
        }

        /// <summary>
        /// The host lists the folder among the dialog's places; the WinForms dialog has no such list.
        /// </summary>
        public void AddPlaces(string folder)
        {
        }

        public void SetFilter(string filter)
        {
            m_dialog.Filter = filter;
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return m_dialog.ShowDialog(owner);
        }
    }

    public class ShellSaveFileDialog : ShellOpenFileDialog
    {
        public ShellSaveFileDialog() : base(new SaveFileDialog())
        {
        }

        public string DefaultExt
        {
            get { return m_dialog.DefaultExt; }
            set { m_dialog.DefaultExt = value; }
        }

        public string DefaultFileName
        {
            get { return m_dialog.FileName; }
            set { m_dialog.FileName = value; }
        }
    }

    public static class ShellTaskDialog
    {
        public static DialogResult ShowQuestionYesNo(string question)
        {
            return MessageBox.Show(question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Shows a control in a modal dialog with OK and Cancel.
    /// </summary>
    public static class DialogBox
    {
        public static DialogResult Show(IWin32Window owner, Control control, string title)
        {
            using (Form form = new Form())
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(control.Width - 150, control.Height + 16) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(control.Width - 70, control.Height + 16) };
                control.Location = new Point(8, 8);
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(control.Width + 16, control.Height + 48);
                form.Controls.AddRange(new Control[] { control, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(owner);
            }
        }
    }

    public class PasswordControl : UserControl
    {
        private readonly TextBox m_textBox = new TextBox();

        public PasswordControl(string password, bool readOnly)
        {
            m_textBox.UseSystemPasswordChar = true;
            m_textBox.Text = password;
            m_textBox.ReadOnly = readOnly;
            m_textBox.Width = 220;
            Controls.Add(m_textBox);
            Size = new Size(220, m_textBox.Height);
        }

        public string Password
        {
            get { return m_textBox.Text; }
        }
    }
}
