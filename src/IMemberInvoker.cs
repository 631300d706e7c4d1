internal interface IMemberInvoker
{
    long Token { get; }

    bool IsStatic { get; }

    bool IsVirtual { get; }

    /// <summary>
    /// Arguments arrive as an object array, and any result comes back typed as object.
    /// </summary>
    object Invoke(object target, object[] arguments);
}
