/*
 * Declares the event handler signatures for property list events and property list check events.
 */
namespace ValleTia.UiUASAdmin
{
    #region Delegates
    public delegate void PropListEventHandler(object sender, PropListEventArgs e);
    public delegate void PropListCheckEventHandler(object sender, PropListCheckEventArgs e);
    #endregion
    
}
