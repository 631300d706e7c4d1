using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

/// <summary>
/// Emits delegate types and delegate-factory types into a single run-only dynamic assembly, and
/// caches each delegate type by its signature key.
/// </summary>
internal sealed class DynamicDelegateBuilder
{
	public DynamicDelegateBuilder()
	{
		this.delegateTypeCache = new Hashtable();
		// A fresh GUID name keeps each builder's assembly apart from any other dynamic assembly in
		// the process.
		Guid guid = Guid.NewGuid();
		string text = guid.ToString();
		AssemblyName name = new AssemblyName(text);
		name.Version = new Version(1, 0, 0, 0);
		Type[] parameterTypes = new Type[]
		{
			typeof(AssemblyName),
			typeof(AssemblyBuilderAccess)
		};
		// The method is looked up by reflection on AssemblyBuilder first and on AppDomain second,
		// so whichever one the runtime exposes is used.
		MethodInfo method = typeof(AssemblyBuilder).GetMethod("DefineDynamicAssembly", parameterTypes);
		if (method == null)
		{
			method = typeof(AppDomain).GetMethod("DefineDynamicAssembly", parameterTypes);
		}
		// The AppDomain instance is passed as the target. For the static AssemblyBuilder overload,
		// reflection ignores that target.
		AssemblyBuilder assemblyBuilder = (AssemblyBuilder)method.Invoke(AppDomain.CurrentDomain, new object[]
		{
			name,
			AssemblyBuilderAccess.Run
		});
		this.moduleBuilder = assemblyBuilder.DefineDynamicModule(text);
		Module[] modules = this.moduleBuilder.Assembly.GetModules();
		// The first module of the dynamic assembly is exposed so that callers can host their
		// dynamic methods next to the emitted types.
		this.DynamicModule = modules[0];
	}

	/// <summary>
	/// The signature key is computed once and stored on the signature, so later calls skip
	/// rebuilding the string.
	/// </summary>
	internal Type GetDelegateType(gsshi signature, gssis info)
	{
		if (signature.hmssw == null)
		{
			signature.hmssw = DynamicDelegateBuilder.BuildSignatureKey(info.tbjsl, info.tbjsm);
		}
		// Hashtable returns null for a missing key, so a null result means the type must still be
		// defined.
		Type type = (Type)this.delegateTypeCache[signature.hmssw];
		if (type != null)
		{
			return type;
		}
		// The key doubles as the type name. Two signatures with the same key would collide in the
		// module, so the cache must be checked first.
		type = this.DefineDelegateType(signature.hmssw, info.tbjsl, info.tbjsm);
		this.delegateTypeCache[signature.hmssw] = type;
		return type;
	}

	/// <summary>
	/// Emits a sealed class that holds a dynamic method and a delegate type. Its one method, named
	/// after the dynamic method, binds them to a given target through
	/// DynamicMethod.CreateDelegate(Type, object).
	/// </summary>
	internal object CreateDelegateFactory(DynamicMethod dynamicMethod, Type delegateType)
	{
		Guid guid = Guid.NewGuid();
		string name = guid.ToString();
		TypeBuilder typeBuilder = this.moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(object));
		Type typeFromHandle = typeof(DynamicMethod);
		Type typeFromHandle2 = typeof(Type);
		// The two field names are different four-character slices of the GUID, so they never clash
		// within the type.
		FieldBuilder field = typeBuilder.DefineField(name.Substring(0, 4), typeFromHandle, FieldAttributes.Private);
		FieldBuilder field2 = typeBuilder.DefineField(name.Substring(4, 4), typeFromHandle2, FieldAttributes.Private);
		ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig, CallingConventions.Standard, new Type[]
		{
			typeof(DynamicMethod),
			typeof(Type)
		});
		ConstructorInfo constructor = typeof(object).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
		ILGenerator ilgenerator = constructorBuilder.GetILGenerator();
		// The constructor first calls object's constructor, then stores argument 1 and argument 2
		// in the two fields.
		ilgenerator.Emit(OpCodes.Ldarg_0);
		ilgenerator.Emit(OpCodes.Call, constructor);
		ilgenerator.Emit(OpCodes.Ldarg_0);
		ilgenerator.Emit(OpCodes.Ldarg_1);
		ilgenerator.Emit(OpCodes.Stfld, field);
		ilgenerator.Emit(OpCodes.Ldarg_0);
		ilgenerator.Emit(OpCodes.Ldarg_2);
		ilgenerator.Emit(OpCodes.Stfld, field2);
		ilgenerator.Emit(OpCodes.Ret);
		MethodBuilder method2 = typeBuilder.DefineMethod(dynamicMethod.Name, MethodAttributes.Public | MethodAttributes.HideBySig, typeof(Delegate), new Type[]
		{
			typeof(object)
		});
		ilgenerator = method2.GetILGenerator();
		MethodInfo method = typeof(DynamicMethod).GetMethod("CreateDelegate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[]
		{
			typeof(Type),
			typeof(object)
		}, null);
		// The emitted body pushes the method, the delegate type and the target, then makes a
		// virtual call to CreateDelegate.
		ilgenerator.Emit(OpCodes.Ldarg_0);
		ilgenerator.Emit(OpCodes.Ldfld, field);
		ilgenerator.Emit(OpCodes.Ldarg_0);
		ilgenerator.Emit(OpCodes.Ldfld, field2);
		ilgenerator.Emit(OpCodes.Ldarg_1);
		ilgenerator.Emit(OpCodes.Callvirt, method);
		ilgenerator.Emit(OpCodes.Ret);
		// The constructor arguments must match the order (DynamicMethod, Type) declared above.
		return Activator.CreateInstance(typeBuilder.CreateType(), new object[]
		{
			dynamicMethod,
			delegateType
		});
	}

	/// <summary>
	/// A delegate type needs a runtime-implemented (object, IntPtr) constructor and a
	/// runtime-implemented Invoke. The CLR supplies both bodies, so no IL is emitted.
	/// </summary>
	private Type DefineDelegateType(string name, Type returnType, Type[] parameterTypes)
	{
		TypeBuilder typeBuilder = this.moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(MulticastDelegate));
		ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName, CallingConventions.Standard, new Type[]
		{
			typeof(object),
			typeof(IntPtr)
		});
		constructorBuilder.SetImplementationFlags(MethodImplAttributes.Runtime);
		MethodBuilder methodBuilder = typeBuilder.DefineMethod("Invoke", MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, returnType, parameterTypes);
		methodBuilder.SetImplementationFlags(MethodImplAttributes.Runtime);
		return typeBuilder.CreateType();
	}

	private static string BuildSignatureKey(Type returnType, Type[] parameterTypes)
	{
		if (parameterTypes.Length == 0)
		{
			// A null (void) return type gives an empty name here and below.
			if (returnType == null)
			{
				return "@";
			}
			return returnType.FullName + "@";
		}
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(returnType?.FullName);
		stringBuilder.Append("@");
		Type[] array = parameterTypes;
		for (int i = 0; i < array.Length; i++)
		{
			Type type = array[i];
			stringBuilder.Append(type.FullName);
		}
		return stringBuilder.ToString();
	}

	private ModuleBuilder moduleBuilder;

	private Hashtable delegateTypeCache;

	public Module DynamicModule;
}
