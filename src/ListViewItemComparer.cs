/*
 * Orders ListView items by the text of one sub-item column. Both texts are compared as numbers
 * when both parse as double, otherwise as DateTime when both parse, otherwise as strings. Any
 * order other than Ascending negates the result.
 */
using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Implements the manual sorting of items by columns.
/// </summary>
public sealed class ListViewItemComparer : IComparer
{
    public ListViewItemComparer(int column, SortOrder order)
    {
        theColumn = column;
        theOrder = order;
    }
    public int Compare(object x, object y)
    {
        ListViewItem A = x as ListViewItem;
        ListViewItem B = y as ListViewItem;
        string aValue, bValue;

        // A row with fewer sub-items than the column index compares as an empty string.
        if (A.SubItems.Count <= theColumn)
            aValue = string.Empty;
        else
            aValue = A.SubItems[theColumn].Text;
        if (B.SubItems.Count <= theColumn)
            bValue = string.Empty;
        else
            bValue = B.SubItems[theColumn].Text;

        int compareResult;
        double aDouble, bDouble;
        // Numeric comparison puts "9" before "10", which a plain string comparison would reverse.
        if (double.TryParse(aValue, out aDouble) && double.TryParse(bValue, out bDouble))
        {
            compareResult = aDouble.CompareTo(bDouble);
        }
        else
        {
            DateTime aDateTime, bDateTime;
            if (DateTime.TryParse(aValue, out aDateTime) && DateTime.TryParse(bValue, out bDateTime))
            {
                compareResult = aDateTime.CompareTo(bDateTime);
            }
            else
            {
                // A mixed pair such as "5" and "abc" falls through to a culture-sensitive string
                // comparison.
                compareResult = aValue.CompareTo(bValue);
            }
        }
        if (theOrder == SortOrder.Ascending)
            return compareResult;
        else
            return -compareResult;
    }
    readonly int theColumn;
    readonly SortOrder theOrder;
}
