/// <summary>
/// Type of AppConstants.Paths.scanHandler, a field nothing reads or sets.
/// </summary>
internal sealed class ScanHandler
{
}
