/// <summary>
/// Fills static delegate fields at run time so that calling them reaches methods or constructors of
/// this class's own module. Each public Bind method takes metadata tokens masked by XOR with fixed
/// keys, restores them, and resolves the field, the delegate type and the target member through the
/// module handle set in the static constructor. It then passes them to a private builder. Static
/// methods are bound directly. Instance methods and constructors get a DynamicMethod, with
/// visibility checks skipped, that forwards its arguments, and the delegate is stored in the field.
/// </summary>
internal class MemberProxyBinder
{
	/// <summary>
	/// Each token arrives XORed with its key, and XOR with the same key restores it, since (t ^ k)
	/// ^ k == t; declaring-type tokens also use TypeTokenKey.
	/// </summary>
	private const int TypeTokenKey = 1189213636;

	private const int MethodTokenKey = 182717496;

	private const int ConstructorTokenKey = 1976932646;

	private const int FieldTokenKey = 1252695780;

	/// <summary>
	/// Every token is resolved against this handle, so each token must belong to the module that
	/// declares this class.
	/// </summary>
	private static System.ModuleHandle moduleHandle;

	static MemberProxyBinder()
	{
		moduleHandle = typeof(MemberProxyBinder).Assembly.ManifestModule.ModuleHandle;
	}

	/// <summary>
	/// Resolves a non-generic method and binds it; the cast to MethodInfo throws if the token names
	/// a constructor.
	/// </summary>
	public static void BindMethod(int typeToken, int methodToken, int fieldToken)
	{
		typeToken ^= TypeTokenKey;
		methodToken ^= MethodTokenKey;
		fieldToken ^= FieldTokenKey;
		System.RuntimeTypeHandle typeHandle = moduleHandle.ResolveTypeHandle(typeToken);
		System.RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle(methodToken);
		System.Reflection.FieldInfo fieldFromHandle = System.Reflection.FieldInfo.GetFieldFromHandle(moduleHandle.ResolveFieldHandle(fieldToken));
		System.Type typeFromHandle = System.Type.GetTypeFromHandle(typeHandle);
		System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(methodHandle);
		BindMethodDelegate(fieldFromHandle, typeFromHandle, method);
	}

	/// <summary>
	/// The declaring-type token gives the instantiated generic type, so GetMethodFromHandle returns
	/// the method on that instantiation rather than on the open definition.
	/// </summary>
	public static void BindGenericMethod(int typeToken, int methodToken, int declaringTypeToken, int fieldToken)
	{
		typeToken ^= TypeTokenKey;
		methodToken ^= MethodTokenKey;
		fieldToken ^= FieldTokenKey;
		System.RuntimeTypeHandle typeHandle = moduleHandle.ResolveTypeHandle(typeToken);
		System.Reflection.FieldInfo fieldFromHandle = System.Reflection.FieldInfo.GetFieldFromHandle(moduleHandle.ResolveFieldHandle(fieldToken));
		declaringTypeToken ^= TypeTokenKey;
		System.Type typeFromHandle = System.Type.GetTypeFromHandle(typeHandle);
		System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
		BindMethodDelegate(fieldFromHandle, typeFromHandle, method);
	}

