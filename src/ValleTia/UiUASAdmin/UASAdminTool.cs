/*
 * Implements a modal editor for user and group access tables that are passed in as hashtables
 * keyed by name and then edited through list views and two property-list controls. Selecting a row
 * in the users or groups list sets m_currentUser or m_currentGroup. The Update* methods read that
 * shared state to rebuild the detail views, and each checkbox or value edit writes straight into
 * the selected User or Group. After every edit, PopulateGrantsOverviewList and
 * GetCombinedGrantsForUser run again so the overview tab and the user's combined grants stay
 * current. Import and export move both tables through files, and the Load handler makes sure a
 * default user and group exist. The OK handler checks administrator rights and copies edited
 * custom grant values back before closing, and callers read the results through Users and Groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using RobotStudio.API.Internal;
using RobotStudio.UI.Controller.UAS;
using ValleTia.GUISupport;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// The constructor only stores references and wires up events. The tables are first checked and
	/// shown when the form's Load event runs UASAdminTool_Load, so the form must be shown before
	/// its lists have content.
	/// </summary>
	public class UASAdminTool : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		// flag if Default User or Group has been changed
		private bool _defaultUserGroupModified = false;

		private System.Windows.Forms.TabPage tabUsers;
		private System.Windows.Forms.TabPage tabGroups;
		private System.Windows.Forms.Button buttonEditUser;
		private System.Windows.Forms.Button buttonRemoveUser;
		private System.Windows.Forms.TabPage tabGrantsOverview;
		private ListViewEx.ListViewEx listViewUsers;
		private System.Windows.Forms.Button buttonAddNewUser;
		private System.Windows.Forms.Button buttonRemoveGroup;
		private System.Windows.Forms.Button buttonRenameGroup;
		private System.Windows.Forms.Button buttonAddNewGroup;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ListView listViewGrantsOverview;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Returns whatever table the form holds now. After an import with the delete-existing
		/// option, this is the imported Hashtable rather than the one given to the constructor, so
		/// callers should read the result here once the dialog closes.
		/// </summary>
		public System.Collections.Hashtable Groups
		{
			get
			{
				return this._groups;
			}
		}

		/// <summary>
		/// Like Groups, this can be a different table object after an import that replaces all
		/// users.
		/// </summary>
		public System.Collections.Hashtable Users
		{
			get
			{
				return this._users;
			}
		}

		/// <summary>
		/// Keys are user names and values are User objects. The default user's key is put back by
		/// Load and by every import path when it is missing.
		/// </summary>
		private System.Collections.Hashtable _users;
		/// <summary>
		/// Keys are group names and values are Group objects. Renames and user edits remove the old
		/// key and then add the entry under the new one.
		/// </summary>
		private System.Collections.Hashtable _groups;
		/// <summary>
		/// Values are CustomApplicationGrant objects whose items have their Value fields rewritten
		/// whenever a group is shown or its values are written back. This field may be null, and
		/// each method that reads it checks for that first.
		/// </summary>
		private System.Collections.Hashtable m_htCustAppGrants;

		private System.Windows.Forms.TabControl tabControl;
		private PropListCtrl userPropCtrl1;
		private PropListCtrl grantsPropCtrl1;
		/// <summary>
		/// This default instance is replaced by the constructor argument. Several methods read
		/// BuiltinGrantsRoot from it without a null check.
		/// </summary>
		UASGrantsDefinition m_uasGrantsDefinition = new UASGrantsDefinition();

		/// <summary>
		/// These are display texts looked up by GenerateGrantListItem. Either one may be null, in
		/// which case that method falls back to the other one or to the grant name.
		/// </summary>
		private UASResources m_uasGrantsText;
		private UASResources m_uasCustGrantsText;

		public const int maxStringLength = 16;
		/// <summary>
		/// When false, EnableOrDisableGroupControls keeps the rename and remove buttons disabled
		/// whatever is selected.
		/// </summary>
		private bool m_groupsEditable = true;

        /// <summary>
        /// These are set only by the selection handlers of the two lists. Null means no row is
        /// selected, and the detail views are then left empty.
        /// </summary>
        private User m_currentUser = null;
        private Group m_currentGroup = null;
        /// <summary>
        /// Shown in the window title and written into the comment of exported files.
        /// </summary>
        private string m_ctrlName;

        // UserGroupID regular expressions
        public const string regularExpression = @"\w+[\w\s]*";

        /// <summary>
        /// Entries under these keys get special handling: their edit, rename and remove buttons are
        /// disabled, and removing their memberships or grants needs confirmation.
        /// </summary>
        private const string m_defaultUserName = "Default User";
        private const string m_defaultGroupName = "Default Group";

        // users and groups limitation
        private const int m_maxUserCount = 100;
        /// <summary>
        /// Checked before a single add and again for each new name during an import merge.
        /// </summary>
        private const int m_maxGroupCount = 20;

        private System.Windows.Forms.ListView groupsList;
        private System.Windows.Forms.ColumnHeader columnHeader6;

		/// <summary>
		/// There is one toggle per list rather than per column. The designer sets each list to
		/// ascending, so the first header click sorts descending.
		/// </summary>
		private SortOrder sortOrderlistViewUsers = SortOrder.Ascending;
		private SortOrder sortOrderGroupsList = SortOrder.Ascending;
		private SortOrder sortOrderlistViewGrantsOverview = SortOrder.Ascending;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
		private Label label1;
        private Label label2;
		private Label labelGroupsEditable;
		/// <summary>
		/// Created in code rather than in the designer. Index 0 is Activated and index 1 is
		/// Deactivated, and listViewUsers_SubItemEndEditing depends on that order.
		/// </summary>
		private ComboBox userActivatedComboBox;
		/// <summary>
		/// When false, StartEditUserItem never opens the activation editor for an enabled default
		/// user.
		/// </summary>
		private bool _canDisableDefaultUser;
		private SpecialCharValidator _specialCharValidator;

		public UASAdminTool(string ctrlName, Hashtable users, Hashtable groups, Hashtable custappgrants, UASGrantsDefinition grantsDefinition, UASResources grantstext, UASResources custgrantstext, 
			bool groupsReadOnly, bool canDisableDefaultUser, SpecialCharValidator specialCharValidator)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this._canDisableDefaultUser = canDisableDefaultUser;
			this._specialCharValidator = specialCharValidator;
			// The editor combo box stays hidden until StartEditUserItem passes it to
			// listViewUsers.StartEditing.
			userActivatedComboBox = new ComboBox();
			userActivatedComboBox.Items.Add(UASStrings.Activated);
			userActivatedComboBox.Items.Add(UASStrings.Deactivated);
			userActivatedComboBox.Visible = false;

			// DropDownList allows only the two listed states to be chosen, with no free text.
			userActivatedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			// The combo box is hosted on the form itself rather than inside the list.
			Controls.Add(userActivatedComboBox);

			// ListViewEx raises these events for single cells. Only column 1, the activation
			// state, is handled.
			this.listViewUsers.SubItemClicked += new ListViewEx.SubItemEventHandler(this.listViewUsers_SubItemClicked);
			this.listViewUsers.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(this.listViewUsers_SubItemEndEditing);

			// Any exception in this block is caught and discarded, so the form is still built even
			// if later setup steps did not run.
			try
			{
                m_ctrlName = ctrlName;
	            this.Text = UASStrings.ComponentName + " - " + m_ctrlName;

				this._users = users;
				this._groups = groups;
				this.m_htCustAppGrants = custappgrants;
				m_uasGrantsDefinition = grantsDefinition;
				m_uasGrantsText = grantstext;
				m_uasCustGrantsText = custgrantstext;

				// Nothing is selected yet, so the edit, remove and rename buttons start disabled.
				EnableOrDisableUserButtons(false);
				EnableOrDisableGroupControls(false);

                m_groupsEditable = !groupsReadOnly;
				
                // The label text is set only when groups are read-only.
                if (!m_groupsEditable)
                {
                    labelGroupsEditable.Text = UASStrings.EditableGroups;
                }


				// userPropCtrl1 switches between two views. The primary view is the user's
				// checkable group memberships, and the secondary view is the user's combined
				// grants, whose checkboxes are hidden further below.
				userPropCtrl1.AddComboBoxItem(UASStrings.UsersGroups);
				userPropCtrl1.AddComboBoxItem(UASStrings.UsersGrants);
				
				grantsPropCtrl1.AddComboBoxItem(UASStrings.ControllerGrants);
				grantsPropCtrl1.AddComboBoxItem(UASStrings.ApplicationGrants);
				
				// Making the secondary view editable lets custom grant values be changed, which
				// raises SecondaryListViewValueChanged.
				grantsPropCtrl1.EnableSecondaryListViewEditing(true);

				grantsPropCtrl1.AddColumnToPrimaryListView();
				grantsPropCtrl1.AddColumnToSecondaryListView();

				// UpdateGroupGrantsTable unhooks and re-hooks the two grantsPropCtrl1 check
				// handlers each time it rebuilds, so a handler added here must follow the same
				// pattern.
				grantsPropCtrl1.PrimaryListViewIndexChecked += new PropListCheckEventHandler(grantsPropCtrl1_PrimaryListViewIndexChecked);
				grantsPropCtrl1.SecondaryListViewIndexChecked += new PropListCheckEventHandler(grantsPropCtrl1_SecondaryListViewIndexChecked);
				userPropCtrl1.PrimaryListViewIndexChecked += new PropListCheckEventHandler(userPropCtrl1_PrimaryListViewIndexChecked);

				userPropCtrl1.ShowCheckBoxes(PropListCtrl.PropView.SecondaryListView, false);
				grantsPropCtrl1.SecondaryListViewIndexChanged += new PropListEventHandler(grantsPropCtrl1_SecondaryListViewIndexChanged);
				grantsPropCtrl1.SecondaryListViewValueChanged += new PropListEventHandler(grantsPropCtrl1_SecondaryListViewValueChanged);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Used by import when the user table is to be replaced. A null table throws, which
		/// ImportButton_Click catches and reports. The selection is cleared because the old User
		/// object may no longer be in the table.
		/// </summary>
		private void LoadNewUsers(Hashtable newUsers)
		{
			if (newUsers == null)
			{
				throw new Exception();
			}
			this._users = newUsers;

			if (!this._users.Contains(m_defaultUserName))
			{
				CreateDefaultUser();
			}

            this.m_currentUser = null;
            UpdateUserTable(null);
		}

		/// <summary>
		/// Replaces the group table and refreshes the user's group checklist, the groups list and
		/// the overview. m_currentGroup is left as it was.
		/// </summary>
		private void LoadNewGroups(Hashtable newGroups)
		{
			if (newGroups == null)
			{
				throw new Exception();
			}
			this._groups = newGroups;

			UpdateUserGroupTable();
			UpdateGroupTable();
			PopulateGrantsOverviewList();
		}

		// Merge users from import
		private void MergeNewUsers(Hashtable newUsers, bool replace)
		{
			if (newUsers == null)
			{
				throw new Exception();
			}

            MergeUserHashtables(ref this._users, newUsers, replace);

			if (!this._users.Contains(m_defaultUserName))
			{
				CreateDefaultUser();
			}

            this.m_currentUser = null;
            UpdateUserTable(null);
		}

		// Merge groups from import
		private void MergeNewGroups(Hashtable newGroups, bool replace)
		{
			if (newGroups == null)
			{
				throw new Exception();
			}

			MergeGroupHashtables(ref this._groups, newGroups, replace);

			UpdateUserGroupTable();
			UpdateGroupTable();
			PopulateGrantsOverviewList();
		}

		// table1 += table2
		private void MergeUserHashtables(ref Hashtable table1, Hashtable table2, bool replace)
		{
			int i = 0;
			foreach (User user in table2.Values)
			{
				++i;
				if (table1.Contains(user.Name))
				{
					if (replace)
					{
						table1.Remove(user.Name);
						table1.Add(user.Name, user);
					}
				}
				else
				{
					if (table1.Count == m_maxUserCount)
					{
						// i counts the user being handled, so this is the number of entries from
						// it on. Example: 10 imported users, cap reached on the 4th gives 7 in the
						// message.
						int unadded = table2.Count - i + 1;
						string message = string.Format(UASStrings.IMPORT_MAXUSERS, Convert.ToString(m_maxUserCount), Convert.ToString(unadded));
						MessageBox.Show(message, AppConfiguration.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					}
					else
					{
						table1.Add(user.Name, user);
					}
				}
			}
		}


		// table1 += table2
		private void MergeGroupHashtables(ref Hashtable table1, Hashtable table2, bool replace)
		{
			int i = 0;
			foreach (Group group in table2.Values)
			{
				++i;
				if (table1.Contains(group.Name))
				{
						if (replace)
						{
							table1.Remove(group.Name);
							table1.Add(group.Name, group);
						}
				}
				else
				{
					if (table1.Count == m_maxGroupCount)
					{
						int unadded = table2.Count - i + 1;
						string message = string.Format(UASStrings.IMPORT_MAXGROUPS, Convert.ToString(m_maxGroupCount), Convert.ToString(unadded));
						MessageBox.Show(message, AppConfiguration.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					}
					else
					{
						table1.Add(group.Name, group);
					}
				}
			}
		}

		/// <summary>
		/// Decides from m_currentUser, not from the row passed in, whether the activation editor
		/// may open. An enabled default user can be edited only if disabling it is allowed and at
		/// least one other user exists. For example, with 1 user the count is below 2, so the
		/// method returns.
		/// </summary>
		private void StartEditUserItem(ListViewItem listViewItem, int subItem)
		{
			// disable the combobox if the default user is enabled and its the only user
			// or default user is enabled and it not supposed to be disabled
			if (m_currentUser != null && m_currentUser.Name == m_defaultUserName && m_currentUser.Enabled)
			{
				if (!this._canDisableDefaultUser)
				{
					return;
				}
				else
				{
					if (this._users.Count < 2)
					{
						return;
					}
				}
			}
			listViewUsers.StartEditing(userActivatedComboBox, listViewItem, subItem);
		}


        // if selectuser is not null, that user will be selected
		private void UpdateUserTable(User selectUser)
		{
			listViewUsers.Items.Clear();
			ListViewItem lvItem;
			foreach (User user in this._users.Values)
			{
				lvItem = new ListViewItem(user.Name);
				lvItem.SubItems.Add(user.Enabled ? UASStrings.Activated : UASStrings.Deactivated);

				this.listViewUsers.Items.Add(lvItem);

				if(selectUser != null && user.Name == selectUser.Name)
				{
					lvItem.Selected = true;
				}
			}
		}

		/// <summary>
		/// Shows one row per known group, checked when the current user is a member. It stays empty
		/// when no user is selected.
		/// </summary>
		private void UpdateUserGroupTable()
		{
			userPropCtrl1.ClearListViewItems(PropListCtrl.PropView.PrimaryListView);

			if (m_currentUser != null)
			{
				foreach (Group group in this._groups.Values)
				{
					PropListItem list_item = new PropListItem(group.Name, string.Empty, string.Empty, string.Empty, string.Empty);

					CheckState check_state = (m_currentUser.Groups.Contains(group.Name)) ? CheckState.Checked : CheckState.Unchecked;
					userPropCtrl1.AddListItem(PropListCtrl.PropView.PrimaryListView, list_item, check_state);
				}

				// Memberships naming a group that is not in _groups get an extra checked row with
				// a problem note, so they can still be seen and unchecked.
				foreach (string currentGroupName in m_currentUser.Groups)
				{
					if (!this._groups.Contains(currentGroupName))
					{
						PropListItem lvi = new PropListItem(currentGroupName, "Problem: This group doesn't appear to exist on the controller.", string.Empty, string.Empty, string.Empty, false, null);
						userPropCtrl1.AddListItem(PropListCtrl.PropView.PrimaryListView, lvi, CheckState.Checked);
					}
				}
			}
		}


		/// <summary>
		/// Rebuilds the groups list from the table keys, which drops the current selection in that
		/// list.
		/// </summary>
		private void UpdateGroupTable()
		{
			this.groupsList.Items.Clear();
			foreach (Group group in this._groups.Values)
			{
				this.groupsList.Items.Add(group.Name);
			}
		}

		// update group table cusom application grants hash table values
		private void UpdateCustomAppGrantsHashTable()
		{
			if (null == m_htCustAppGrants)
				return;
			
			foreach (ListViewItem lvi in grantsPropCtrl1.ListViewItems)
			{
				PropListItem item = (PropListItem)lvi.Tag;

				foreach (CustomApplicationGrant custAppGrant in m_htCustAppGrants.Values)
				{
					foreach (CustomApplicationGrantItem custAppItem in custAppGrant.CustomAppGrantItems)
					{
						if ((custAppItem.Key == item.Text) && (item.OptValue != null))
						{
							custAppItem.Value = item.OptValue.ToString();
						}
					}
				}
			}
		}

		// convert group's previously unsupported custom application grants that now are supported by the controller
		private void UpdateCurrentGroupHashTable()
		{
			// Only names that are not built-in grants are checked. The grants control reports them
			// as unchecked when they are supported, and those names are removed from the group.
			if (null == m_currentGroup)
				return;

			ArrayList tmpDelList = new ArrayList();
			foreach (string name in m_currentGroup.Grants)
			{
				if (null == m_uasGrantsDefinition.BuiltinGrantsRoot.GetGrant(name))
				{
					PropListItem item = GenerateGrantListItem(name);

					// not checked == supported
					if (grantsPropCtrl1.isCheckedItem(item) == false)
					{
						tmpDelList.Add(name);
					}
				}
			}

			// Removal happens in a second loop because the Grants ArrayList cannot be changed
			// while the foreach above is enumerating it.
			for (int i = 0; i < tmpDelList.Count; i++)
			{
				m_currentGroup.Grants.RemoveAt(m_currentGroup.Grants.IndexOf(tmpDelList[i]));
			}
		}


		/// <summary>
		/// Rebuilds the selected group's grant views, with built-in grants in the primary view and
		/// custom application grant items in the secondary view. The check handlers are unhooked
		/// while rows are added with their stored states, so any check events raised during filling
		/// do not edit the group.
		/// </summary>
		private void UpdateGroupGrantsTable()
		{
			grantsPropCtrl1.ClearListViewItems(PropListCtrl.PropView.PrimaryListView);
			grantsPropCtrl1.ClearListViewItems(PropListCtrl.PropView.SecondaryListView);

			// unhook
			grantsPropCtrl1.PrimaryListViewIndexChecked -= new PropListCheckEventHandler(grantsPropCtrl1_PrimaryListViewIndexChecked);
			grantsPropCtrl1.SecondaryListViewIndexChecked -= new PropListCheckEventHandler(grantsPropCtrl1_SecondaryListViewIndexChecked);

			// With no current group, both views stay cleared.
			if (m_currentGroup != null)
			{
				if (m_uasGrantsDefinition.BuiltinGrantsRoot.BuiltinGrants != null)
				{
					foreach (UASGrant grant in m_uasGrantsDefinition.BuiltinGrantsRoot.BuiltinGrants)
					{
						// A built-in grant is checked when its name is in the group's Grants list.
						CheckState check_state = (m_currentGroup.Grants.Contains(grant.name)) ? CheckState.Checked : CheckState.Unchecked;
						PropListItem list_item = GenerateGrantListItem(grant.name);
						grantsPropCtrl1.AddListItem(PropListCtrl.PropView.PrimaryListView, list_item, check_state);
					}
				}
				if (m_htCustAppGrants != null)
				{
					foreach (CustomApplicationGrant grant in m_htCustAppGrants.Values)
					{
						foreach (CustomApplicationGrantItem appItem in grant.CustomAppGrantItems)
						{
							// A custom item is checked when its Key is a key in the group's
							// ApplicationGrants table.
							CheckState check_state = (m_currentGroup.ApplicationGrants.Contains(appItem.Key)) ? CheckState.Checked : CheckState.Unchecked;
							ListViewItem lvSubItem = new ListViewItem(appItem.Key);

							// The shared custom item's Value is reset and then set from the
							// group's matching ApplicationGrant, if any. This leaves the custom
							// grants table holding the values of the group shown now.
							if (m_currentGroup.ApplicationGrants.Values == null)
							{
								appItem.Value = string.Empty;
							}
							else
							{
								appItem.Value = string.Empty;

								foreach (ApplicationGrant aGrant in m_currentGroup.ApplicationGrants.Values)
								{
									if (aGrant.Key == appItem.Key)
									{
										lvSubItem.SubItems.Add(aGrant.Value);
										appItem.Value = aGrant.Value;
										break;
									}
								}
							}

							PropListItem list_item = GenerateGrantListItem(appItem.Key);
							if (list_item != null)
							{
								// Copies the value type, allowed list, current value and range
								// onto the row so the secondary view can edit the value within
								// those limits.
								list_item.TypeList = appItem.TypeList;
								list_item.OptValueType = appItem.Valuetype.ToString();
								list_item.OptValue = appItem.Value;
								list_item.MinValue = appItem.MinValue;
								list_item.MaxValue = appItem.MaxValue;

								grantsPropCtrl1.AddListItem(PropListCtrl.PropView.SecondaryListView, list_item, check_state);
							}
							else
							{
								PropListItem item = new PropListItem(appItem.Key, grant.ResourceID, appItem.Key, appItem.Value, appItem.Valuetype.ToString(), true, appItem.TypeList);
								item.MinValue = appItem.MinValue;
								item.MaxValue = appItem.MaxValue;

								grantsPropCtrl1.AddListItem(PropListCtrl.PropView.SecondaryListView, item, check_state);
							}

						}
					}
				}

				// Names in the group's Grants that are neither built-in grants nor top-level keys
				// of the custom grants table are listed checked and marked as not supported. This
				// step runs only when a custom grants table exists.
				foreach (string currentGrantName in m_currentGroup.Grants)
				{
					if (null == m_uasGrantsDefinition.BuiltinGrantsRoot.GetGrant(currentGrantName) && m_htCustAppGrants != null && !m_htCustAppGrants.Contains(currentGrantName))
					{
						PropListItem list_item = new PropListItem(currentGrantName, UASStrings.GrantNotSupported, currentGrantName, string.Empty, string.Empty, false, null);
						grantsPropCtrl1.AddListItem(PropListCtrl.PropView.PrimaryListView, list_item, CheckState.Checked);
					}
				}
			}

			// hook
			grantsPropCtrl1.PrimaryListViewIndexChecked += new PropListCheckEventHandler(grantsPropCtrl1_PrimaryListViewIndexChecked);
			grantsPropCtrl1.SecondaryListViewIndexChecked += new PropListCheckEventHandler(grantsPropCtrl1_SecondaryListViewIndexChecked);
		}


		/// <summary>
		/// Builds one overview row for each built-in grant and each custom grant item. Each row
		/// holds the display text, a "start - end" version range with an empty end when none is
		/// set, and the groups holding the grant. For example, a grant starting at one version with
		/// no end shows as "&lt;start&gt; - ".
		/// </summary>
		private void PopulateGrantsOverviewList()
		{
			this.listViewGrantsOverview.Items.Clear();

			if (m_uasGrantsDefinition.BuiltinGrantsRoot.BuiltinGrants != null)
			{
				foreach (UASGrant grant in m_uasGrantsDefinition.BuiltinGrantsRoot.BuiltinGrants)
				{
					PropListItem list_item = GenerateGrantListItem(grant.name);
					ListViewItem lvi = new ListViewItem(list_item.Text);
					// Built-in grants always format their start version, but their end version
					// only when it is set.
					string startToEnd = grant.StartVersion.GetVersionString(false) + " - " + (grant.EndVersion != null ? grant.EndVersion.GetVersionString(false) : string.Empty);
					lvi.SubItems.Add(startToEnd);

					string groups = GetGroupsThatBelongToThisGrant(grant.name);
					lvi.SubItems.Add(groups);

					this.listViewGrantsOverview.Items.Add(lvi);
					// The tooltip repeats the row text so long names can still be read.
					lvi.ToolTipText = lvi.Text;
				}
			}

			if (m_htCustAppGrants != null)
			{
				foreach (CustomApplicationGrant grant in m_htCustAppGrants.Values)
				{
					foreach (CustomApplicationGrantItem item in grant.CustomAppGrantItems)
					{
						PropListItem list_item = GenerateGrantListItem(item.Key);
                        list_item.OptValueType = item.Valuetype.ToString();
                        list_item.TypeList = item.TypeList;
                        list_item.OptValue = item.Value;
                        list_item.MinValue = item.MinValue;
                        list_item.MaxValue = item.MaxValue;
                        ListViewItem lvi = new ListViewItem(list_item.Text);
                        // Only custom rows carry their PropListItem in Tag.
                        lvi.Tag = list_item;

                        string startVersion = string.Empty;
                        string endVersion = string.Empty;

                        if (item.StartVersion != null)
                        {
                            startVersion = item.StartVersion.GetVersionString();
                        }
                        if (item.EndVersion != null)
                        {
                            endVersion = item.EndVersion.GetVersionString();
                        }

                        // The version text is built the same way as for built-in rows, but the
                        // start version is also allowed to be missing here.
                        string startToEnd = startVersion + " - " + (item.EndVersion != null ? endVersion : string.Empty);

                        lvi.SubItems.Add(startToEnd);

                        string groups = GetGroupsThatBelongToThisGrant(item.Key);
                        lvi.SubItems.Add(groups);

                        this.listViewGrantsOverview.Items.Add(lvi);
                        lvi.ToolTipText = lvi.Text;
					}
				}
			}
		}

		/// <summary>
		/// Runs when the form first loads. It replaces a null table with an empty one, adds the
		/// default user only when there are no users at all, and adds an empty default group only
		/// when there are no groups.
		/// </summary>
		private void UASAdminTool_Load(object sender, System.EventArgs e)
		{
			this._users = ValidateInputHashtable(_users, UASStrings.User);
			if (this._users.Count < 1)
				CreateDefaultUser();

			this._groups = ValidateInputHashtable(_groups, UASStrings.Group);
			if (this._groups.Count < 1)
			{
				// The default group starts with no grants and no application grants.
				Group defaultGroup = new Group(m_defaultGroupName, new ArrayList(), new Hashtable());
				this._groups.Add(defaultGroup.Name, defaultGroup);
			}

			// The user table is filled with no selection, so the user's group checklist built next
			// is empty until a row is chosen.
			this.UpdateUserTable(null);
			this.UpdateUserGroupTable();
			this.UpdateGroupTable();
			this.PopulateGrantsOverviewList();
		}

		//
		// Add a new user
		//
		private void buttonAddNewUser_Click(object sender, System.EventArgs e)
		{
			// The cap is checked before the dialog opens, so a full table never shows the add
			// dialog.
			if (this._users.Count >= m_maxUserCount)
			{
				ShowErrorMessageBoxFormat("MaxUsersCount", m_maxUserCount);
				return;
			}

			NewUserForm input = new NewUserForm(true, null, null, this._users, this._specialCharValidator);

			if (input.ShowDialog(this) == DialogResult.OK)
			{
				// A new user is enabled and belongs to no groups. Passing it to UpdateUserTable
				// selects its row.
				User newUser = new User(input.GetUserName(), input.GetPassword(), new ArrayList(), true);
				this._users.Add(newUser.Name, newUser);
				UpdateUserTable(newUser);
			}
			input.Dispose();
		}

		//
		// Add a new group
		//
		private void buttonAddNewGroup_Click(object sender, System.EventArgs e)
		{
			// The same cap check as for users, against m_maxGroupCount.
			if (this._groups.Count >= m_maxGroupCount)
			{
				ShowErrorMessageBoxFormat("MaxGroupsCount", m_maxGroupCount);
				return;
			}

			AddGroupForm input = new AddGroupForm(true, null, this._groups);

			if (input.ShowDialog(this) == DialogResult.OK)
			{
				// The new group starts with no grants. Both lists are refreshed so it appears in
				// the groups list and unchecked in the current user's checklist.
				Group newGroup = new Group(input.GetGroupName(), new ArrayList(), new Hashtable());
				this._groups.Add(newGroup.Name, newGroup);
				UpdateGroupTable();
				UpdateUserGroupTable();
			}
			input.Dispose();
		}

		private void groupsList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no selection the current group is cleared and both grant views emptied, and
			// UpdateGroupGrantsTable at the end then leaves them empty.
			if (groupsList.SelectedIndices.Count == 0)
			{
				this.EnableOrDisableGroupControls(false);
				m_currentGroup = null;
				this.grantsPropCtrl1.ClearListViewItems(PropListCtrl.PropView.PrimaryListView);
				this.grantsPropCtrl1.ClearListViewItems(PropListCtrl.PropView.SecondaryListView);
			}
			else
			{
				this.EnableOrDisableGroupControls(true);
				// Looks the group up by the row text, which UpdateGroupTable sets to the table
				// key.
				m_currentGroup = (Group)_groups[groupsList.SelectedItems[0].Text];

				// This runs after EnableOrDisableGroupControls, so the default group's rename and
				// remove stay disabled even when groups are editable.
				if (m_currentGroup.Name == m_defaultGroupName)
				{
					this.buttonRenameGroup.Enabled = false;
					this.buttonRemoveGroup.Enabled = false;
				}
			}
			UpdateGroupGrantsTable();
		}

		//
		// Rename a group
		//
		private void buttonRenameGroup_Click(object sender, System.EventArgs e)
		{
			if (groupsList.SelectedIndices.Count == 0)
			{
				return;
			}
			string oldGroupName = groupsList.SelectedItems[0].Text;
			AddGroupForm input = new AddGroupForm(false, oldGroupName, this._groups);
			if (input.ShowDialog(this) == DialogResult.OK)
			{
				Group currentGroup = (Group)this._groups[oldGroupName];
				if (currentGroup == null)
				{
					return;
				}
				string newGroupName = input.GetGroupName();
				currentGroup.Name = newGroupName;

				// The old key is removed before Add, since Hashtable.Add throws on a key that
				// already exists. This also lets a rename to the same name succeed.
				this._groups.Remove(oldGroupName);
				this._groups.Add(newGroupName, currentGroup);

				UpdateGroupTable();
				PopulateGrantsOverviewList();
				// For example, a user in "Op" whose group is renamed "Operators" gains
				// "Operators", unless it already has it, and loses "Op".
				foreach (User user in this._users.Values)
				{
					if (user.Groups.Contains(oldGroupName))
					{
						if (!user.Groups.Contains(newGroupName))
						{
							user.Groups.Add(newGroupName);
						}
						user.Groups.Remove(oldGroupName);
					}
				}
                
                // The checklist is rebuilt so the current user shows the new name.
                UpdateUserGroupTable();
				this.buttonRemoveGroup.Enabled = false;
				this.buttonRenameGroup.Enabled = false;
			}
			input.Dispose();
		}

		//
		// Remove a group
		//
		private void buttonRemoveGroup_Click(object sender, System.EventArgs e)
		{
			RemoveGroup();
		}
		//
		// Edit one user
		//
		private void buttonEditUser_Click(object sender, System.EventArgs e)
		{
			int oldIndex = listViewUsers.SelectedIndices[0];

			if (oldIndex < 0)
			{
				return;
			}
			string userName = listViewUsers.SelectedItems[0].Text;
			User user = (User)this._users[userName];

			if (user == null)
			{
				return;
			}
			// The dialog starts with the current name and password. On OK the user is re-keyed
			// under the possibly new name, and memberships live on the User object, so nothing
			// else changes.
			NewUserForm input = new NewUserForm(false, user.Name, user.Password, this._users, this._specialCharValidator);

			if (input.ShowDialog(this) == DialogResult.OK)
			{
				user.Name = input.GetUserName();
				user.Password = input.GetPassword();
				// As with group renames, removing first lets an unchanged name be added back
				// without Add throwing.
				this._users.Remove(userName);
				this._users.Add(user.Name, user);

                this.UpdateUserTable(user);
			}
			input.Dispose();
		}
		//
		// Remove a user
		//
		private void buttonRemoveUser_Click(object sender, System.EventArgs e)
		{
			RemoveUser();
		}
		//
		// Disable one user
		//
		private void buttonDisableUser_Click(object sender, System.EventArgs e)
		{
			int tmpSelectedIndex = listViewUsers.SelectedIndices[0];
			if (tmpSelectedIndex < 0)
			{
				return;
			}
			User user = (User)this._users[listViewUsers.SelectedItems[0].Text];
			if (user == null)
			{
				return;
			}
			// Flips Enabled and rewrites only the status cell of the selected row, without
			// rebuilding the list.
			if (user.Enabled)
			{
				user.Enabled = false;
				this.listViewUsers.SelectedItems[0].SubItems[1].Text = UASStrings.Deactivated;
			}
			else
			{
				user.Enabled = true;
				this.listViewUsers.SelectedItems[0].SubItems[1].Text = UASStrings.Activated;
			}
		}

		//
		// Ok button handler
		//
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The warning is shown when a membership of the default user or a grant of the default
			// group was removed after confirmation. It only informs and does not stop the OK.
			if (_defaultUserGroupModified)
			{
				string infoBody = UASStrings.UASDefUserGroupModified;
				string infoTitle = UASStrings.UASWarning;
				MessageBox.Show(infoBody, infoTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			}

			// The UASValidator.CheckUASAdmin check on the users and groups lets the user go on or
			// stay in the dialog.
			if (!UASValidator.CheckUASAdmin(Users, Groups))
			{
				string infoBody = UASStrings.UASNoUASPrivileges;
				string infoTitle = UASStrings.UASWarning;
				DialogResult resultAdmin = MessageBox.Show(infoBody, infoTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

				if (resultAdmin != DialogResult.Yes)
				{
					// buttonOK carries no DialogResult, so returning keeps the dialog open and the
					// user can fix the rights.
					return;
				}
			}

			// Custom values are written back and supported grants tidied only on the path that
			// closes the dialog.
			UpdateCustomAppGrantsHashTable();
			UpdateCurrentGroupHashTable();

			// Setting DialogResult on a modal form closes it.
			DialogResult = DialogResult.OK;
		}

		// 
		// Cancel button handler
		//
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The form is disposed here. The designer also gives this button DialogResult.Cancel.
			this.Dispose();
		}

		//
		// listViewUsers SelectedIndexChanged handler
		//
		private void listViewUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the selection empties the user's group checklist and disables the edit and
			// remove buttons.
			if (listViewUsers.SelectedIndices.Count < 1)
			{
				m_currentUser = null;
				EnableOrDisableUserButtons(false);
				UpdateUserGroupTable();
				return;
			}
            
			m_currentUser = (User)this._users[listViewUsers.SelectedItems[0].Text];
			if (m_currentUser == null)
			{
				return;
			}
			EnableOrDisableUserButtons(true);

			// The default user can be selected and its groups changed, but it cannot be renamed or
			// removed.
			if (m_currentUser.Name == m_defaultUserName)
			{
				buttonEditUser.Enabled = false;
				buttonRemoveUser.Enabled = false;
			}

			// The group checklist is rebuilt before the combined grants are recomputed for the
			// newly selected user.
			UpdateUserGroupTable();
			GetCombinedGrantsForUser();
		}

		// 
		// Delete button pressed in listViewUsers
		//
		private void listViewUsers_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete works only while the remove button is enabled, so the default user cannot be
			// deleted by key. Return opens the activation editor in column 1 when exactly one row
			// is selected.
			if (e.KeyCode == Keys.Delete && buttonRemoveUser.Enabled)
			{
				RemoveUser();
			}
            else if (e.KeyCode == Keys.Return)
            {
                if (listViewUsers.SelectedIndices.Count != 1)
                    return;

                StartEditUserItem(listViewUsers.SelectedItems[0], 1);
            }
		}

		//
		// Delete button pressed in groupsList
		//
		private void groupsList_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete follows the state of the remove button, which excludes the default group and
			// read-only groups.
			if (e.KeyCode == Keys.Delete && buttonRemoveGroup.Enabled)
			{
				RemoveGroup();
			}
		}

		/// <summary>
		/// Adds or removes a built-in grant on the current group, using the row's Definition as the
		/// grant name. Removing a grant from the default group needs OK, and Cancel reverts the
		/// checkbox. Either way, the overview and combined grants are refreshed.
		/// </summary>
		private void grantsPropCtrl1_PrimaryListViewIndexChecked(object sender, PropListCheckEventArgs e)
		{
			if (m_currentGroup == null)
			{
				return;
			}

			PropListItem item = (PropListItem)e.Tag;
			string key = item.Definition;

			if (e.NewValue == CheckState.Checked && !m_currentGroup.Grants.Contains(key))
			{
				m_currentGroup.Grants.Add(key);
			}
			else if (e.NewValue == CheckState.Unchecked && m_currentGroup.Grants.Contains(key))
			{
				if (m_currentGroup.Name == m_defaultGroupName)
				{
					string infoBody = UASStrings.UASDefGroupWarning;
					string infoTitle = UASStrings.UASWarning;
					DialogResult resultOKCANCEL = MessageBox.Show(infoBody, infoTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

					if (resultOKCANCEL == DialogResult.OK)
					{
						m_currentGroup.Grants.Remove(key);
						_defaultUserGroupModified = true;
					}
					else
					{
						// Setting NewValue on the underlying check event to its CurrentValue keeps
						// the box as it was.
						e.OrgChkEvArg.NewValue = e.OrgChkEvArg.CurrentValue;
					}
				}
				else
				{
					m_currentGroup.Grants.Remove(key);
				}
			}
			PopulateGrantsOverviewList();
			GetCombinedGrantsForUser();
		}



		/// <summary>
		/// There is no null check on m_currentUser here. This relies on UpdateUserGroupTable
		/// leaving the view empty when no user is selected. The row Text is the group name,
		/// including rows for groups missing from the table.
		/// </summary>
		private void userPropCtrl1_PrimaryListViewIndexChecked(object sender, PropListCheckEventArgs e)
		{
			PropListItem item = (PropListItem)e.Tag;
			string key = item.Text;

			if (e.NewValue == CheckState.Checked && !m_currentUser.Groups.Contains(key))
			{
				m_currentUser.Groups.Add(key);
			}
			else if (e.NewValue == CheckState.Unchecked && m_currentUser.Groups.Contains(key))
			{
				// Same confirmation pattern as the default group: Cancel restores the check and OK
				// sets the modified flag.
				if (m_currentUser.Name == m_defaultUserName)
				{
					string infoBody = UASStrings.UASDefUserWarning;
					string infoTitle = UASStrings.UASWarning;
					DialogResult resultOKCANCEL = MessageBox.Show(infoBody, infoTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

					if (resultOKCANCEL == DialogResult.OK)
					{
						m_currentUser.Groups.Remove(key);
						_defaultUserGroupModified = true;
					}
					else
					{
						e.OrgChkEvArg.NewValue = e.OrgChkEvArg.CurrentValue;
					}
				}
				else
				{
					m_currentUser.Groups.Remove(key);
				}
			}
			PopulateGrantsOverviewList();
			GetCombinedGrantsForUser();
		}

        // users column clicked
        private void listViewUsers_ColumnClick(object sender, ColumnClickEventArgs e)
        {
			SortListViewContent(listViewUsers, ref sortOrderlistViewUsers, e);
        }

        // groups column clicked
        private void groupsList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
			SortListViewContent(groupsList, ref sortOrderGroupsList, e);
        }

		/// <summary>
		/// Alternates between descending and ascending, installing a comparer for the clicked
		/// column. For example, starting from Ascending, a click on column 1 sorts descending by
		/// column 1, and the next click on any column sorts ascending.
		/// </summary>
		private void SortListViewContent(ListView listView, ref SortOrder listSortOrder, ColumnClickEventArgs e)
		{
			if (listSortOrder == SortOrder.Ascending)
			{
				listSortOrder = SortOrder.Descending;
				listView.ListViewItemSorter = new ListViewItemComparerDesc(e.Column);
			}
			else if (listSortOrder == SortOrder.Descending)
			{
				listSortOrder = SortOrder.Ascending;
				listView.ListViewItemSorter = new ListViewItemComparerAsc(e.Column);
			}
		}

        private void listViewGrantsOverview_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
			SortListViewContent(listViewGrantsOverview, ref sortOrderlistViewGrantsOverview, e);
        }

        private void ExportButton_Click(object sender, EventArgs e)
        {
            // Nothing is exported when there are no users.
            if (this._users.Count <= 0)
                return;

            if (!UASValidator.CheckUASAdmin(Users, Groups))
            {
                string infoBody = UASStrings.UASNoUASPrivileges;
                string infoTitle = UASStrings.UASWarning;
                DialogResult resultAdmin = MessageBox.Show(infoBody, infoTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (resultAdmin != DialogResult.Yes)
                {
                    return;
                }
            }

            ShellSaveFileDialog dlg = new ShellSaveFileDialog();
            dlg.Title = UASStrings.ExportUsers;
            dlg.DefaultExt = ".rsuas";
            dlg.InitialDirectory = AppConfiguration.GetLastUsedPath("UASFiles", null);
            dlg.DefaultFileName = UASStrings.UASFileName;
            dlg.AddPlaces(AppConfiguration.UserRobotStudioDirectory);
            // A filter string pairs description and pattern, so keeping the first two pieces of
            // Filetypes offers only its first file type for saving.
            dlg.SetFilter(String.Join("|", UASStrings.Filetypes.Split('|').Take(2)));
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;

            // The folder is remembered as soon as a file is chosen, even if the password step is
            // cancelled.
            AppConfiguration.SetLastUsedPath("UASFiles", Path.GetDirectoryName(dlg.FileName));

            // Null means the password dialog was cancelled, and the export stops without writing.
            string key = AskUserForPassword();
            if (key == null)
                return;

            string comment = string.Format("This is an exported RobotStudio UAS group file originating from controller: {0}.", m_ctrlName);
            string usersXmlString = XmlExport.UsersToXml(this._users, comment);
            string groupsXmlString = XmlExport.GroupsToXml(this._groups, comment, false, "1.0");

            // A failure from either XML export stops the save, so a file is never written with
            // only one part.
            if (usersXmlString == "E_FAIL" || groupsXmlString == "E_FAIL")
            {
                ShowErrorMessageBox("FileErrorExport");
                return;
            }

            UasZipHelper.Save(usersXmlString, groupsXmlString, dlg.FileName, key);
        }

        /// <summary>
        /// Returns null on cancel, which callers tell apart from any password entered.
        /// </summary>
        private string AskUserForPassword()
        {
            PasswordControl pwd = new PasswordControl("", false);
            if (DialogBox.Show(this, pwd, "File password") == DialogResult.OK)
                return pwd.Password;
            return null;
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            ShellOpenFileDialog dlg = new ShellOpenFileDialog();
            dlg.AddPlaces(AppConfiguration.UserRobotStudioDirectory);
            dlg.SetFilter(UASStrings.Filetypes);
            dlg.Title = UASStrings.ImportUsers;
            dlg.InitialDirectory = AppConfiguration.GetLastUsedPath("UASFiles", null);
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;

            // The import options choose separately how users and how groups are merged, and they
            // are applied in the switches below.
            ImportOptionsForm input = new ImportOptionsForm();
            if (input.ShowDialog(this) != DialogResult.OK)
                return;
           
            try
            {
                AppConfiguration.SetLastUsedPath("UASFiles", Path.GetDirectoryName(dlg.FileName));
                
                // The whole file is read as text first. Only the non-.rsuas branch uses it.
                StreamReader t = new StreamReader(dlg.FileName);
                string val = t.ReadToEnd();				
                t.Close();

                Hashtable importUsers = null;
                Hashtable importGroups = null;

                XmlImport xmlimporter = new XmlImport();

                // EndsWith here is case-sensitive, so a name ending ".RSUAS" takes the XML branch.
                if (dlg.FileName.EndsWith(".rsuas"))
                {
                    string xmlKey = AskUserForPassword();
                    if (xmlKey == null)
                        return;

                    string usersXml;
                    string groupsXml;

                    // A false result covers both a wrong password and an unreadable file, and both
                    // get the same message.
                    if (!UasZipHelper.Load(dlg.FileName, xmlKey, out usersXml, out groupsXml))
                    {
                        ShellTaskDialog.ShowErrorMessage(UASStrings.InvalidFileOrPassword);
                        return;
                    }

                    importUsers = xmlimporter.LoadUsers(usersXml, true);
                    importGroups = xmlimporter.LoadGroups(groupsXml, true);
                }
                else
                {
                    // A combined XML file gives both users and groups. Otherwise only users are
                    // loaded and importGroups stays null.
                    bool isCombinedFile = xmlimporter.CheckIfCombinedFile(val);

                    if (isCombinedFile)
                    {
                        string decryptedXml = xmlimporter.GetDecryptedXML(val);

                        importUsers = xmlimporter.LoadUsers(decryptedXml, false);
                        importGroups = xmlimporter.LoadGroupsFromCombinedFile(decryptedXml, false);
                    }
                    else
                    {
                        string decryptedXml = xmlimporter.GetDecryptedXML(val);

                        importUsers = xmlimporter.LoadUsers(decryptedXml, true);
                    }
                }


                // Users are applied before groups. A null table makes the next LoadNew or MergeNew
                // call throw into the catch below, after any earlier step has already run.
                switch (input.Users)
                {
                    case ImportOptionsForm.ImportOptions.DeleteExisting:
                        LoadNewUsers(importUsers);
                        break;
                    case ImportOptionsForm.ImportOptions.ImportAndReplaceDuplicates:
                        MergeNewUsers(importUsers, true);
                        break;
                    case ImportOptionsForm.ImportOptions.ImportButDontReplaceDuplicates:
                        MergeNewUsers(importUsers, false);
                        break;
                }
                switch (input.Groups)
                {
                    case ImportOptionsForm.ImportOptions.DeleteExisting:
                        LoadNewGroups(importGroups);
                        break;
                    case ImportOptionsForm.ImportOptions.ImportAndReplaceDuplicates:
                        MergeNewGroups(importGroups, true);
                        break;
                    case ImportOptionsForm.ImportOptions.ImportButDontReplaceDuplicates:
                        MergeNewGroups(importGroups, false);
                        break;
                }

                // Both detail controls are emptied because the selected user and group rows were
                // rebuilt.
                userPropCtrl1.ClearListViewItems(PropListCtrl.PropView.PrimaryListView);
                userPropCtrl1.ClearListViewItems(PropListCtrl.PropView.SecondaryListView);
                grantsPropCtrl1.ClearListViewItems(PropListCtrl.PropView.PrimaryListView);
                grantsPropCtrl1.ClearListViewItems(PropListCtrl.PropView.SecondaryListView);

                return;

            }
            catch (IOException)
            {
                // I/O errors and all other failures, including a null table from the load and
                // merge methods, show the same import error.
                ShowErrorMessageBox("FileErrorImportUser");
            }
            catch (Exception)
            {
                ShowErrorMessageBox("FileErrorImportUser");
            }
        }

        /// <summary>
        /// After a confirmed Yes, the group is deleted from the table and from every user's
        /// membership list. Removing a name a user does not have does nothing.
        /// </summary>
        private void RemoveGroup()
        {
            if (groupsList.SelectedIndices.Count == 0)
            {
                return;
            }
            int oldIndex = groupsList.SelectedIndices[0];
            if (oldIndex < 0)
                return;

            DialogResult delResult = MessageBox.Show(UASStrings.RemoveGroupWarning, AppConfiguration.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (delResult == DialogResult.No)
            {
                return;
            }

            string groupName = groupsList.SelectedItems[0].Text;
            this._groups.Remove(groupName);
            UpdateGroupTable();
            PopulateGrantsOverviewList();

            foreach (User user in this._users.Values)
            {
                user.Groups.Remove(groupName);
            }
            UpdateUserGroupTable();

            // When the removed row was the last one, no row now sits at that index, so the current
            // group and its views are cleared. For example, with 3 groups, removing index 2 leaves
            // 2 items, and 2 >= 2 applies.
            if (oldIndex >= groupsList.Items.Count)
            {
                this.EnableOrDisableGroupControls(false);
                m_currentGroup = null;
                UpdateGroupGrantsTable();
            }
        }

        /// <summary>
        /// A null table asks whether to continue. Answering No sets Abort and closes the form.
        /// Either way an empty table is returned, so Load can keep going and add its defaults.
        /// </summary>
        private Hashtable ValidateInputHashtable(Hashtable inTable, string inType)
        {
            if (inTable == null)
            {
                DialogResult result = MessageBox.Show(string.Format(UASStrings.XMLFileCorrupt, inType), AppConfiguration.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (result == DialogResult.No)
                {
                    DialogResult = DialogResult.Abort;
                    Close();
                }
                return new Hashtable();
            }
            else
            {
                return inTable;
            }
        }

        private void RemoveUser()
        {
            if (listViewUsers.SelectedIndices.Count < 1)
            {
                return;
            }

            // The index is taken before the rebuild so the row now at that position can be
            // selected next.
            int oldIndex = listViewUsers.SelectedIndices[0];

            if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show(UASStrings.RemoveUserWarning, AppConfiguration.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                this._users.Remove(this.listViewUsers.SelectedItems[0].Text);
                this.UpdateUserTable(null);

                // For example, with 5 users and the row at index 4 removed, 4 items remain and 4 <
                // 4 fails, so the selection is cleared instead.
                if (oldIndex < listViewUsers.Items.Count)
                {
                    listViewUsers.Items[oldIndex].Selected = true;
                }
                else
                {
                    this.EnableOrDisableUserButtons(false);
                    m_currentUser = null;
                    this.UpdateUserGroupTable();
                }
            }
        }


        private void EnableOrDisableUserButtons(bool inBool)
        {
            this.buttonRemoveUser.Enabled = inBool;
            this.buttonEditUser.Enabled = inBool;
        }

        /// <summary>
        /// Read-only groups force the rename and remove buttons off. The add button is never
        /// changed here.
        /// </summary>
        private void EnableOrDisableGroupControls(bool inBool)
        {
            // enable or disable when user can/can't edit groups
            if (!m_groupsEditable)
            {
                inBool = false;
            }
            this.buttonRenameGroup.Enabled = inBool;
            this.buttonRemoveGroup.Enabled = inBool;
        }

        /// <summary>
        /// Collects every group whose Grants list or ApplicationGrants keys contain the name and
        /// joins them with ", ". For example, groups A and B give "A, B", and no match gives an
        /// empty string. A group holding the name in both places is listed twice.
        /// </summary>
        private string GetGroupsThatBelongToThisGrant(string searchForThisGrantName)
        {
            string returnSTR = string.Empty;
            ArrayList returnGroups = new ArrayList();

            foreach (Group group in _groups.Values)
            {
                if (group.Grants.Contains(searchForThisGrantName))
                {
                    returnGroups.Add(group.Name);
                }
                if (group.ApplicationGrants.Contains(searchForThisGrantName))
                {
                    returnGroups.Add(group.Name);
                }
            }

            if (returnGroups.Count > 0)
            {
                returnSTR = (string) returnGroups[0];

                for (int i = 1; i < returnGroups.Count; i++)
                {
                    returnSTR = returnSTR + ", " + returnGroups[i];
                }
            }
            return returnSTR;
        }

        /// <summary>
        /// create Default User
        /// </summary>
        private void CreateDefaultUser()
        {
            // The default user is added enabled, with a fixed password and membership in the
            // default group only. Hashtable.Add throws if the name already exists, so every caller
            // checks the table first.
            ArrayList rAL_TempGroups = new ArrayList(1);
            rAL_TempGroups.Add(m_defaultGroupName);
            User user = new User(m_defaultUserName, "robotics", rAL_TempGroups, true);
            this._users.Add(user.Name, user);
        }

        /// <summary>
        /// Display text comes from the grant texts, then from the custom grant texts. If the title
        /// is still empty and there are no custom texts, the grant name is used. Without any texts,
        /// every grant is shown under its name.
        /// </summary>
        private PropListItem GenerateGrantListItem(string grantName)
        {
            PropListItem tmpList = null;
            string tmpText = string.Empty;
            string tmpDescText = string.Empty;
            {
                string resIDTitle = string.Empty;
                string resIDDescription = string.Empty;

                // When no resource IDs are found, the text stays empty and the plain-name branch
                // below is used.
                if (m_uasGrantsDefinition.GetResourceIDs(grantName, out resIDTitle, out resIDDescription))
                {
                    tmpText = m_uasGrantsText?.GetText(resIDTitle);
                    tmpDescText = m_uasGrantsText?.GetText(resIDDescription);

                    if (string.IsNullOrEmpty(tmpText))
                    {
                        if (m_uasCustGrantsText != null)
                        {
                            tmpText = m_uasCustGrantsText.GetText(resIDTitle);
                            tmpDescText = m_uasCustGrantsText.GetText(resIDDescription);
                        }
                        else
                        {
                            tmpText = grantName;
                            tmpDescText = string.Empty;
                        }
                    }
                }
            }
            // Only an exactly empty title takes this branch. In both branches the grant name is
            // passed as the third argument, which the grant handlers later read back as
            // Definition.
            if (tmpText == string.Empty)
            {
                 tmpList = new PropListItem(grantName, string.Empty, grantName, string.Empty, string.Empty);
            }
            else
            {
                tmpList = new PropListItem(tmpText, tmpDescText, grantName, string.Empty, string.Empty);
            }
            return tmpList;
        }

        /// <summary>
        /// Shows the union of built-in grant names and application grant keys from every group the
        /// current user belongs to, in first-seen order and without duplicates. For example, groups
        /// with {a, b} and {b, c} give a, b, c. Memberships naming unknown groups add nothing.
        /// </summary>
        private void GetCombinedGrantsForUser()
        {
            // The view is cleared before the null check, so with no current user it ends up empty.
            userPropCtrl1.ClearListViewItems(PropListCtrl.PropView.SecondaryListView);
            ArrayList tmpCombinedGrants = new ArrayList();

            if (m_currentUser == null)
            {
                return;
            }

            foreach (Group group in this._groups.Values)
            {
                if (m_currentUser.Groups.Contains(group.Name))
                {
                    foreach (string grantName in group.Grants)
                    {
                        if (!tmpCombinedGrants.Contains(grantName))
                        {
                            tmpCombinedGrants.Add(grantName);
                        }
                    }
                    foreach (ApplicationGrant appGrant in group.ApplicationGrants.Values)
                    {
                        if (!tmpCombinedGrants.Contains(appGrant.Key))
                        {
                            tmpCombinedGrants.Add(appGrant.Key);
                        }
                    }
                }
            }

            foreach (string grantName in tmpCombinedGrants)
            {
                PropListItem list_item = GenerateGrantListItem(grantName);

                userPropCtrl1.AddListItem(PropListCtrl.PropView.SecondaryListView, list_item, CheckState.Checked);
            }
        }

        /// <summary>
        /// msg is a resource key looked up in UASStrings, and format fills the {0} placeholder of
        /// that text.
        /// </summary>
        public static void ShowErrorMessageBoxFormat(string msg, int format)
        {
            System.Windows.Forms.MessageBox.Show(string.Format(UASStrings.ResourceManager.GetString(msg), format), AppConfiguration.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        public static void ShowErrorMessageBox(string msg)
        {
            System.Windows.Forms.MessageBox.Show(UASStrings.ResourceManager.GetString(msg), AppConfiguration.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

		private void grantsPropCtrl1_SecondaryListViewIndexChecked(object sender, PropListCheckEventArgs e)
		{
			// Events raised while the control is filling itself are ignored, so rebuilding the
			// list never edits the group.
			if (grantsPropCtrl1.isUpdatingListView)
			{
				return;
			}
			if (m_currentGroup == null)
			{
				return;
			}

			PropListItem item = (PropListItem)e.Tag;
			string key = item.Definition;

			// Checking adds an ApplicationGrant carrying the row's current value, or an empty
			// string, unless the key already exists. Unchecking removes the key.
			if (e.NewValue == CheckState.Checked)
			{
				ApplicationGrant appGrant;

				if (item.OptValue != null)
				{
					appGrant = new ApplicationGrant(key, item.OptValue.ToString());
				}
				else
				{
					appGrant = new ApplicationGrant(key, string.Empty);
				}

				if (!m_currentGroup.ApplicationGrants.Contains(appGrant.Key))
				{
					m_currentGroup.ApplicationGrants.Add(appGrant.Key, appGrant);
				}
			}
			else if (e.NewValue == CheckState.Unchecked && m_currentGroup.ApplicationGrants.Contains(key))
			{
				m_currentGroup.ApplicationGrants.Remove(key);
			}
			PopulateGrantsOverviewList();
			GetCombinedGrantsForUser();
		}

		private void grantsPropCtrl1_SecondaryListViewIndexChanged(object sender, PropListEventArgs e)
		{
			// Any change of row in the secondary view copies all shown values back into the custom
			// grants table.
			UpdateCustomAppGrantsHashTable();
		}


		private void grantsPropCtrl1_SecondaryListViewValueChanged(object sender, PropListEventArgs e)
		{
			// A value edit replaces the group's ApplicationGrant for that key only when the grant
			// is already held. Editing the value of an unchecked grant does not add it.
			if (m_currentGroup == null)
			{
				return;
			}

			PropListItem item = (PropListItem)e.Tag;
			string key = item.Definition;
			ApplicationGrant appGrant = new ApplicationGrant(key, item.OptValue.ToString());

			if (m_currentGroup.ApplicationGrants.Contains(appGrant.Key))
			{
				m_currentGroup.ApplicationGrants.Remove(appGrant.Key);
				m_currentGroup.ApplicationGrants.Add(appGrant.Key, appGrant);
			}
			PopulateGrantsOverviewList();
			GetCombinedGrantsForUser();
		}

		private void listViewUsers_SubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
		{
			// Only the status column opens the activation editor, and StartEditUserItem may still
			// refuse.
			if (e.SubItem == 1)
			{
				StartEditUserItem(e.Item, e.SubItem);
			}
		}

		private void listViewUsers_SubItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
		{
			// An empty display text means nothing was chosen, and the user is left unchanged.
			if (e.SubItem == 1 && e.DisplayText != string.Empty)
			{
				int tmpSelectedIndex = listViewUsers.SelectedIndices[0];
				if (tmpSelectedIndex < 0)
				{
					return;
				}
				User user = (User)this._users[listViewUsers.SelectedItems[0].Text];
				// Combo box index 0 activates the user and index 1 deactivates it. The default
				// user needs a Yes before it is deactivated.
				if (this.userActivatedComboBox.SelectedIndex == 0)
				{

					if (user == null)
					{
						return;
					}
					user.Enabled = true;
				}
				else if (this.userActivatedComboBox.SelectedIndex == 1)
				{
					if (user == null)
					{
						return;
					}
					if (user.Name == m_defaultUserName)
					{
						DialogResult questionResult = ShellTaskDialog.ShowQuestionYesNo(UASStrings.DeactivateDefaultUserWarning);
						if (questionResult == DialogResult.No)
						{
							// On No the table is rebuilt so the status cell goes back to the
							// user's unchanged state.
							UpdateUserTable(null);
							return;
						}
					}
					user.Enabled = false;
				}

			}

		}

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // F1 opens the help topic for this dialog and returns false instead of passing the key
            // to the base class.
            if (keyData == Keys.F1)
            {
                HelpServices.ShowHelp("ControllerUASAdmin");
                return false;
            }
            return base.ProcessDialogKey(keyData);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing, and the base Form then releases
			// its own resources.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UASAdminTool));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabUsers = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRemoveUser = new System.Windows.Forms.Button();
            this.buttonEditUser = new System.Windows.Forms.Button();
            this.buttonAddNewUser = new System.Windows.Forms.Button();
            this.userPropCtrl1 = new PropListCtrl();
            this.listViewUsers = new ListViewEx.ListViewEx();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.tabGroups = new System.Windows.Forms.TabPage();
            this.labelGroupsEditable = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupsList = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.buttonRemoveGroup = new System.Windows.Forms.Button();
            this.buttonRenameGroup = new System.Windows.Forms.Button();
            this.buttonAddNewGroup = new System.Windows.Forms.Button();
            this.grantsPropCtrl1 = new PropListCtrl();
            this.tabGrantsOverview = new System.Windows.Forms.TabPage();
            this.listViewGrantsOverview = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.ExportButton = new System.Windows.Forms.Button();
            this.ImportButton = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabUsers.SuspendLayout();
            this.tabGroups.SuspendLayout();
            this.tabGrantsOverview.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabUsers);
            this.tabControl.Controls.Add(this.tabGroups);
            this.tabControl.Controls.Add(this.tabGrantsOverview);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabUsers
            // 
            this.tabUsers.Controls.Add(this.label1);
            this.tabUsers.Controls.Add(this.buttonRemoveUser);
            this.tabUsers.Controls.Add(this.buttonEditUser);
            this.tabUsers.Controls.Add(this.buttonAddNewUser);
            this.tabUsers.Controls.Add(this.userPropCtrl1);
            this.tabUsers.Controls.Add(this.listViewUsers);
            resources.ApplyResources(this.tabUsers, "tabUsers");
            this.tabUsers.Name = "tabUsers";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonRemoveUser
            // 
            resources.ApplyResources(this.buttonRemoveUser, "buttonRemoveUser");
            this.buttonRemoveUser.Name = "buttonRemoveUser";
            this.buttonRemoveUser.Click += new System.EventHandler(this.buttonRemoveUser_Click);
            // 
            // buttonEditUser
            // 
            resources.ApplyResources(this.buttonEditUser, "buttonEditUser");
            this.buttonEditUser.Name = "buttonEditUser";
            this.buttonEditUser.Click += new System.EventHandler(this.buttonEditUser_Click);
            // 
            // buttonAddNewUser
            // 
            resources.ApplyResources(this.buttonAddNewUser, "buttonAddNewUser");
            this.buttonAddNewUser.Name = "buttonAddNewUser";
            this.buttonAddNewUser.Click += new System.EventHandler(this.buttonAddNewUser_Click);
            // 
            // userPropCtrl1
            // 
            this.userPropCtrl1.isUpdatingListView = false;
            resources.ApplyResources(this.userPropCtrl1, "userPropCtrl1");
            this.userPropCtrl1.Name = "userPropCtrl1";
            // 
            // listViewUsers
            // 
            this.listViewUsers.AllowColumnReorder = true;
            this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8});
            this.listViewUsers.DoubleClickActivation = false;
            this.listViewUsers.FullRowSelect = true;
            this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewUsers.HideSelection = false;
            resources.ApplyResources(this.listViewUsers, "listViewUsers");
            this.listViewUsers.MultiSelect = false;
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewUsers.UseCompatibleStateImageBehavior = false;
            this.listViewUsers.View = System.Windows.Forms.View.Details;
            this.listViewUsers.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUsers_ColumnClick);
            this.listViewUsers.SelectedIndexChanged += new System.EventHandler(this.listViewUsers_SelectedIndexChanged);
            this.listViewUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewUsers_KeyDown);
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // tabGroups
            // 
            this.tabGroups.Controls.Add(this.labelGroupsEditable);
            this.tabGroups.Controls.Add(this.label2);
            this.tabGroups.Controls.Add(this.groupsList);
            this.tabGroups.Controls.Add(this.buttonRemoveGroup);
            this.tabGroups.Controls.Add(this.buttonRenameGroup);
            this.tabGroups.Controls.Add(this.buttonAddNewGroup);
            this.tabGroups.Controls.Add(this.grantsPropCtrl1);
            resources.ApplyResources(this.tabGroups, "tabGroups");
            this.tabGroups.Name = "tabGroups";
            // 
            // labelGroupsEditable
            // 
            resources.ApplyResources(this.labelGroupsEditable, "labelGroupsEditable");
            this.labelGroupsEditable.Name = "labelGroupsEditable";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupsList
            // 
            this.groupsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6});
            this.groupsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.groupsList.HideSelection = false;
            resources.ApplyResources(this.groupsList, "groupsList");
            this.groupsList.MultiSelect = false;
            this.groupsList.Name = "groupsList";
            this.groupsList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.groupsList.UseCompatibleStateImageBehavior = false;
            this.groupsList.View = System.Windows.Forms.View.Details;
            this.groupsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.groupsList_ColumnClick);
            this.groupsList.SelectedIndexChanged += new System.EventHandler(this.groupsList_SelectedIndexChanged);
            this.groupsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.groupsList_KeyDown);
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // buttonRemoveGroup
            // 
            resources.ApplyResources(this.buttonRemoveGroup, "buttonRemoveGroup");
            this.buttonRemoveGroup.Name = "buttonRemoveGroup";
            this.buttonRemoveGroup.Click += new System.EventHandler(this.buttonRemoveGroup_Click);
            // 
            // buttonRenameGroup
            // 
            resources.ApplyResources(this.buttonRenameGroup, "buttonRenameGroup");
            this.buttonRenameGroup.Name = "buttonRenameGroup";
            this.buttonRenameGroup.Click += new System.EventHandler(this.buttonRenameGroup_Click);
            // 
            // buttonAddNewGroup
            // 
            resources.ApplyResources(this.buttonAddNewGroup, "buttonAddNewGroup");
            this.buttonAddNewGroup.Name = "buttonAddNewGroup";
            this.buttonAddNewGroup.Click += new System.EventHandler(this.buttonAddNewGroup_Click);
            // 
            // grantsPropCtrl1
            // 
            this.grantsPropCtrl1.isUpdatingListView = false;
            resources.ApplyResources(this.grantsPropCtrl1, "grantsPropCtrl1");
            this.grantsPropCtrl1.Name = "grantsPropCtrl1";
            // 
            // tabGrantsOverview
            // 
            this.tabGrantsOverview.Controls.Add(this.listViewGrantsOverview);
            resources.ApplyResources(this.tabGrantsOverview, "tabGrantsOverview");
            this.tabGrantsOverview.Name = "tabGrantsOverview";
            // 
            // listViewGrantsOverview
            // 
            this.listViewGrantsOverview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5});
            this.listViewGrantsOverview.FullRowSelect = true;
            this.listViewGrantsOverview.GridLines = true;
            resources.ApplyResources(this.listViewGrantsOverview, "listViewGrantsOverview");
            this.listViewGrantsOverview.MultiSelect = false;
            this.listViewGrantsOverview.Name = "listViewGrantsOverview";
            this.listViewGrantsOverview.ShowItemToolTips = true;
            this.listViewGrantsOverview.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewGrantsOverview.UseCompatibleStateImageBehavior = false;
            this.listViewGrantsOverview.View = System.Windows.Forms.View.Details;
            this.listViewGrantsOverview.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewGrantsOverview_ColumnClick);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ExportButton
            // 
            resources.ApplyResources(this.ExportButton, "ExportButton");
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // ImportButton
            // 
            resources.ApplyResources(this.ImportButton, "ImportButton");
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // UASAdminTool
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ImportButton);
            this.Controls.Add(this.ExportButton);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UASAdminTool";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.UASAdminTool_Load);
            this.tabControl.ResumeLayout(false);
            this.tabUsers.ResumeLayout(false);
            this.tabGroups.ResumeLayout(false);
            this.tabGrantsOverview.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
