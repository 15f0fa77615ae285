using System;
using System.Windows.Forms;

namespace ListViewEx
{
    /// <summary>
    /// EventArgs Class holding additional information about event.
    /// </summary>
    public class SubItemEventArgs : EventArgs
    {
        private ListViewItem _item;
        private int _subItemIndex = -1;

        /// <summary>
        /// Constructor for SubItemEventArgs.
        /// </summary>
        /// <param name="item">The ListViewItem the event is about.</param>
        /// <param name="subItem">Index of Subitem the event is about.</param>
        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            // The index is stored unchecked and never compared with item.SubItems.Count, so
            // handlers must not assume it is in range.
            _subItemIndex = subItem;
            // Item is stored without a null check.
            _item = item;
        }

        /// <summary>
        /// SubItem Index.
        /// </summary>
        public int SubItem
        {
            get { return _subItemIndex; }
        }

        /// <summary>
        /// ListViewItem the event is about.
        /// </summary>
        public ListViewItem Item
        {
            get { return _item; }
        }
    }

    /// <summary>
    /// EventArgs Class used after editing a ListViewItem by the user.
    /// </summary>
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        private string _text = string.Empty;
        /// <summary>
        /// The constructor always overwrites both defaults, so Cancel starts as whatever value the
        /// raiser passed, not true.
        /// </summary>
        private bool _cancel = true;

        /// <summary>
        /// Constructor for SubItemEndEditingEventArgs.
        /// </summary>
        /// <param name="item">The ListViewItem the event is about.</param>
        /// <param name="subItem">Index of Subitem the event is about.</param>
        /// <param name="display">String the user entered.</param>
        /// <param name="cancel">Sets if action shall be canceled.</param>
        public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string display, bool cancel) : base(item, subItem) 
        {
            _text = display;
            _cancel = cancel;
        }

        /// <summary>
        /// Text the user has entered. Can be changed in EndEditing-Event.
        /// </summary>
        public string DisplayText
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Sets if the user's input shall be canceled.
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            // Every handler of one event gets this same instance, so each sees the value an
            // earlier handler set.
            set { _cancel = value; }
        }
    }
}
