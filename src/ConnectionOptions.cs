/// <summary>
/// Connection options of a ServerSettings entry. Nothing reads ServerSettings, so it carries no values.
/// </summary>
internal sealed class ConnectionOptions
{
}
