using System.Drawing;

using System.Windows.Forms;

using Ima = System.Drawing.Image;

namespace ListViewEx
{
	#region ListViewEx
    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
	#endregion
}
