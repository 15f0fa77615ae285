/*
 * Shows property items in two overlapping list views inside one user control, with a combo box
 * that picks which list is visible and a read-only rich text box that shows the selected item's
 * description. Each row's Tag holds a PropListItem, and column 1 of each row shows that item's
 * OptValue. Once EnableSecondaryListViewEditing(true) is called, clicking a value cell in the
 * secondary list opens a combo box or text box. When editing ends, the text is checked against the
 * item's OptValueType and written back to OptValue. Selection, check, combo and value changes are
 * raised again as this control's own events, carrying PropListEventArgs or PropListCheckEventArgs.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ListViewEx;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// The primary list (uasGrantListView) is a plain ListView. The secondary list
	/// (appGrantListView) is a ListViewEx that supports in-cell editing.
	/// </summary>
	public class PropListCtrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ComboBox GrantComboBox;
        private System.Windows.Forms.ListView uasGrantListView;
        private ListViewEx.ListViewEx appGrantListView;
        /// <summary>
        /// Editor for values that are not list or boolean typed. It sits in this control's Controls
        /// only while editing is enabled.
        /// </summary>
        private TextBox textBox = new TextBox();
        /// <summary>
        /// Editor for typeList values. Its entries are refilled from the clicked item's TypeList on
        /// every click.
        /// </summary>
        private ComboBox comboBox = new ComboBox();
        private ColumnHeader columnHeader2;
        private Panel panel1;
        private ReadOnlyRichTextBox PropDescRichText;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set to true only while GrantComboBox_SelectedIndexChanged swaps list visibility. This
        /// class does not act on it and exposes it through isUpdatingListView.
        /// </summary>
        private bool _isUpdatingListView = false;

        /// <summary>
        /// Raised after the combo box selection changes and the visible list has been swapped.
        /// </summary>
        public event PropListEventHandler ComboBoxIndexChanged;
        public event PropListEventHandler SecondaryListViewIndexChanged;
        /// <summary>
        /// Raised after an edit in the secondary list's value column ends with non-empty text.
        /// </summary>
        public event PropListEventHandler SecondaryListViewValueChanged;
        /// <summary>
        /// Raised from ItemCheck, before the check state is applied.
        /// </summary>
        public event PropListCheckEventHandler PrimaryListViewIndexChecked;
        public event PropListCheckEventHandler SecondaryListViewIndexChecked;

        /// <summary>
        /// Exposes only the secondary list's rows, not the primary list's.
        /// </summary>
        public ListView.ListViewItemCollection ListViewItems
        {
            get { return appGrantListView.Items;}
  
        }

        /// <summary>
        /// Starts at Ascending, so the first column click sorts descending (see
        /// SortListViewContent).
        /// </summary>
        SortOrder sortOrderuasGrantListView = SortOrder.Ascending;

		public PropListCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Overrides the designer width of 150. AddColumnToPrimaryListView sets it back to 150.
            this.uasGrantListView.Columns[0].Width = 250;

            // Sorting is wired only for the primary list. Its header style is None by default, so
            // header clicks only happen after AddColumnToPrimaryListView makes it Clickable.
            uasGrantListView.ColumnClick += new ColumnClickEventHandler(uasGrantListView_ColumnClick);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Only subitem 1, the value column, can be edited. The row's Tag must be a PropListItem.
        /// This handler also runs directly from appGrantListView_ItemCheck, whether or not the
        /// click event has been subscribed.
        /// </summary>
        private void appGrantListView_SubItemClicked(object sender, SubItemEventArgs e)
        {
            if (e.SubItem == 1)
            {
                PropListItem propListItem = (PropListItem)e.Item.Tag;
                if (propListItem.OptValueType == "typeBoolean")
                {
                    // Boolean items get no editor here, so their value cannot be typed in.
                    ;
                }
                else if (propListItem.OptValueType == "typeList")
                {
                    comboBox.Items.Clear();
                    foreach (string Item in propListItem.TypeList)
                    {
                        comboBox.Items.Add(Item);
                    }
                    // After Clear the combo has no selection, so the first TypeList entry is
                    // preselected.
                    if (comboBox.SelectedIndex == -1) comboBox.SelectedIndex = 0;

                    // Places the combo box over the cell. The ListViewEx raises SubItemEndEditing
                    // when editing finishes, which leads to appGrantListView_SubItemEndEditing.
                    appGrantListView.StartEditing(comboBox, e.Item, e.SubItem);
                }
                else
                {
                    this.appGrantListView.StartEditing(this.textBox, e.Item, e.SubItem);
                }
            }
        }

        /// <summary>
        /// Ignores empty text, so clearing a cell leaves OptValue unchanged and raises no event.
        /// Rejected input has its DisplayText set to empty and also leaves OptValue unchanged.
        /// </summary>
        private void appGrantListView_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            if ((e.SubItem == 1) && (e.DisplayText != String.Empty))
            {
                PropListItem propListItem = (PropListItem)e.Item.Tag;
                if (propListItem.OptValueType == "typeList")
                {
                    try
                    {
                        // The Text is a member of the value list
                        bool found = false;
                        // Exact, case-sensitive comparison. The first matching entry becomes
                        // OptValue as a string.
                        foreach (string orgType in propListItem.TypeList)
                        {
                            if (e.DisplayText == orgType)
                            {
                                found = true;
                                propListItem.OptValue = orgType;
                                break;
                            }
                        }
                        // The Text is not a member of the value list or array.
                        if (!found)
                        {
                            e.DisplayText = String.Empty;
                            // Thrown only to reach the catch just below, which logs the rejection.
                            // Nothing leaves this method.
                            throw new FormatException("Wrong format!");
                        }
                    }
                    catch (FormatException)
                    {
                        Trace.WriteLine("The value entered was not a member of the valuelist", "Debug");
                    }                    
                }
                else if (propListItem.OptValueType == "typeBoolean")
                {
                    try
                    {
                        // Determine whether DisplayText is parseable as a Boolean.
                        bool parsedBool = Convert.ToBoolean(e.DisplayText);
                        propListItem.OptValue = parsedBool;
                    }
                    catch (FormatException)
                    {

                        e.DisplayText = String.Empty;
                        Trace.WriteLine("The string must equal System.Boolean.TrueString or System.Boolean.FalseString.", "Debug");
                    }
                }
                else if (propListItem.OptValueType == "typeInteger")
                {
                    try
                    {
                        // Determine whether DisplayText is parseable as integer and is within the allowed rage.
                        int parseInt = Convert.ToInt32(e.DisplayText);
                        // Bounds are inclusive and are applied only when both are set. Example:
                        // with MinValue "1" and MaxValue "10", "10" is stored as the int 10, while
                        // "11" leaves OptValue unchanged and clears the text. Bound strings that
                        // are not numeric also throw and land in the catch.
                        if (propListItem.MinValue != null && propListItem.MaxValue != null)
                        {
                            if ((parseInt >= Convert.ToInt32(propListItem.MinValue)) && (parseInt <= Convert.ToInt32(propListItem.MaxValue)))
                            {
                                propListItem.OptValue = parseInt;
                            }
                            else
                            {
                                e.DisplayText = String.Empty;
                            }
                        }
                        else
                        {
                            propListItem.OptValue = parseInt;
                        }
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                    {
                        e.DisplayText = String.Empty;
                        Trace.WriteLine("The string must equal System.Integer ");
                    }
                }
                else  if (propListItem.OptValueType == "typeString") // default action take no action for type typeString, use ID from uas_properties.xml as value.
                {
                    ;
                }

                 this.appGrantListView.Items[e.Item.Index].Tag = propListItem; // Save the new value to the ListView hidden tag. This is needed to work when editing double click more than once.

                 e.Item.Tag = propListItem; // Save the new value to the ListView hidden tag

                 // Runs for every non-empty edit, including rejected ones whose DisplayText was
                 // just cleared, so listeners may see an unchanged OptValue.
                 this.SecondaryListViewValueChangedActivate(sender, e);
            }
        }

        /// <summary>
        /// The event args carry the combo's selected index and its Tag object, not the selected
        /// text.
        /// </summary>
        private void ComboBoxIndexChangedActivate(object sender, EventArgs e)
        {
            if (ComboBoxIndexChanged != null)
            {
                // Switch between secondary lisrViews because of the ComboBox, should be adjusted to for support more that two datalayouts.
                PropListEventArgs pPropList = new PropListEventArgs(this.GrantComboBox.SelectedIndex, this.GrantComboBox.Tag);
                ComboBoxIndexChanged(this, pPropList);
            }
        }

        private void SecondaryListViewIndexChangedActivate(object sender, EventArgs e)
        {
            if (this.SecondaryListViewIndexChanged != null)
            {
                // The cast requires a PropListEventArgs. The only caller,
                // appGrantListView_SelectedIndexChanged, passes one.
                this.SecondaryListViewIndexChanged(this, (PropListEventArgs)e);
            }
        }

        private void SecondaryListViewValueChangedActivate(object sender, EventArgs e)
        {
            if (this.SecondaryListViewValueChanged != null)
            {
                // The cast requires SubItemEndEditingEventArgs. This is only called from the
                // end-editing handler. Index is the row index and Tag is the row's PropListItem.
                SubItemEndEditingEventArgs epValue = (SubItemEndEditingEventArgs)e;
                PropListItem pItem = (PropListItem)epValue.Item.Tag;

                PropListEventArgs pPropList = new PropListEventArgs(epValue.Item.Index, pItem);
                this.SecondaryListViewValueChanged(this, pPropList);
            }
        }

        /// <summary>
        /// Forwards the args unchanged, with this control as the sender.
        /// </summary>
        private void PrimaryListViewIndexCheckedActivate(object sender, PropListCheckEventArgs e)
        {
            if (this.PrimaryListViewIndexChecked != null)
            {
                this.PrimaryListViewIndexChecked(this, e);
            }
        }

        /// <summary>
        /// Forwards the args unchanged, with this control as the sender.
        /// </summary>
        private void SecondaryListViewIndexCheckedActivate(object sender, PropListCheckEventArgs e)
        {
            if (this.SecondaryListViewIndexChecked != null)
            {
                this.SecondaryListViewIndexChecked(this, e);
            }
        }

        /// <summary>
        /// MultiSelect is false, so only the first selected item matters. Unlike the secondary
        /// list, this handler updates the description but raises no event.
        /// </summary>
        private void uasGrantListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection collectItems = uasGrantListView.SelectedItems;
            if (collectItems.Count > 0)
            {
                PropListItem pItem = (PropListItem)collectItems[0].Tag;
                this.SetPropertyDescription(pItem.Text, pItem.Description);
            }
        }

        /// <summary>
        /// Updates the description first, then raises SecondaryListViewIndexChanged with the
        /// selected row index and item.
        /// </summary>
        private void appGrantListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection collectItems = appGrantListView.SelectedItems;
            if (collectItems.Count > 0)
            {
               // Update value description
                PropListItem pItem = (PropListItem)collectItems[0].Tag;
                this.SetPropertyDescription(pItem.Text, pItem.Description);

                PropListEventArgs pPropList = new PropListEventArgs(appGrantListView.SelectedIndices[0], pItem);
                this.SecondaryListViewIndexChangedActivate(sender, pPropList);
            }
        }

        public bool isUpdatingListView
        {
            get { return _isUpdatingListView; }
            set { _isUpdatingListView = value; }
        }

        /// <summary>
        /// Index 0 shows the primary list and index 1 the secondary list. Any other index leaves
        /// visibility unchanged. The description is cleared because it belonged to the previously
        /// shown list.
        /// </summary>
        private void GrantComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = GrantComboBox.SelectedIndex;
            PropDescRichText.Text = string.Empty;
            _isUpdatingListView = true;
            switch (index)
            {
                case 0:
                    appGrantListView.Visible = false;
                    uasGrantListView.Visible = true;
                    break;
                case 1:
                    appGrantListView.Visible = true;
                    uasGrantListView.Visible = false;
                    break;
                default:
                    break;
            }
            _isUpdatingListView = false;
            // Raised after the swap, so handlers see the new list visibility.
            this.ComboBoxIndexChangedActivate(sender, e);
        }

        private void PropListCtrl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ItemCheck fires before Checked changes. OrgChkEvArg passes along the original args, so a
        /// handler can change NewValue on them to alter the outcome.
        /// </summary>
        private void uasGrantListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            PropListItem pItem = (PropListItem)this.uasGrantListView.Items[e.Index].Tag;
            PropListCheckEventArgs pPropList = new PropListCheckEventArgs(e.Index, pItem, e.CurrentValue, e.NewValue);
            pPropList.OrgChkEvArg = e;
            this.PrimaryListViewIndexCheckedActivate(sender, pPropList);
 
        }

        private void appGrantListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            PropListItem pItem = (PropListItem)this.appGrantListView.Items[e.Index].Tag;
            PropListCheckEventArgs pPropList = new PropListCheckEventArgs(e.Index, pItem, e.CurrentValue, e.NewValue);
            pPropList.OrgChkEvArg = e;

            // Checking a row opens its value editor, the same as clicking the value cell.
            // Unchecking does not open it.
            if (e.NewValue == CheckState.Checked)
            {   // Behavior like a double click activation when user checks the item
                appGrantListView_SubItemClicked(sender, new SubItemEventArgs(this.appGrantListView.Items[e.Index], 1)); // 1 is the sub itemindex of the value in the listview
            }

            this.SecondaryListViewIndexCheckedActivate(sender, pPropList);
        }

        /// <summary>
        /// With true, the editors are hidden and added to this control, and the click and end-edit
        /// handlers are subscribed. With false, they are removed and unsubscribed. Each call with
        /// true adds one more subscription, and each call with false removes one.
        /// </summary>
        public void EnableSecondaryListViewEditing(bool status)
        {
            if (status == true)
            {
                this.textBox.Hide();
                this.Controls.Add(this.textBox);
                this.comboBox.Hide();
                this.Controls.Add(this.comboBox);

                this.appGrantListView.SubItemClicked += new SubItemEventHandler(appGrantListView_SubItemClicked);
                this.appGrantListView.SubItemEndEditing += new SubItemEndEditingEventHandler(appGrantListView_SubItemEndEditing);
            }
            else
            {
                this.textBox.Show();
                this.Controls.Remove(this.textBox);
                this.comboBox.Show();
                this.Controls.Remove(this.comboBox);

                this.appGrantListView.SubItemClicked -= new SubItemEventHandler(appGrantListView_SubItemClicked);
                this.appGrantListView.SubItemEndEditing -= new SubItemEndEditingEventHandler(appGrantListView_SubItemEndEditing);
            }
        }

        /// <summary>
        /// Returns the Tags (PropListItems) of the checked rows in CheckedItems order. The out list
        /// is always new and is empty when nothing is checked.
        /// </summary>
        public void GetCheckedListItems(PropView PropList, out ArrayList checkedItems)
        {
            checkedItems = new ArrayList();
            ListView.CheckedListViewItemCollection collectCheckedItems;
            if (PropList == PropView.PrimaryListView)
                 collectCheckedItems = uasGrantListView.CheckedItems;
            else
                collectCheckedItems = appGrantListView.CheckedItems;

            foreach (ListViewItem checkedItem in collectCheckedItems)
            {
                checkedItems.Add(checkedItem.Tag);
            }
        }

        public void ClearListViewItems(PropView PropList)
        {
            if (PropList == PropView.PrimaryListView)
                uasGrantListView.Items.Clear();
            else
                appGrantListView.Items.Clear();
        }

        /// <summary>
        /// Acts only on the primary list, matching by ListViewItem.Name. Nothing happens if no row
        /// has that key.
        /// </summary>
        public void RemoveItem(string Name)
        {
            this.uasGrantListView.Items.RemoveByKey(Name);
        }

        /// <summary>
        /// Checks each toplevel item and target the item with the specified definition.
        /// If the item is checked then the result to true else is the result false. 
        /// </summary>
        /// <param name="pItem">PropListItem set the property for which item to be checked.</param>
        /// <returns></returns>
        public bool isCheckedItem(PropListItem pItem)
        {
            // Rows are matched by PropListItem.Definition. The first match decides the result, and
            // false is returned when no row matches.
            foreach (ListViewItem item in this.uasGrantListView.Items)
            {
                if (((PropListItem)item.Tag).Definition == pItem.Definition)
                {
                    if (item.Checked == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            return false;
        }

        public void AddListItem(PropView PropList, PropListItem pItem)
        {
            ListViewItem myListViewItem = new ListViewItem();

            // A row with empty Text shows the Definition instead.
            if (pItem.Text == String.Empty)
            {
                myListViewItem.Text = pItem.Definition;
            }
            else
            {
                myListViewItem.Text = pItem.Text;
            }
            myListViewItem.Tag = pItem;
            // Always adds subitem 1, using an empty string when OptValue is null. The editor
            // handlers edit index 1, so every row needs it.
            if (pItem.OptValue != null)
            {
                myListViewItem.SubItems.Add(pItem.OptValue.ToString());
            }
            else
            {
                myListViewItem.SubItems.Add("");
            }

            if (PropList == PropView.PrimaryListView)
                this.uasGrantListView.Items.Add(myListViewItem);
            else
                this.appGrantListView.Items.Add(myListViewItem);
        }

        public void AddListItem(PropView PropList, PropListItem pItem, CheckState checkedState)
        {
            ListViewItem myListViewItem = new ListViewItem();

            if (pItem.Text == String.Empty)
            {
                myListViewItem.Text = pItem.Definition;
            }
            else
            {
                myListViewItem.Text = pItem.Text;
            }
            myListViewItem.Tag = pItem;

            // Only Checked ticks the box. Indeterminate is shown as unchecked.
            if (checkedState == CheckState.Checked)
                myListViewItem.Checked = true;
            else
                myListViewItem.Checked = false;

            // Items marked as not existing on the controller are drawn in italics.
            if (!pItem.ExistsOnTheController)
            {
                Font f = myListViewItem.Font;
                myListViewItem.Font = new Font(f.FontFamily, f.Size, FontStyle.Italic);
            }

            if (pItem.OptValue != null)
            {
                myListViewItem.SubItems.Add(pItem.OptValue.ToString());
            }
            else
            {
                myListViewItem.SubItems.Add("");
            }

            if (PropList == PropView.PrimaryListView)
                this.uasGrantListView.Items.Add(myListViewItem);
            else
                this.appGrantListView.Items.Add(myListViewItem);
        }

        /// <summary>
        /// Selects which list a method acts on. Any value other than PrimaryListView targets the
        /// secondary list.
        /// </summary>
        public enum PropView
        {
            PrimaryListView,
            SecondaryListView
        }

        /// <summary>
        /// Makes the header clickable so column clicks sort, narrows column 0 to 150, and adds a
        /// "Value" header. Each call adds another column.
        /// </summary>
        public void AddColumnToPrimaryListView()
        {
            this.uasGrantListView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.uasGrantListView.Columns[0].Text = "Name";
            this.uasGrantListView.Columns[0].Width = 150;

            ColumnHeader uasGrantListViewValue = new ColumnHeader();
            uasGrantListViewValue.Text = "Value";
            this.uasGrantListView.Columns.Add(uasGrantListViewValue);
        }

        /// <summary>
        /// Removes column index 1, so it expects an earlier AddColumnToPrimaryListView. With only
        /// one column, RemoveAt throws ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveColumnFromPrimaryListView()
        {
            this.uasGrantListView.HeaderStyle = ColumnHeaderStyle.None;
            this.uasGrantListView.Columns.RemoveAt(1);
        }

        public void AddColumnToSecondaryListView()
        {
            // Nonclickable, so this list has no sorting.
            this.appGrantListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.appGrantListView.Columns[0].Text = "Name";
            this.appGrantListView.Columns[0].Width = 150;

            ColumnHeader appGrantListViewValue = new ColumnHeader();
            appGrantListViewValue.Text = "Value";
            this.appGrantListView.Columns.Add(appGrantListViewValue);
        }

        public void RemoveColumnFromSecondaryListView()
        {
            this.appGrantListView.HeaderStyle =ColumnHeaderStyle.None;
            this.appGrantListView.Columns.RemoveAt(1);
        }

        public void AddComboBoxItem(string itemText)
        {
            this.GrantComboBox.Items.Add(itemText);

            // The first entry added is selected automatically. That raises
            // GrantComboBox_SelectedIndexChanged, which shows the primary list and raises
            // ComboBoxIndexChanged.
            if (this.GrantComboBox.Items.Count == 1)
            {
                this.GrantComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// After Clear, the header is inserted in bold at the caret, then the text on a new line in
        /// regular style. Both fonts copy the box's current family and size.
        /// </summary>
        public void SetPropertyDescription(string header, string text)
        {
            // Set value description
            PropDescRichText.Clear();
            PropDescRichText.SelectionFont = new Font(PropDescRichText.Font.FontFamily, PropDescRichText.Font.Size, FontStyle.Bold);
            PropDescRichText.SelectedText = header;
            PropDescRichText.SelectionFont = new Font(PropDescRichText.Font.FontFamily, PropDescRichText.Font.Size, FontStyle.Regular);
            PropDescRichText.SelectedText = "\n" + text;
        }

        public void ShowCheckBoxes(PropView PropList, bool show)
        {
            if (PropList == PropView.PrimaryListView)
                this.uasGrantListView.CheckBoxes = show;
            else
                this.appGrantListView.CheckBoxes = show;
        }

        /// <summary>
        /// Both lists are docked to fill the same panel, so visibility alone decides which one
        /// shows. The secondary list starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.uasGrantListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.appGrantListView = new ListViewEx.ListViewEx();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GrantComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PropDescRichText = new UiUASAdmin.ReadOnlyRichTextBox();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.uasGrantListView);
            this.panel2.Controls.Add(this.appGrantListView);
            this.panel2.Location = new System.Drawing.Point(3, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(272, 190);
            this.panel2.TabIndex = 1;
            // 
            // uasGrantListView
            // 
            this.uasGrantListView.CheckBoxes = true;
            this.uasGrantListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.uasGrantListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uasGrantListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.uasGrantListView.HideSelection = false;
            this.uasGrantListView.Location = new System.Drawing.Point(0, 0);
            this.uasGrantListView.MultiSelect = false;
            this.uasGrantListView.Name = "uasGrantListView";
            this.uasGrantListView.Size = new System.Drawing.Size(272, 190);
            this.uasGrantListView.TabIndex = 1;
            this.uasGrantListView.UseCompatibleStateImageBehavior = false;
            this.uasGrantListView.View = System.Windows.Forms.View.Details;
            this.uasGrantListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.uasGrantListView_ItemCheck);
            this.uasGrantListView.SelectedIndexChanged += new System.EventHandler(this.uasGrantListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 150;
            // 
            // appGrantListView
            // 
            this.appGrantListView.AllowColumnReorder = true;
            this.appGrantListView.CheckBoxes = true;
            this.appGrantListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.appGrantListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.appGrantListView.DoubleClickActivation = false;
            this.appGrantListView.FullRowSelect = true;
            this.appGrantListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.appGrantListView.HideSelection = false;
            this.appGrantListView.Location = new System.Drawing.Point(0, 0);
            this.appGrantListView.MultiSelect = false;
            this.appGrantListView.Name = "appGrantListView";
            this.appGrantListView.Size = new System.Drawing.Size(272, 190);
            this.appGrantListView.TabIndex = 1;
            this.appGrantListView.UseCompatibleStateImageBehavior = false;
            this.appGrantListView.View = System.Windows.Forms.View.Details;
            this.appGrantListView.Visible = false;
            this.appGrantListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.appGrantListView_ItemCheck);
            this.appGrantListView.SelectedIndexChanged += new System.EventHandler(this.appGrantListView_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 150;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GrantComboBox);
            this.panel3.Location = new System.Drawing.Point(3, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(272, 25);
            this.panel3.TabIndex = 2;
            // 
            // GrantComboBox
            // 
            this.GrantComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrantComboBox.Location = new System.Drawing.Point(0, 0);
            this.GrantComboBox.Name = "GrantComboBox";
            this.GrantComboBox.Size = new System.Drawing.Size(272, 21);
            this.GrantComboBox.TabIndex = 0;
            this.GrantComboBox.SelectedIndexChanged += new System.EventHandler(this.GrantComboBox_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PropDescRichText);
            this.panel1.Location = new System.Drawing.Point(3, 228);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(271, 100);
            this.panel1.TabIndex = 3;
            // 
            // PropDescRichText
            // 
            this.PropDescRichText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropDescRichText.Location = new System.Drawing.Point(0, 0);
            this.PropDescRichText.Name = "PropDescRichText";
            this.PropDescRichText.Size = new System.Drawing.Size(271, 100);
            this.PropDescRichText.TabIndex = 0;
            this.PropDescRichText.Text = "";
            // 
            // PropListCtrl
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "PropListCtrl";
            this.Size = new System.Drawing.Size(280, 333);
            this.Load += new System.EventHandler(this.PropListCtrl_Load);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void uasGrantListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortListViewContent(uasGrantListView, ref sortOrderuasGrantListView, e);

        }

        /// <summary>
        /// Switches between Ascending and Descending. Assigning ListViewItemSorter makes the list
        /// sort by the clicked column index. A None order matches neither branch, so nothing
        /// happens.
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
}


    #region MyEventArgs

    /// <summary>
    /// For secondary-list events, Tag holds the row's PropListItem. For ComboBoxIndexChanged, it
    /// holds the combo box's Tag.
    /// </summary>
    public class PropListEventArgs : EventArgs
    {
        private int _index;
        private object _tag;

        public PropListEventArgs(int index, object tag)
        {
            _index = index;
            _tag = tag;
        }

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }
    }

    /// <summary>
    /// Copies the index, item and old and new check states at the time of the ItemCheck.
    /// OrgChkEvArg is set after construction by the ItemCheck handlers.
    /// </summary>
    public class PropListCheckEventArgs : EventArgs
    {
        private int _index;
        private object _tag;
        private CheckState _currentValue;
        private CheckState _newValue;
        private ItemCheckEventArgs _orgChkEvArg;

        public PropListCheckEventArgs(int index, object tag, CheckState currentValue, CheckState newValue)
        {
            _index = index;
            _tag = tag;
            _currentValue = currentValue;
            _newValue = newValue;
        }

        public ItemCheckEventArgs OrgChkEvArg
        {
            get
            {
                return _orgChkEvArg;
            }
            set
            {
                _orgChkEvArg = value;
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        public CheckState NewValue
        {
            get 
            { 
                return _newValue; 
            }
            set 
            {
                _newValue = value;
            }
        }

        public CheckState CurrentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                _currentValue = value;
            }
        }
    }

    #endregion
}
