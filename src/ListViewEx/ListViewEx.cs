using System;
using System.Drawing;

using System.Windows.Forms;

namespace ListViewEx
{
	#region ListViewEx
    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);

	/// <summary>
	/// ListView whose sub-items are edited in place: a click (or a double click, with
	/// DoubleClickActivation) on a sub-item raises SubItemClicked, a handler lays an editor over
	/// the cell with StartEditing, and SubItemEndEditing tells when the edit ends.
	/// </summary>
	public class ListViewEx : ListView
	{
		private bool _doubleClickActivation = false;
		private Control _editingControl;
		private ListViewItem _editItem;
		private int _editSubItem;

		public event SubItemEventHandler SubItemClicked;
		public event SubItemEndEditingEventHandler SubItemEndEditing;

		/// <summary>
		/// Edit on a double click instead of a single click.
		/// </summary>
		public bool DoubleClickActivation
		{
			get { return _doubleClickActivation; }
			set { _doubleClickActivation = value; }
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!_doubleClickActivation)
				EditSubItemAt(e.Location);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (_doubleClickActivation)
				EditSubItemAt(PointToClient(Cursor.Position));
		}

		private void EditSubItemAt(Point p)
		{
			ListViewHitTestInfo info = HitTest(p);
			if (info.Item != null && info.SubItem != null && SubItemClicked != null)
				SubItemClicked(this, new SubItemEventArgs(info.Item, info.Item.SubItems.IndexOf(info.SubItem)));
		}

		/// <summary>
		/// Lays the editor over the cell, in the coordinates of whatever parent the editor has,
		/// starting from the cell's text. Enter or leaving the editor commits, Escape cancels.
		/// </summary>
		public void StartEditing(Control editor, ListViewItem item, int subItem)
		{
			// Commits any edit still open first, which also unhooks its handlers, so an editor
			// reused here is not subscribed twice.
			EndEditing(true);

			Rectangle cell = RectangleToScreen(item.SubItems[subItem].Bounds);
			// The cell goes to screen coordinates and then into the parent's client coordinates.
			// An editor without a parent gets screen coordinates.
			editor.Bounds = editor.Parent == null ? cell : editor.Parent.RectangleToClient(cell);
			editor.Text = item.SubItems[subItem].Text;
			editor.Visible = true;
			editor.BringToFront();
			editor.Focus();

			_editingControl = editor;
			_editItem = item;
			_editSubItem = subItem;
			editor.Leave += new EventHandler(_editingControl_Leave);
			editor.KeyDown += new KeyEventHandler(_editingControl_KeyDown);
		}

		/// <summary>
		/// Ends a running edit. The handlers of SubItemEndEditing get the editor's text, or the
		/// cell's own text when cancelled; then the cell takes DisplayText unless Cancel is set.
		/// </summary>
		private void EndEditing(bool acceptChanges)
		{
			if (_editingControl == null)
				return;

			Control editor = _editingControl;
			// Cleared before anything else, so a nested call returns at the null check. Such a
			// call comes from Leave when hiding the editor or a SubItemEndEditing handler moves
			// focus.
			_editingControl = null;
			// Removing with a new delegate works because delegates with the same target and method
			// compare equal.
			editor.Leave -= new EventHandler(_editingControl_Leave);
			editor.KeyDown -= new KeyEventHandler(_editingControl_KeyDown);

			ListViewItem.ListViewSubItem cell = _editItem.SubItems[_editSubItem];
			// A cancelled editor goes back to the cell's text, so a combo box's selection does too.
			if (!acceptChanges)
				editor.Text = cell.Text;

			SubItemEndEditingEventArgs e = new SubItemEndEditingEventArgs(_editItem, _editSubItem, editor.Text, !acceptChanges);
			if (SubItemEndEditing != null)
				SubItemEndEditing(this, e);
			if (!e.Cancel)
				cell.Text = e.DisplayText;

			// Hidden only after the event, so handlers still see the editor as it was.
			editor.Visible = false;
		}

		private void _editingControl_Leave(object sender, EventArgs e)
		{
			EndEditing(true);
		}

		private void _editingControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				EndEditing(true);
			else if (e.KeyCode == Keys.Escape)
				EndEditing(false);
		}
	}
	#endregion
}
