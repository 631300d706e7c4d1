using System;
using System.Reflection;
using System.Reflection.Emit;
/// <summary>
/// Fills static delegate fields with delegates to methods or constructors, resolved from tokens in
/// this assembly's manifest module.
/// </summary>
internal class ProxyBinder
{
  /// <summary>
  /// Each incoming token is XORed with the key for its kind before it is resolved; a wrong key
  /// gives a token that fails to resolve.
  /// </summary>
  private const int TypeTokenKey = 1536954950;
  private const int MethodTokenKey = 2108814114;
  private const int ConstructorTokenKey = 844506227;
  private const int FieldTokenKey = 932569416;

  private static ModuleHandle moduleHandle;

  static ProxyBinder() {
    ProxyBinder.moduleHandle = typeof(ProxyBinder).Assembly.ManifestModule.ModuleHandle;
  }

  public static void BindMethod(int typeToken, int methodToken, int fieldToken) {
    RuntimeTypeHandle typeHandle = ProxyBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
    RuntimeMethodHandle methodHandle = ProxyBinder.moduleHandle.ResolveMethodHandle(methodToken ^ MethodTokenKey);
    FieldInfo field = FieldInfo.GetFieldFromHandle(ProxyBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
    ProxyBinder.SetMethodDelegate(field, Type.GetTypeFromHandle(typeHandle), (MethodInfo)MethodBase.GetMethodFromHandle(methodHandle));
  }

  public static void BindMethodInType(int typeToken, int methodToken, int declaringTypeToken, int fieldToken) {
    RuntimeTypeHandle typeHandle = ProxyBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
    FieldInfo field = FieldInfo.GetFieldFromHandle(ProxyBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
    // The declaring type handle is passed so that members of generic types resolve against the
    // right instantiation.
    MethodInfo method = (MethodInfo)MethodBase.GetMethodFromHandle(ProxyBinder.moduleHandle.ResolveMethodHandle(methodToken ^ MethodTokenKey), ProxyBinder.moduleHandle.ResolveTypeHandle(declaringTypeToken ^ TypeTokenKey));
    ProxyBinder.SetMethodDelegate(field, Type.GetTypeFromHandle(typeHandle), method);
  }

  public static void BindConstructor(int typeToken, int constructorToken, int fieldToken) {
    RuntimeTypeHandle typeHandle = ProxyBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
    RuntimeMethodHandle constructorHandle = ProxyBinder.moduleHandle.ResolveMethodHandle(constructorToken ^ ConstructorTokenKey);
    FieldInfo field = FieldInfo.GetFieldFromHandle(ProxyBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
    ProxyBinder.SetConstructorDelegate(field, Type.GetTypeFromHandle(typeHandle), (ConstructorInfo)MethodBase.GetMethodFromHandle(constructorHandle));
  }

  public static void BindConstructorInType(int typeToken, int constructorToken, int declaringTypeToken, int fieldToken) {
    RuntimeTypeHandle typeHandle = ProxyBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
    FieldInfo field = FieldInfo.GetFieldFromHandle(ProxyBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
    ConstructorInfo constructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(ProxyBinder.moduleHandle.ResolveMethodHandle(constructorToken ^ ConstructorTokenKey), ProxyBinder.moduleHandle.ResolveTypeHandle(declaringTypeToken ^ TypeTokenKey));
    ProxyBinder.SetConstructorDelegate(field, Type.GetTypeFromHandle(typeHandle), constructor);
  }

  /// <summary>
  /// A static method binds directly; an instance method needs a dynamic method whose first argument
  /// is the receiver.
  /// </summary>
  private static void SetMethodDelegate(FieldInfo field, Type ownerType, MethodInfo method) {
    if (method.IsStatic) {
      field.SetValue(null, Delegate.CreateDelegate(field.FieldType, method));
      return;
    }

    ParameterInfo[] parameters = method.GetParameters();
    int count = parameters.Length + 1;
    Type[] parameterTypes = new Type[count];
    // A value-type receiver is passed by reference so the call acts on the caller's value rather
    // than a boxed copy.
    parameterTypes[0] = method.DeclaringType.IsValueType ? method.DeclaringType.MakeByRefType() : typeof(object);
    for (int i = 1; i < count; i++) {
      parameterTypes[i] = parameters[i - 1].ParameterType;
    }

    // The dynamic method is owned by ownerType with visibility checks skipped, so it can reach
    // non-public members.
    DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, parameterTypes, ownerType, true);
    ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
    ilgenerator.Emit(OpCodes.Ldarg_0);
    ProxyBinder.EmitLoadArguments(ilgenerator, 1, count);
    // Assembly-visible fields get a virtual call and others a direct call, which chooses between
    // overridden and exact-method behavior.
    ilgenerator.Emit(field.IsAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
    ilgenerator.Emit(OpCodes.Ret);
    // CreateDelegate(ownerType) treats the type handle as the delegate type, so it must match the
    // dynamic method's signature.
    Delegate value = dynamicMethod.CreateDelegate(ownerType);
    field.SetValue(null, value);
  }

  private static void SetConstructorDelegate(FieldInfo field, Type ownerType, ConstructorInfo constructor) {
    ParameterInfo[] parameters = constructor.GetParameters();
    int count = parameters.Length;
    Type[] parameterTypes = new Type[count];
    for (int i = 0; i < count; i++) {
      parameterTypes[i] = parameters[i].ParameterType;
    }

    DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, ownerType, true);
    ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
    // Constructor arguments start at index 0 because there is no receiver; Newobj makes the
    // instance.
    ProxyBinder.EmitLoadArguments(ilgenerator, 0, count);
    ilgenerator.Emit(OpCodes.Newobj, constructor);
    ilgenerator.Emit(OpCodes.Ret);
    Delegate delegateForNewObj = dynamicMethod.CreateDelegate(ownerType);
    field.SetValue(null, delegateForNewObj);
  }

  /// <summary>
  /// Uses the short forms for indices 0 to 3 and Ldarg_S above that, which limits index values to
  /// 255.
  /// </summary>
  private static void EmitLoadArguments(ILGenerator ilgenerator, int first, int end) {
    for (int i = first; i < end; i++) {
      switch (i) {
        case 0:
          ilgenerator.Emit(OpCodes.Ldarg_0);
          break;
        case 1:
          ilgenerator.Emit(OpCodes.Ldarg_1);
          break;
        case 2:
          ilgenerator.Emit(OpCodes.Ldarg_2);
          break;
        case 3:
          ilgenerator.Emit(OpCodes.Ldarg_3);
          break;
        default:
          ilgenerator.Emit(OpCodes.Ldarg_S, (byte)i);
          break;
      }
    }
  }
}
