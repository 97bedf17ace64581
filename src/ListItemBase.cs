/// <summary>
/// Base of the items HoverToolTipListBox shows a tooltip for.
/// </summary>
public abstract class ListItemBase
{
    public abstract string ToolTipContent();
}
