/*
 * Holds the details of one failed operation as public fields set by the constructor: operation
 * type, index, message text, payload object and the caught exception.
 */
using System;

public sealed class FailureInfo
{
    public FailureInfo(OperationType operation, int index, string message, object payload, Exception error)
    {
        this.Operation = operation;
        this.Index = index;
        this.Error = error;
        this.Message = message;
        this.Payload = payload;
    }

    public OperationType Operation;
    public int Index;
    public string Message;
    public object Payload;
    public Exception Error;
}
