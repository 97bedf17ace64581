/// <summary>
/// Classifies an outcome as success, error or information; values start at 1, so default zero
/// matches no member.
/// </summary>
internal enum ResultKind
{
    Success = 1,
    Error = 2,
    Information = 3 
}
