internal interface IMemberInvoker
{
    long Token { get; }
    bool IsStatic { get; }
    bool HasReturnValue { get; }
    /// <summary>
    /// Arguments may be null; the result may be null, for instance when nothing is returned.
    /// </summary>
    object? Invoke(object target, object?[]? arguments);
}
