internal interface IMemberInvoker
{
    long Token { get; }

    bool IsStatic { get; }

    bool IsVirtual { get; }

    bool HasReturnValue { get; }

    /// <summary>
    /// Arguments arrive as an object array, and any result comes back typed as object.
    /// Arguments may be null; the result may be null, for instance when nothing is returned.
    /// </summary>
    object Invoke(object target, object[] arguments);
}
