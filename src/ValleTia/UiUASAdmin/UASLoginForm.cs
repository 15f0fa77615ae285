/*
 * Modal login dialog that collects a user name and password for a named controller, or lets the
 * user pick a built-in default account. The constructor fills the user list and selects its first
 * entry. Every edit of either field re-runs EnableLoginButton, which enables Login only for
 * non-empty trimmed values of at most 16 characters. Login closes with OK only after the injected
 * validator accepts both values. The default-user button closes with Yes and makes UserName and
 * Password return fixed constants. Callers read UserName, Password, DefaultUser and LocalClient
 * after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Login dialog for the controller
	/// </summary>
	public class UASLoginForm : System.Windows.Forms.Form
	{
		#region Controls
		// member variables
		//
        private Label label1;
        private Label label2;
        private Button buttonDefaultUser;
        private Button buttonLogin;
        private Button buttonCancel;
        private ComboBox comboBoxUserName;
        private TextBox textBoxPassWord;
        /// <summary>
        /// Returned by UserName and Password when DefaultUser is set; the default path skips both
        /// the length check and the validator.
        /// </summary>
        internal const string DEFAULT_USER_NAME = "Default User";
        internal const string DEFAULT_USER_PASS = "robotics";
        /// <summary>
        /// Upper bound, in characters after trimming, that EnableLoginButton applies to both the
        /// user name and the password.
        /// </summary>
        private const int _maxStringLength = 16;
        private System.Windows.Forms.CheckBox checkBoxLocalClient;
        // Required designer variable.
        private System.ComponentModel.Container components = null;
		#endregion

        /// <summary>
        /// Supplied by the caller and consulted only when Login is clicked.
        /// </summary>
        private readonly SpecialCharValidator _specialCharValidator;

		#region Construction/Destruction

		/// <summary>
		/// constructor -Add special user to list
		/// </summary>
        public UASLoginForm(string ctrlName, IEnumerable<string> userNames, SpecialCharValidator specialCharValidator)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            _specialCharValidator = specialCharValidator;

            foreach (var userName in userNames)
            {
                this.comboBoxUserName.Items.Add(userName);
            }
            // Preselects the first name so the field starts filled; an empty list leaves it blank.
            if (this.comboBoxUserName.Items.Count > 0)
            {
                this.comboBoxUserName.SelectedIndex = 0;
            }
            this.Text = this.Text + ctrlName;
            // The local-client checkbox is shown only when the settings allow local login.
            // LocalClient still reads its Checked state while it is hidden.
            this.checkBoxLocalClient.Visible = RobotStudio.Services.RobApi.RobApiSettings.AllowLocalLogin;
            // Called last so the Login button's initial state reflects the preselected name and
            // the still-empty password, which leaves it disabled.
            this.EnableLoginButton();
		}

		/// <summary>
		///  Disposal of the form
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Setup the content of the login-form
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UASLoginForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonDefaultUser = new System.Windows.Forms.Button();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxUserName = new System.Windows.Forms.ComboBox();
            this.textBoxPassWord = new System.Windows.Forms.TextBox();
            this.checkBoxLocalClient = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // buttonDefaultUser
            // 
            this.buttonDefaultUser.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.buttonDefaultUser, "buttonDefaultUser");
            this.buttonDefaultUser.Name = "buttonDefaultUser";
            this.buttonDefaultUser.Click += new System.EventHandler(this.buttonDefaultUser_Click);
            // 
            // buttonLogin
            // 
            resources.ApplyResources(this.buttonLogin, "buttonLogin");
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // comboBoxUserName
            // 
            resources.ApplyResources(this.comboBoxUserName, "comboBoxUserName");
            this.comboBoxUserName.Name = "comboBoxUserName";
            this.comboBoxUserName.TextChanged += new System.EventHandler(this.comboBoxUserName_TextChanged);
            // 
            // textBoxPassWord
            // 
            resources.ApplyResources(this.textBoxPassWord, "textBoxPassWord");
            this.textBoxPassWord.Name = "textBoxPassWord";
            this.textBoxPassWord.TextChanged += new System.EventHandler(this.textBoxPassWord_TextChanged);
            // 
            // checkBoxLocalClient
            // 
            resources.ApplyResources(this.checkBoxLocalClient, "checkBoxLocalClient");
            this.checkBoxLocalClient.Name = "checkBoxLocalClient";
            this.checkBoxLocalClient.UseVisualStyleBackColor = true;
            // 
            // UASLoginForm
            // 
            this.AcceptButton = this.buttonLogin;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxLocalClient);
            this.Controls.Add(this.textBoxPassWord);
            this.Controls.Add(this.comboBoxUserName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.buttonDefaultUser);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UASLoginForm";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Overrides
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // F1 opens the controller login help topic and returns false instead of passing the
            // key on; all other keys go to the base handling.
            if (keyData == Keys.F1)
            {
                ValleTia.GUISupport.HelpServices.ShowHelp("ControllerLogin");
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
            return false;
        }
		#endregion

        #region Events

        #region Login button
        private void buttonDefaultUser_Click(object sender, System.EventArgs e)
        {
            // Set before Close so that UserName and Password already return the default
            // credentials when the caller reads them. The button's DialogResult of Yes becomes the
            // dialog result.
            DefaultUser = true;
            Close();
        }
        #endregion

        #endregion

        #region Properties
		/// <summary>
		/// Username attribute
		/// </summary>
		public string UserName
		{
			get {return (DefaultUser ? DEFAULT_USER_NAME : comboBoxUserName.Text.Trim());}
		}

		/// <summary>
		/// Password attribute
		/// </summary>
		public string Password
		{
            get { return (DefaultUser ? DEFAULT_USER_PASS : textBoxPassWord.Text.Trim()); }
		}

        public bool DefaultUser{ get; private set; }

        public bool DefaultUserEnabled { set { this.buttonDefaultUser.Enabled = value; } }
        public bool LocalClient { get { return this.checkBoxLocalClient.Checked; } }
        #endregion

        private void comboBoxUserName_TextChanged(object sender, System.EventArgs e)
        {
            this.EnableLoginButton();
        }

        private void textBoxPassWord_TextChanged(object sender, System.EventArgs e)
        {
            this.EnableLoginButton();
        }

        private void EnableLoginButton()
        {
            // Both values come trimmed from their getters, so a name of two spaces counts as empty
            // and a 17-character password disables Login.
            this.buttonLogin.Enabled = !string.IsNullOrEmpty(this.UserName) && (this.UserName.Length <= _maxStringLength)
                                        && !string.IsNullOrEmpty(this.Password) && (this.Password.Length <= _maxStringLength);
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // A failing field gets focus with its text selected and an error message, and the
            // dialog stays open. The name is checked before the password.
            if (!_specialCharValidator.IsValid(UserName))
            {
                comboBoxUserName.Focus();
                comboBoxUserName.SelectAll();
                UASAdminTool.ShowErrorMessageBox("NonASCIICharNotSupportedInPWandUserName");
                return;
            }

            if (!_specialCharValidator.IsValid(Password))
            {
                textBoxPassWord.Focus();
                textBoxPassWord.SelectAll();
                UASAdminTool.ShowErrorMessageBox("NonASCIICharNotSupportedInPWandUserName");
                return;
            }

            // Reached only when both values pass, so OK is the result the caller sees.
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
