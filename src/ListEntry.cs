/// <summary>
/// List item whose display text, tooltip text and value are set only through the constructor;
/// ToString gives the text a list box shows and ToolTipContent the text the hover list box
/// displays.
/// </summary>
sealed class ListEntry : ListItemBase
{
	private string displayText;
	private string toolTipText;
	private object value;

	public ListEntry(string text, string toolTip, object value)
	{
		SetDisplayText(text);
		SetToolTipText(toolTip);
		SetValue(value);
	}

	public string GetDisplayText()
	{
		return displayText;
	}

	private void SetDisplayText(string text)
	{
		displayText = text;
	}

	public string GetToolTipText()
	{
		return toolTipText;
	}

	private void SetToolTipText(string text)
	{
		toolTipText = text;
	}

	public object GetValue()
	{
		return value;
	}

	private void SetValue(object value)
	{
		this.value = value;
	}

	public override string ToString()
	{
		return GetDisplayText();
	}

	public override string ToolTipContent()
	{
		return GetToolTipText();
	}
}
