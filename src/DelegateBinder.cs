using System;
using System.Reflection;
using System.Reflection.Emit;

/// <summary>
/// Resolves encoded metadata tokens from this assembly's manifest module and stores generated
/// delegates in static fields.
/// </summary>
internal class DelegateBinder
{
	/// <summary>
	/// Each token kind is XORed with its own key before it is resolved.
	/// </summary>
	private const int TypeTokenKey = 512132266;

	private const int MethodTokenKey = 479449491;

	private const int ConstructorTokenKey = 443227414;

	private const int FieldTokenKey = 234196432;

	private static ModuleHandle moduleHandle;

	static DelegateBinder()
	{
		DelegateBinder.moduleHandle = typeof(DelegateBinder).Assembly.ManifestModule.ModuleHandle;
	}

	public static void BindMethod(int typeToken, int methodToken, int fieldToken)
	{
		RuntimeTypeHandle typeHandle = DelegateBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
		RuntimeMethodHandle methodHandle = DelegateBinder.moduleHandle.ResolveMethodHandle(methodToken ^ MethodTokenKey);
		FieldInfo field = FieldInfo.GetFieldFromHandle(DelegateBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
		Type delegateType = Type.GetTypeFromHandle(typeHandle);
		MethodInfo method = (MethodInfo)MethodBase.GetMethodFromHandle(methodHandle);
		DelegateBinder.SetMethodDelegate(field, delegateType, method);
	}

	public static void BindMethodInType(int typeToken, int methodToken, int declaringTypeToken, int fieldToken)
	{
		RuntimeTypeHandle typeHandle = DelegateBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
		FieldInfo field = FieldInfo.GetFieldFromHandle(DelegateBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
		Type delegateType = Type.GetTypeFromHandle(typeHandle);
		// Resolving against the declaring type's handle is needed for members of generic types.
		MethodInfo method = (MethodInfo)MethodBase.GetMethodFromHandle(DelegateBinder.moduleHandle.ResolveMethodHandle(methodToken ^ MethodTokenKey), DelegateBinder.moduleHandle.ResolveTypeHandle(declaringTypeToken ^ TypeTokenKey));
		DelegateBinder.SetMethodDelegate(field, delegateType, method);
	}

	public static void BindConstructor(int typeToken, int constructorToken, int fieldToken)
	{
		RuntimeTypeHandle typeHandle = DelegateBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
		RuntimeMethodHandle methodHandle = DelegateBinder.moduleHandle.ResolveMethodHandle(constructorToken ^ ConstructorTokenKey);
		FieldInfo field = FieldInfo.GetFieldFromHandle(DelegateBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
		Type delegateType = Type.GetTypeFromHandle(typeHandle);
		ConstructorInfo constructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(methodHandle);
		DelegateBinder.SetConstructorDelegate(field, delegateType, constructor);
	}

	public static void BindConstructorInType(int typeToken, int constructorToken, int declaringTypeToken, int fieldToken)
	{
		RuntimeTypeHandle typeHandle = DelegateBinder.moduleHandle.ResolveTypeHandle(typeToken ^ TypeTokenKey);
		FieldInfo field = FieldInfo.GetFieldFromHandle(DelegateBinder.moduleHandle.ResolveFieldHandle(fieldToken ^ FieldTokenKey));
		Type delegateType = Type.GetTypeFromHandle(typeHandle);
		ConstructorInfo constructor = (ConstructorInfo)MethodBase.GetMethodFromHandle(DelegateBinder.moduleHandle.ResolveMethodHandle(constructorToken ^ ConstructorTokenKey), DelegateBinder.moduleHandle.ResolveTypeHandle(declaringTypeToken ^ TypeTokenKey));
		DelegateBinder.SetConstructorDelegate(field, delegateType, constructor);
	}

	private static void SetMethodDelegate(FieldInfo field, Type delegateType, MethodInfo method)
	{
		// A static method binds directly to the field's own delegate type, with no IL needed.
		if (method.IsStatic)
		{
			field.SetValue(null, Delegate.CreateDelegate(field.FieldType, method));
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		int count = parameters.Length + 1;
		Type[] parameterTypes = new Type[count];
		// A value-type receiver is passed by reference so the call acts on the caller's instance,
		// not on a boxed copy. Any other receiver is typed as object.
		parameterTypes[0] = (method.DeclaringType.IsValueType ? method.DeclaringType.MakeByRefType() : typeof(object));
		for (int i = 1; i < count; i++)
		{
			parameterTypes[i] = parameters[i - 1].ParameterType;
		}
		// The owner is set to delegateType and skip-visibility is on, so the IL may call
		// non-public members.
		DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, parameterTypes, delegateType, true);
		ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
		ilgenerator.Emit(OpCodes.Ldarg_0);
		DelegateBinder.EmitLoadArguments(ilgenerator, 1, count);
		// The opcode depends on whether the field is internal, not on the method. Internal fields
		// get callvirt, which also null-checks the receiver.
		ilgenerator.Emit(field.IsAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
		ilgenerator.Emit(OpCodes.Ret);
		Delegate value = dynamicMethod.CreateDelegate(delegateType);
		field.SetValue(null, value);
	}

	private static void SetConstructorDelegate(FieldInfo field, Type delegateType, ConstructorInfo constructor)
	{
		ParameterInfo[] parameters = constructor.GetParameters();
		int count = parameters.Length;
		Type[] parameterTypes = new Type[count];
		for (int i = 0; i < count; i++)
		{
			parameterTypes[i] = parameters[i].ParameterType;
		}
		// No receiver slot is needed, because newobj creates the instance and the new object is
		// returned.
		DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, delegateType, true);
		ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
		DelegateBinder.EmitLoadArguments(ilgenerator, 0, count);
		ilgenerator.Emit(OpCodes.Newobj, constructor);
		ilgenerator.Emit(OpCodes.Ret);
		Delegate value = dynamicMethod.CreateDelegate(delegateType);
		field.SetValue(null, value);
	}

	private static void EmitLoadArguments(ILGenerator generator, int start, int end)
	{
		// Indexes 0 to 3 use short opcodes. Higher indexes use ldarg.s, which takes a byte, so
		// indexes above 255 would wrap.
		for (int i = start; i < end; i++)
		{
			switch (i)
			{
			case 0:
				generator.Emit(OpCodes.Ldarg_0);
				break;
			case 1:
				generator.Emit(OpCodes.Ldarg_1);
				break;
			case 2:
				generator.Emit(OpCodes.Ldarg_2);
				break;
			case 3:
				generator.Emit(OpCodes.Ldarg_3);
				break;
			default:
				generator.Emit(OpCodes.Ldarg_S, (byte)i);
				break;
			}
		}
	}
}
