/// <summary>
/// Builds an xsjri for a method. The signature yields a dynamic method and the factory yields a
/// matching delegate type. descriptor.ikojr then selects a direct DelegateInvoker or an xsjrl
/// holding an emitted binder object.
/// </summary>
internal sealed class InvokerFactory
{
	internal static xsjri Create(DynamicDelegateFactory factory, xsjqe descriptor, System.Reflection.MethodBase method)
	{
		xsjqc signature = new xsjqc(factory.DynamicModule, method);
		System.Reflection.Emit.DynamicMethod dynamicMethod = signature.lwhmn(descriptor);
		System.Type type = factory.GetDelegateType(descriptor, signature);
		if (!descriptor.ikojr)
		{
			return new DelegateInvoker(dynamicMethod.CreateDelegate(type), descriptor.ikojs);
		}
		object obj = factory.CreateDelegateFactory(dynamicMethod, type);
		return new xsjrl(dynamicMethod.Name, obj, descriptor.ikojs);
	}
}
