namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Describes a method by numeric id and calls it with a target object and an argument array.
    /// </summary>
    internal interface IMethodInvoker
    {
        long Id { get; }

        bool IsStatic { get; }

        bool HasReturnValue { get; }

        object Invoke(object target, object[] arguments);
    }
}
