/// <summary>
/// Combo box and list item: shows its text and carries a value.
/// </summary>
public sealed class ComboItem
{
    private object value;
    private string text;

    public object GetValue()
    {
        return this.value;
    }

    public void SetValue(object value)
    {
        this.value = value;
    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string text)
    {
        this.text = text;
    }

    public override string ToString()
    {
        return this.text;
    }
}
