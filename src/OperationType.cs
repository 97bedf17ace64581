/// <summary>
/// What a GatewayStore (database side) event was; carried by FailureInfo.
/// </summary>
public enum OperationType
{
    Connect,
    Disconnect,
    Message,
    Failure,
    CheckDatabase
}
