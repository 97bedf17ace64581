/// <summary>
/// Type of AppConstants.AppPaths.CurrentStorage, a field nothing reads or sets.
/// </summary>
internal sealed class Storage
{
}
