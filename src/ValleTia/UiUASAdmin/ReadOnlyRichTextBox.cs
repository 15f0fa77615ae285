using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ValleTia.UiUASAdmin
{
    /// <summary>
    /// Rich text box that is always read-only and cannot take focus.
    /// </summary>
    public class ReadOnlyRichTextBox : RichTextBox
    {
        /// <summary>
        /// Parent must not be null; a parentless control throws here when it gets focus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            // Move focus to the parent. By not allowing focus to reach
            // the control, the user won't be able to cut/paste the text.
            this.Parent.Focus();
        }


        protected override void OnEnter(EventArgs e)
        {
            // Do nothing.  Prevent focus from reaching this control.
        }

        /// <summary>
        /// Hides the base property so the designer or callers cannot turn read-only off.
        /// </summary>
        [DefaultValue(true)]
        public new bool ReadOnly
        {
            get
            {
                return true;
            }
            set
            {
                // Always read-only; assignments are ignored.
            }
        }

        [DefaultValue(false)]
        public new bool TabStop
        {
            get
            {
                return false;
            }

            set
            {
                // Do nothing.
            }
        }

        public ReadOnlyRichTextBox()
        {
            // Changes made here have no effect from the designer.
            base.ReadOnly = true;
            base.TabStop = false;

            // Stops the control from being chosen by click or tab as a focus target.
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }

}
