/// <summary>
/// Creates one run-only dynamic assembly and module on construction, then uses that module to
/// define delegate types and small binder classes. GetDelegateType turns a signature into a string
/// key, caches the key on the descriptor, and reuses a type already defined for that key or defines
/// a new MulticastDelegate subtype. CreateDelegateFactory emits a class whose single method calls
/// DynamicMethod.CreateDelegate with a stored method and delegate type, and returns an instance of
/// it. Both methods depend on the module builder that the constructor sets up.
/// </summary>
internal sealed class DynamicDelegateFactory
{
	private System.Reflection.Emit.ModuleBuilder moduleBuilder;

	private System.Collections.Hashtable delegateTypes;

	public System.Reflection.Module DynamicModule;

	public DynamicDelegateFactory()
	{
		delegateTypes = new System.Collections.Hashtable();
		// A fresh GUID names both the assembly and its module, so each factory instance gets its
		// own dynamic assembly with no name clash.
		System.Guid guid = System.Guid.NewGuid();
		string text = guid.ToString();
		System.Reflection.AssemblyName name = new System.Reflection.AssemblyName(text);
		name.Version = new System.Version(1, 0, 0, 0);
		System.Type[] array = new System.Type[2]
		{
			typeof(System.Reflection.AssemblyName),
			typeof(System.Reflection.Emit.AssemblyBuilderAccess)
		};
		// DefineDynamicAssembly is looked up by reflection: the static AssemblyBuilder overload is
		// tried first, then the AppDomain instance method with the same parameters. Invoke ignores
		// the CurrentDomain target when the static form is found.
		System.Reflection.MethodInfo method = typeof(System.Reflection.Emit.AssemblyBuilder).GetMethod("DefineDynamicAssembly", array);
		if (method == null)
		{
			method = typeof(System.AppDomain).GetMethod("DefineDynamicAssembly", array);
		}
		// Run access lets the assembly execute but not be saved.
		System.Reflection.Emit.AssemblyBuilder assemblyBuilder = (System.Reflection.Emit.AssemblyBuilder)method.Invoke(System.AppDomain.CurrentDomain, new object[2] { name, System.Reflection.Emit.AssemblyBuilderAccess.Run });
		moduleBuilder = assemblyBuilder.DefineDynamicModule(text);
		// The module just defined is taken as the first module the assembly reports.
		System.Reflection.Module[] modules = moduleBuilder.Assembly.GetModules();
		DynamicModule = modules[0];
	}

	/// <summary>
	/// Returns the delegate type for the signature, with ikojn passed as the return type and ikojo
	/// as the parameter types. The key is computed once per descriptor and kept in ckgdd, so later
	/// calls with that descriptor skip rebuilding it.
	/// </summary>
	internal System.Type GetDelegateType(xsjqe descriptor, xsjqc signature)
	{
		if (descriptor.ckgdd == null)
		{
			descriptor.ckgdd = GetSignatureKey(signature.ikojn, signature.ikojo);
		}
		// Hashtable returns null for an unknown key, which leads to defining a new type;
		// descriptors whose keys are equal share one type.
		System.Type type = (System.Type)delegateTypes[descriptor.ckgdd];
		if (type != null)
		{
			return type;
		}
		// The key also becomes the new type's name inside the dynamic module.
		type = DefineDelegateType(descriptor.ckgdd, signature.ikojn, signature.ikojo);
		delegateTypes[descriptor.ckgdd] = type;
		return type;
	}

	/// <summary>
	/// Emits a sealed class with two private fields, a constructor that stores the DynamicMethod
	/// and the delegate type, and one method named after the dynamic method. That method takes a
	/// target object and returns method.CreateDelegate(delegateType, target). An instance built
	/// with the given method and type is returned.
	/// </summary>
	internal object CreateDelegateFactory(System.Reflection.Emit.DynamicMethod method, System.Type delegateType)
	{
		System.Guid guid = System.Guid.NewGuid();
		string text = guid.ToString();
		System.Reflection.Emit.TypeBuilder typeBuilder = moduleBuilder.DefineType(text, System.Reflection.TypeAttributes.Sealed | System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.AutoClass, typeof(object));
		System.Type type = typeof(System.Reflection.Emit.DynamicMethod);
		System.Type type2 = typeof(System.Type);
		// Field names are cut from the GUID text at characters 0 to 3 and 4 to 7; for a GUID
		// beginning "1a2b3c4d" the fields are "1a2b" and "3c4d".
		System.Reflection.Emit.FieldBuilder fieldBuilder = typeBuilder.DefineField(text.Substring(0, 4), type, System.Reflection.FieldAttributes.Private);
		System.Reflection.Emit.FieldBuilder field = typeBuilder.DefineField(text.Substring(4, 4), type2, System.Reflection.FieldAttributes.Private);

