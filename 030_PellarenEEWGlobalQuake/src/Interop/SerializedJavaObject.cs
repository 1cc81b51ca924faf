using System;
using System.Collections.Generic;
using System.Linq;

namespace Pellaren.Interop.Java.ObjectStream;

/// <summary>
/// A field of a serializable Java class: its type code (B C D F I J S Z for primitives, L for an
/// object, [ for an array), its name, and for objects and arrays the JVM type name
/// ("Ljava/util/UUID;").
/// </summary>
public readonly record struct JavaField(char TypeCode, string Name, string? ClassName = null) {
	public bool IsPrimitive => TypeCode is not ('L' or '[');
}

/// <summary>
/// The description of a serializable Java class as a Java object stream carries it: name, serial
/// version, flags (ObjectStreamConstants.SC_*), fields in stream order and the serializable super
/// class.
/// </summary>
public sealed class JavaClassDescriptor(string name, long serialVersionUID, byte flags, IReadOnlyList<JavaField> fields, JavaClassDescriptor? superClass) {
	public const byte SC_WRITE_METHOD = 0x01, SC_SERIALIZABLE = 0x02, SC_EXTERNALIZABLE = 0x04, SC_BLOCK_DATA = 0x08, SC_ENUM = 0x10;

	public string Name { get; } = name;
	public long SerialVersionUID { get; } = serialVersionUID;
	public byte Flags { get; } = flags;
	public IReadOnlyList<JavaField> Fields { get; } = fields;
	public JavaClassDescriptor? SuperClass { get; } = superClass;

	/// <summary>
	/// This class and its serializable super classes, the top one first, the order in which an
	/// object's data is written.
	/// </summary>
	public IEnumerable<JavaClassDescriptor> Hierarchy {
		get {
			var chain = new List<JavaClassDescriptor>();
			for (var c = this; c != null; c = c.SuperClass) chain.Add(c);
			chain.Reverse();
			return chain;
		}
	}

	/// <summary>
	/// A Java record class: its serial version is 0 (records need no match), it has no
	/// serializable super class, and its fields stand as Java orders them, primitives first, each
	/// kind by name.
	/// </summary>
	public static JavaClassDescriptor Record(string name, params JavaField[] fields) =>
		new(name, 0, SC_SERIALIZABLE, [.. fields.OrderBy(f => f.IsPrimitive ? 0 : 1).ThenBy(f => f.Name, StringComparer.Ordinal)], null);
}

/// <summary>
/// An object of a Java object stream: its class and the values of its serializable fields
/// (primitives boxed as their .NET types, strings, nested objects, arrays as object?[]).
/// </summary>
public sealed class SerializedJavaObject(JavaClassDescriptor cls) {
	private readonly Dictionary<(JavaClassDescriptor, string), object?> _values = [];

	public JavaClassDescriptor Class { get; } = cls;

	/// <summary>
	/// Sets a field of the nearest class in the hierarchy that declares it.
	/// </summary>
	public SerializedJavaObject Set(string name, object? value) {
		for (var c = Class; c != null; c = c.SuperClass) {
			if (c.Fields.Any(f => f.Name == name)) {
				_values[(c, name)] = value;
				return this;
			}
		}
		throw new ArgumentException($"{Class.Name} has no field {name}.", nameof(name));
	}

	internal void Set(JavaClassDescriptor cls, string name, object? value) => _values[(cls, name)] = value;

	internal object? Get(JavaClassDescriptor cls, string name) => _values.GetValueOrDefault((cls, name));

	internal bool TryGet(string name, out object? value) {
		for (var c = Class; c != null; c = c.SuperClass) {
			if (_values.TryGetValue((c, name), out value)) return true;
		}
		value = null;
		return false;
	}
}

/// <summary>
/// A constant of a Java enum in an object stream.
/// </summary>
public sealed record JavaEnumConstant(JavaClassDescriptor Class, string Name);
