/*
 * Drives an editable list view through one committed edit and one cancelled edit. A simulated
 * mouse-up on a cell raises SubItemClicked, whose handler calls StartEditing to show a hidden text
 * box over that cell. SubItemEndEditing then reports how the edit ended: moving focus back to the
 * list commits the typed text, and Escape in the editor cancels it.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ListViewExTests
{
    [Fact]
    public void AnEditEndsCommittedOnLeaveOrCancelledOnEscape()
    {
        using (Form form = new Form { ClientSize = new Size(300, 200) })
        {
            ListViewEx.ListViewEx list = new ListViewEx.ListViewEx { View = View.Details, Dock = DockStyle.Fill };
            list.Columns.Add("Name", 100);
            list.Columns.Add("Value", 100);
            ListViewItem item = new ListViewItem("grant");
            item.SubItems.Add("old");
            list.Items.Add(item);
            TextBox editor = new TextBox { Visible = false };
            form.Controls.Add(editor);
            form.Controls.Add(list);
            string ended = null;
            list.SubItemClicked += (s, e) => list.StartEditing(editor, e.Item, e.SubItem);
            // ended joins the reported text with the way the edit ended, so a single string checks
            // both.
            list.SubItemEndEditing += (s, e) => ended = e.DisplayText + (e.Cancel ? " cancelled" : " committed");
            form.Show();

            // A click on the value cell starts the edit there, from the cell's text.
            Rectangle cell = item.SubItems[1].Bounds;
            // OnMouseUp is protected, so it is reached by reflection; five pixels in from the
            // corner lands inside the value cell.
            Invoke(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
            Assert.True(editor.Visible);
            Assert.Equal("old", editor.Text);
            // Editor and list have different parents, so both are compared in screen coordinates.
            Assert.Equal(list.RectangleToScreen(cell).Location, form.RectangleToScreen(editor.Bounds).Location);

            editor.Text = "new";
            list.Focus();
            // Lets the queued focus change run, so the editor loses focus and commits before the
            // asserts.
            Application.DoEvents();
            Assert.Equal("new committed", ended);
            Assert.Equal("new", item.SubItems[1].Text);
            Assert.False(editor.Visible);

            list.StartEditing(editor, item, 1);
            editor.Text = "typed";
            Invoke(editor, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            // After Escape the reported text is the cell's previous "new", not "typed", and the
            // cell keeps it.
            Assert.Equal("new cancelled", ended);
            Assert.Equal("new", item.SubItems[1].Text);
        }
    }

    private static void Invoke(Control control, string method, object args)
    {
        // The method is looked up on Control, but Invoke dispatches virtually, so an override in
        // the instance's class is what runs.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { args });
    }
}
