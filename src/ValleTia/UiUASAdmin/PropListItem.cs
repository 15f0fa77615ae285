/*
 * Holds the data behind one PropListCtrl row: display text, description, a Definition key, the
 * current value and a type tag. It can also hold list choices and integer bounds. PropListCtrl
 * reads OptValueType to choose an editor and writes validated input back into OptValue.
 */
using System.Windows.Forms;
using System.Collections.Specialized;
namespace ValleTia.UiUASAdmin
{
	public class PropListItem
	{
		private string _text;
		private string _description;
		private string _definition;
		/// <summary>
		/// Starts as the value given to the constructor. PropListCtrl replaces it with a string,
		/// bool or int after a valid edit.
		/// </summary>
		private object _optValue;
        /// <summary>
        /// PropListCtrl checks for "typeBoolean", "typeList", "typeInteger" and "typeString". Any
        /// other value gets the text editor and no validation.
        /// </summary>
        private string _optValueType;
        private bool _existsOnController;
        private StringCollection _typeList;
        /// <summary>
        /// Parsed with Convert.ToInt32, and only when MaxValue is also set.
        /// </summary>
        private string _minValue;
        private string _maxValue;

		public string Text
		{
			get{ return _text;}
			set{_text = value;}
		}
		public string Description
		{
			get{ return _description;}
			set{ _description = value;}
		}

		public string Definition
		{
			get{ return _definition;}
			set{ _definition = value;}
		}

		public object OptValue
		{
			get{ return _optValue;}
			set{ _optValue = value;}
		}

        public string OptValueType
        {
            get { return _optValueType; }
            set { _optValueType = value; }
        }

        public bool ExistsOnTheController
        {
            get { return _existsOnController; }
            set { _existsOnController = value; }
        }

        public StringCollection TypeList
        {
            get { return _typeList; }
            set { _typeList = value; }
        }

        public string MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public string MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// Marks the item as existing on the controller and leaves TypeList null.
        /// </summary>
        public PropListItem(string text, string description, string definition, object optValue, string optValueType)
        {
            _text = text;
            _description = description;
            _definition = definition;
            _optValue = optValue;
            _optValueType = optValueType;
            _existsOnController = true;
        }

        public PropListItem(string text, string description, string definition, object optValue, string optValueType, bool existsOnController, StringCollection typelist)
        {
            _text = text;
            _description = description;
            _definition = definition;
            _optValue = optValue;
            _optValueType = optValueType;
            _existsOnController = existsOnController;
            _typeList = typelist;
        }

        /// <summary>
        /// Does not set _existsOnController, so it stays false and PropListCtrl draws the row in
        /// italics.
        /// </summary>
        public PropListItem(string text, string description, string definition, object optValue, string optValueType, StringCollection typelist)
        {
            _text = text;
            _description = description;
            _definition = definition;
            _optValue = optValue;
            _optValueType = optValueType;
            _typeList = typelist;
        }
    }
}
