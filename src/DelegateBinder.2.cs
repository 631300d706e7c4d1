using System;
using System.Reflection;
using System.Reflection.Emit;

internal sealed class DelegateBinder
{
  /// <summary>
  /// Closed-over info gives a ready delegate now; otherwise a factory is returned that builds one
  /// per target later.
  /// </summary>
  internal static vxjbz Bind(DynamicTypeFactory factory, vxjav info, MethodBase method) {
    vxjcf signature = new vxjcf(factory.DynamicModule, method);
    // The dynamic method must exist before the delegate type is looked up, since both come from
    // the same signature.
    DynamicMethod dynamicMethod = signature.hjdxb(info);
    Type type = factory.GetDelegateType(info, signature);
    if (info.xlobs) {
      return new vxjcb(dynamicMethod.CreateDelegate(type), info.xlobt);
    }

    object delegateFactory = factory.CreateDelegateFactory(dynamicMethod, type);
    return new vxjcc(dynamicMethod.Name, delegateFactory, info.xlobt);
  }
}
