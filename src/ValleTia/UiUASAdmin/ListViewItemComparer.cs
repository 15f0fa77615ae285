using System.Collections;
using System.Windows.Forms;

namespace ValleTia.UiUASAdmin
{
	/// <summary>
	/// Sorts list view items by the text of one column, ascending. A row without that column
	/// sorts as empty text.
	/// </summary>
	public class ListViewItemComparerAsc : IComparer
	{
		private int m_column;

		public ListViewItemComparerAsc(int column)
		{
			m_column = column;
		}

		public virtual int Compare(object x, object y)
		{
			return string.Compare(GetText((ListViewItem)x), GetText((ListViewItem)y));
		}

		private string GetText(ListViewItem item)
		{
			return m_column < item.SubItems.Count ? item.SubItems[m_column].Text : string.Empty;
		}
	}

	/// <summary>
	/// Sorts list view items by the text of one column, descending.
	/// </summary>
	public class ListViewItemComparerDesc : ListViewItemComparerAsc
	{
		public ListViewItemComparerDesc(int column) : base(column)
		{
		}

		public override int Compare(object x, object y)
		{
			return base.Compare(y, x);
		}
	}
}