		// Family and FamANDAssem together make up the bits of MethodAttributes.Public, so the
		// (DynamicMethod, Type) constructor is public and Activator can call it.
		System.Reflection.Emit.ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.FamANDAssem, System.Reflection.CallingConventions.Standard, new System.Type[2] { typeof(System.Reflection.Emit.DynamicMethod), typeof(System.Type) });
		System.Reflection.ConstructorInfo constructor = typeof(object).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], null);
		System.Reflection.Emit.ILGenerator iLGenerator = constructorBuilder.GetILGenerator();
		// The body calls object's parameterless constructor on this, stores argument 1 in the
		// method field and argument 2 in the type field, then returns.
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Call, constructor);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Stfld, fieldBuilder);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Stfld, field);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);

		// The binding method is public for the same flag reason; it takes one object and returns
		// Delegate.
		iLGenerator = typeBuilder.DefineMethod(method.Name, System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.FamANDAssem, typeof(System.Delegate), new System.Type[1] { typeof(object) }).GetILGenerator();
		// This is the (Type, object) CreateDelegate overload, which binds the delegate's first
		// parameter to the target.
		System.Reflection.MethodInfo createDelegate = typeof(System.Reflection.Emit.DynamicMethod).GetMethod("CreateDelegate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new System.Type[2]
		{
			typeof(System.Type),
			typeof(object)
		}, null);
		// Pushes this.method, this.delegateType and the target, calls CreateDelegate virtually,
		// and returns its result.
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, fieldBuilder);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldfld, field);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Callvirt, createDelegate);
		iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
		return System.Activator.CreateInstance(typeBuilder.CreateType(), new object[2] { method, delegateType });
	}

	/// <summary>
	/// Defines a delegate type in the standard layout: a sealed MulticastDelegate subclass with an
	/// (object, IntPtr) constructor and a virtual Invoke of the given signature. Neither has a
	/// body; CodeTypeMask has the same value as Runtime, so the runtime supplies both
	/// implementations.
	/// </summary>
	private System.Type DefineDelegateType(string name, System.Type returnType, System.Type[] parameterTypes)
	{
		System.Reflection.Emit.TypeBuilder typeBuilder = moduleBuilder.DefineType(name, System.Reflection.TypeAttributes.Sealed | System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.AutoClass, typeof(System.MulticastDelegate));
		typeBuilder.DefineConstructor(System.Reflection.MethodAttributes.RTSpecialName | System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.FamANDAssem, System.Reflection.CallingConventions.Standard, new System.Type[2]
		{
			typeof(object),
			typeof(System.IntPtr)
		}).SetImplementationFlags(System.Reflection.MethodImplAttributes.CodeTypeMask);
		typeBuilder.DefineMethod("Invoke", System.Reflection.MethodAttributes.NewSlot | System.Reflection.MethodAttributes.Virtual | System.Reflection.MethodAttributes.HideBySig | System.Reflection.MethodAttributes.Family | System.Reflection.MethodAttributes.FamANDAssem, returnType, parameterTypes).SetImplementationFlags(System.Reflection.MethodImplAttributes.CodeTypeMask);
		return typeBuilder.CreateType();
	}

	private static string GetSignatureKey(System.Type returnType, System.Type[] parameterTypes)
	{
		if (parameterTypes.Length == 0)
		{
			if (returnType != null)
			{
				return returnType.FullName + "@";
			}
			return "@";
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append(returnType?.FullName);
		stringBuilder.Append("@");
		for (int i = 0; i < parameterTypes.Length; i++)
		{
			System.Type type = parameterTypes[i];
			stringBuilder.Append(type.FullName);
		}
		return stringBuilder.ToString();
	}
}
