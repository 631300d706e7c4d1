using System;
using System.Reflection;
using System.Reflection.Emit;

internal sealed class InvokerFactory
{
	/// <summary>
	/// A static signature gets one delegate created up front. Otherwise a factory is kept, so a
	/// delegate can be bound to each target later.
	/// </summary>
	internal static gssim Create(DynamicDelegateBuilder builder, gsshi signature, MethodBase method)
	{
		gssis gssis = new gssis(builder.DynamicModule, method);
		DynamicMethod dynamicMethod = gssis.brjgp(signature);
		Type type = builder.GetDelegateType(signature, gssis);
		if (signature.tbjrx)
		{
			return new StaticInvoker(dynamicMethod.CreateDelegate(type), signature.tbjry);
		}
		object factory = builder.CreateDelegateFactory(dynamicMethod, type);
		return new gssip(dynamicMethod.Name, factory, signature.tbjry);
	}
}
