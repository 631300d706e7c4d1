using System;
using System.Reflection.Emit;
/// <summary>
/// Holds a dynamic method and delegate type and binds the method to a new target on each call.
/// </summary>
internal sealed class BoundDelegateFactory
{
  private DynamicMethod method;
  private Type delegateType;
  public BoundDelegateFactory(DynamicMethod method, Type delegateType) {
    this.method = method;
    this.delegateType = delegateType;
  }

  public Delegate CreateDelegate(object target) {
    return this.method.CreateDelegate(this.delegateType, target);
  }
}
