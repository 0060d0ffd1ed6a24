// Plain stand-in of the UnityScript runtime that the decompiled scripts call: setting and reading a
// member by name (field or property, instance or static), unboxing and string concatenation.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		/// <summary>
		/// Both lookups here go straight to reflection, unlike Boo's runtime, which first hands a
		/// target that implements IQuackFu to its own QuackSet or QuackGet.
		/// </summary>
		public static object SetProperty(object target, string name, object value)
		{
			if (target == null) throw new NullReferenceException("Object reference not set to an instance of an object (setting " + name + ")");
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name, Members);
			if (property != null && property.CanWrite)
			{
				property.SetValue(property.GetSetMethod(true).IsStatic ? null : target, Convert(value, property.PropertyType));
				return value;
			}
			FieldInfo field = type.GetField(name, Members);
			if (field == null) throw new MissingMemberException(type.Name, name);
			field.SetValue(field.IsStatic ? null : target, Convert(value, field.FieldType));
			return value;
		}

		internal static object GetMember(object target, string name)
		{
			if (target == null) throw new NullReferenceException("Object reference not set to an instance of an object (reading " + name + ")");
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name, Members);
			if (property != null && property.CanRead)
				return property.GetValue(property.GetGetMethod(true).IsStatic ? null : target);
			FieldInfo field = type.GetField(name, Members);
			if (field == null) throw new MissingMemberException(type.Name, name);
			return field.GetValue(field.IsStatic ? null : target);
		}

		public static float UnboxSingle(object value)
		{
			return System.Convert.ToSingle(value);
		}

		public static string op_Addition(string left, object right)
		{
			return left + right;
		}

		static object Convert(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, to);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			return Boo.Lang.Runtime.RuntimeServices.GetMember(target, name);
		}
	}
}
