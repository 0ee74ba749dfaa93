// Stand-in for Java interop (Java.Lang, Java.Lang.Reflect): Java objects and reflection, answered by .NET
// reflection over the stand-in classes, which have no Java-private fields or classes.
using System;
using System.Reflection;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public Class Class => Class.FromType(GetType());

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}

	public sealed class Void : Object { }

	public sealed class Class : Object
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		readonly Type _type;

		static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Class> Peers = new System.Collections.Concurrent.ConcurrentDictionary<Type, Class>();

		Class(Type type) => _type = type;

		/// <summary>One peer a class, as Java interop keeps, so == compares classes.</summary>
		public static Class FromType(Type type) => Peers.GetOrAdd(type, t => new Class(t));

		public static Class ForName(string className) => FromType(Type.GetType(className) ?? throw new ClassNotFoundException(className));

		public Reflect.Field GetDeclaredField(string name) => new Reflect.Field(_type.GetField(name, Declared) ?? throw new NoSuchFieldException(name));

		public Reflect.Field[] GetDeclaredFields() => Array.ConvertAll(_type.GetFields(Declared), f => new Reflect.Field(f));

		public Reflect.Constructor[] GetConstructors() => Array.ConvertAll(_type.GetConstructors(), c => new Reflect.Constructor(c));
	}

	public class ClassNotFoundException : Exception
	{
		public ClassNotFoundException(string message) : base(message) { }
	}

	public class NoSuchFieldException : Exception
	{
		public NoSuchFieldException(string message) : base(message) { }
	}
}

namespace Java.Lang.Reflect
{
	public sealed class Field
	{
		readonly FieldInfo _field;

		internal Field(FieldInfo field) => _field = field;

		/// <summary>
		/// Only stored in this stub. .NET reflection here reads and writes non-public fields
		/// whatever its value, whereas Java rejects access to a private field with
		/// IllegalAccessException until setAccessible(true).
		/// </summary>
		public bool Accessible { get; set; }

		public Class Type => Class.FromType(_field.FieldType);

		public Object Get(Object obj) => (Object)_field.GetValue(obj);

		public void Set(Object obj, Object value) => _field.SetValue(obj, value);
	}

	public sealed class Constructor
	{
		readonly ConstructorInfo _constructor;

		internal Constructor(ConstructorInfo constructor) => _constructor = constructor;

		public bool Accessible { get; set; }

		public Object NewInstance(params object[] args) => (Object)_constructor.Invoke(args);
	}
}