	/// <summary>
	/// Same steps as BindMethod, but the member token is restored with ConstructorTokenKey and
	/// resolved as a constructor.
	/// </summary>
	public static void BindConstructor(int typeToken, int constructorToken, int fieldToken)
	{
		typeToken ^= TypeTokenKey;
		constructorToken ^= ConstructorTokenKey;
		fieldToken ^= FieldTokenKey;
		System.RuntimeTypeHandle typeHandle = moduleHandle.ResolveTypeHandle(typeToken);
		System.RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle(constructorToken);
		System.Reflection.FieldInfo fieldFromHandle = System.Reflection.FieldInfo.GetFieldFromHandle(moduleHandle.ResolveFieldHandle(fieldToken));
		System.Type typeFromHandle = System.Type.GetTypeFromHandle(typeHandle);
		System.Reflection.ConstructorInfo constructor = (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(methodHandle);
		BindConstructorDelegate(fieldFromHandle, typeFromHandle, constructor);
	}

	/// <summary>
	/// Constructor counterpart of BindGenericMethod, resolving the constructor on the instantiated
	/// declaring type.
	/// </summary>
	public static void BindGenericConstructor(int typeToken, int constructorToken, int declaringTypeToken, int fieldToken)
	{
		typeToken ^= TypeTokenKey;
		constructorToken ^= ConstructorTokenKey;
		fieldToken ^= FieldTokenKey;
		System.RuntimeTypeHandle typeHandle = moduleHandle.ResolveTypeHandle(typeToken);
		System.Reflection.FieldInfo fieldFromHandle = System.Reflection.FieldInfo.GetFieldFromHandle(moduleHandle.ResolveFieldHandle(fieldToken));
		declaringTypeToken ^= TypeTokenKey;
		System.Type typeFromHandle = System.Type.GetTypeFromHandle(typeHandle);
		System.Reflection.ConstructorInfo constructor = (System.Reflection.ConstructorInfo)System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(constructorToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
		BindConstructorDelegate(fieldFromHandle, typeFromHandle, constructor);
	}

	/// <summary>
	/// type is both the delegate type and the owner of the dynamic method; SetValue gets a null
	/// instance, so field must be static.
	/// </summary>
	private static void BindMethodDelegate(System.Reflection.FieldInfo field, System.Type type, System.Reflection.MethodInfo method)
	{
		// For a static method the field's delegate type is expected to match the method's own
		// signature, so no code is emitted.
		if (method.IsStatic)
		{
			field.SetValue(null, System.Delegate.CreateDelegate(field.FieldType, method));
			return;
		}
		System.Reflection.ParameterInfo[] parameters = method.GetParameters();
		// Instance methods get a leading receiver parameter: object for reference types, or a
		// by-ref of the declaring type for value types so the call acts on the caller's value. For
		// example, int M(string) on a class gives (object, string) returning int.
		int count = parameters.Length + 1;
		System.Type[] parameterTypes = new System.Type[count];
		parameterTypes[0] = ((!method.DeclaringType.IsValueType) ? typeof(object) : method.DeclaringType.MakeByRefType());
		for (int i = 1; i < count; i++)
		{
			parameterTypes[i] = parameters[i - 1].ParameterType;
		}
		// skipVisibility lets the body call members that the owner type could not normally reach.
		System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, method.ReturnType, parameterTypes, type, skipVisibility: true);
		System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
		EmitLoadArguments(iLGenerator, 1, count);
		// The opcode depends on the field's accessibility: callvirt when the field is
		// assembly-scoped, plain call otherwise.
		iLGenerator.Emit(field.IsAssembly ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, method);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
		System.Delegate value = dynamicMethod.CreateDelegate(type);
		field.SetValue(null, value);
	}

	/// <summary>
	/// The delegate takes exactly the constructor's parameters and returns the new object as the
	/// declaring type; newobj allocates the object and runs the constructor.
	/// </summary>
	private static void BindConstructorDelegate(System.Reflection.FieldInfo field, System.Type type, System.Reflection.ConstructorInfo constructor)
	{
		System.Reflection.ParameterInfo[] parameters = constructor.GetParameters();
		int count = parameters.Length;
		System.Type[] parameterTypes = new System.Type[count];
		for (int i = 0; i < count; i++)
		{
			parameterTypes[i] = parameters[i].ParameterType;
		}
		System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, type, skipVisibility: true);
		System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
		EmitLoadArguments(iLGenerator, 0, count);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Newobj, constructor);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
		System.Delegate value = dynamicMethod.CreateDelegate(type);
		field.SetValue(null, value);
	}

	/// <summary>
	/// Loads argument indexes from start up to last, exclusive, and emits nothing when start &gt;=
	/// last. Indexes 0 to 3 use the short opcodes, while others use ldarg.s with a byte operand,
	/// which limits them to 255.
	/// </summary>
	private static void EmitLoadArguments(System.Reflection.Emit.ILGenerator il, int start, int last)
	{
		for (int i = start; i < last; i++)
		{
			switch (i)
			{
			case 0:
				il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
				break;
			case 1:
				il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
				break;
			case 2:
				il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
				break;
			case 3:
				il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
				break;
			default:
				il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)i);
				break;
			}
		}
	}
}
