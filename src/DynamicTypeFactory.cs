using System.Reflection.Emit;
using System;
using System.Collections;
using System.Reflection;
using System.Text;


/// <summary>
/// Builds delegate types and delegate-factory types inside one run-only dynamic assembly named by a
/// fresh GUID, so names never clash between instances.
/// </summary>
internal sealed class DynamicTypeFactory {
  private ModuleBuilder moduleBuilder;
  private Hashtable delegateTypes;
  public Module DynamicModule;

  public DynamicTypeFactory() {
    this.delegateTypes = new Hashtable();
    string name = Guid.NewGuid().ToString();
    AssemblyName assemblyName = new AssemblyName(name);
    assemblyName.Version = new Version(1, 0, 0, 0);
    // The lookup tries AssemblyBuilder first and falls back to AppDomain, so whichever runtime
    // provides the static overload is used.
    Type[] parameterTypes = new Type[] { typeof(AssemblyName), typeof(AssemblyBuilderAccess) };
    MethodInfo defineAssembly = typeof(AssemblyBuilder).GetMethod("DefineDynamicAssembly", parameterTypes);
    if (defineAssembly == null) {
      defineAssembly = typeof(AppDomain).GetMethod("DefineDynamicAssembly", parameterTypes);
    }

    // The target argument is ignored when the static AssemblyBuilder overload is found; it is only
    // needed for the AppDomain instance method.
    AssemblyBuilder assemblyBuilder = (AssemblyBuilder)defineAssembly.Invoke(AppDomain.CurrentDomain, new object[]
    {
      assemblyName,
      AssemblyBuilderAccess.Run
    });
    this.moduleBuilder = assemblyBuilder.DefineDynamicModule(name);
    Module[] modules = this.moduleBuilder.Assembly.GetModules();
    this.DynamicModule = modules[0];
  }

  /// <summary>
  /// Caches the signature key on info, so a later call reuses it without rebuilding; equal keys
  /// share one delegate type.
  /// </summary>
  internal Type GetDelegateType(vxjav info, vxjcf signature) {
    if (info.qrswy == null) {
      info.qrswy = DynamicTypeFactory.BuildSignatureKey(signature.xlocg, signature.xloch);
    }

    // The Hashtable returns null for a missing key, which marks a type that has not yet been
    // defined.
    Type type = (Type)this.delegateTypes[info.qrswy];
    if (type != null) {
      return type;
    }

    type = this.DefineDelegateType(info.qrswy, signature.xlocg, signature.xloch);
    this.delegateTypes[info.qrswy] = type;
    return type;
  }

  /// <summary>
  /// Emits a small type holding the dynamic method and delegate type, whose only method calls
  /// CreateDelegate(delegateType, target) for each target it is given.
  /// </summary>
  internal object CreateDelegateFactory(DynamicMethod method, Type delegateType) {
    string text = Guid.NewGuid().ToString();
    TypeBuilder typeBuilder = this.moduleBuilder.DefineType(text, TypeAttributes.Sealed | TypeAttributes.Public | TypeAttributes.AutoClass, typeof(object));
    Type methodFieldType = typeof(DynamicMethod);
    Type typeFieldType = typeof(Type);
    // The field names are the first and second four-character slices of the type's GUID name, so
    // they differ from each other within this type.
    FieldBuilder methodField = typeBuilder.DefineField(text.Substring(0, 4), methodFieldType, FieldAttributes.Private);
    FieldBuilder typeField = typeBuilder.DefineField(text.Substring(4, 4), typeFieldType, FieldAttributes.Private);

    ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig, CallingConventions.Standard, new Type[]
    {
      methodFieldType,
      typeFieldType
    });
    // The base object constructor must run before the fields are stored, as any constructor must.
    ConstructorInfo baseConstructor = typeof(object).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
    ILGenerator ilgenerator = constructorBuilder.GetILGenerator();
    ilgenerator.Emit(OpCodes.Ldarg_0);
    ilgenerator.Emit(OpCodes.Call, baseConstructor);
    ilgenerator.Emit(OpCodes.Ldarg_0);
    ilgenerator.Emit(OpCodes.Ldarg_1);
    ilgenerator.Emit(OpCodes.Stfld, methodField);
    ilgenerator.Emit(OpCodes.Ldarg_0);
    ilgenerator.Emit(OpCodes.Ldarg_2);
    ilgenerator.Emit(OpCodes.Stfld, typeField);
    ilgenerator.Emit(OpCodes.Ret);

    ilgenerator = typeBuilder.DefineMethod(method.Name, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig, typeof(Delegate), new Type[]
    {
      typeof(object)
    }).GetILGenerator();
    // CreateDelegate(Type, object) binds the delegate's first argument to the target passed in.
    MethodInfo createDelegate = typeof(DynamicMethod).GetMethod("CreateDelegate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[]
    {
      typeof(Type),
      typeof(object)
    }, null);
    ilgenerator.Emit(OpCodes.Ldarg_0);
    ilgenerator.Emit(OpCodes.Ldfld, methodField);
    ilgenerator.Emit(OpCodes.Ldarg_0);
    ilgenerator.Emit(OpCodes.Ldfld, typeField);
    ilgenerator.Emit(OpCodes.Ldarg_1);
    ilgenerator.Emit(OpCodes.Callvirt, createDelegate);
    ilgenerator.Emit(OpCodes.Ret);
    // Constructor arguments must match the (DynamicMethod, Type) order declared above.
    return Activator.CreateInstance(typeBuilder.CreateType(), new object[]
    {
      method,
      delegateType
    });
  }

  /// <summary>
  /// A delegate type needs only the (object, IntPtr) constructor and Invoke with runtime-supplied
  /// bodies; the implementation flags tell the runtime to provide them.
  /// </summary>
  private Type DefineDelegateType(string name, Type returnType, Type[] parameterTypes) {
    TypeBuilder typeBuilder = this.moduleBuilder.DefineType(name, TypeAttributes.Sealed | TypeAttributes.Public | TypeAttributes.AutoClass, typeof(MulticastDelegate));
    typeBuilder.DefineConstructor(MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName, CallingConventions.Standard, new Type[]
    {
      typeof(object),
      typeof(IntPtr)
    }).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
    typeBuilder.DefineMethod("Invoke", MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, returnType, parameterTypes).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
    return typeBuilder.CreateType();
  }

  private static string BuildSignatureKey(Type returnType, Type[] parameterTypes) {
    if (parameterTypes.Length == 0) {
      // A null return type is only handled with no parameters; with parameters,
      // returnType.FullName would throw on null.
      if (returnType == null) {
        return "@";
      }

      return returnType.FullName + "@";
    }

    StringBuilder stringBuilder = new StringBuilder();
    stringBuilder.Append(returnType.FullName);
    stringBuilder.Append("@");
    Type[] array = parameterTypes;
    for (int i = 0; i < array.Length; i++) {
      Type type = array[i];
      stringBuilder.Append(type.FullName);
    }

    return stringBuilder.ToString();
  }
}
