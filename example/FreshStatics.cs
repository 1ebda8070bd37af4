// A new start of the program in the same process (the tests start it many times) must find the game's static state
// as a new process would: every static field of the game's types goes back to its initial value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

static class FreshStatics
{
	const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static List<Type> types;

	public static void Reset()
	{
		types ??= Collect(typeof(GameManager).Assembly);
		foreach (var t in types)
		{
			foreach (var f in t.GetFields(Statics).Where(f => !f.IsLiteral && !f.IsInitOnly))
				f.SetValue(null, null);
			if (t.TypeInitializer != null) RunInitializer(t);
		}
	}

	// TypeInitializer.Invoke does nothing once the type is initialized; a call from a dynamic method runs it again.
	static void RunInitializer(Type t)
	{
		var run = new DynamicMethod("cctor", null, Type.EmptyTypes, t, true);
		ILGenerator il = run.GetILGenerator();
		il.Emit(OpCodes.Call, t.TypeInitializer);
		il.Emit(OpCodes.Ret);
		run.Invoke(null, null);
	}

	static List<Type> Collect(Assembly game)
	{
		var all = new HashSet<Type>();
		foreach (var t in game.GetTypes())
		{
			if (!t.ContainsGenericParameters) all.Add(t);
			for (var b = t.BaseType; b != null && b.Assembly == game; b = b.BaseType)
				if (!b.ContainsGenericParameters) all.Add(b);
		}
		return all.ToList();
	}
}
