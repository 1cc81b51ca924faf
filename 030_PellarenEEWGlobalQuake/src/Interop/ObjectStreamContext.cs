/*
 * Reading goes through a buffered wrapper and a handle list that mirrors the writer's
 * back-reference numbering. Writing builds each object in memory and sends it under a lock.
 * ReadObject hands each type code to ReadContent, which recurses through class descriptors, field
 * values and annotations. Each new string, class, descriptor, object, array or enum takes the next
 * handle in the order it appears on the wire. ReadHeader must come before the first ReadObject,
 * and WriteHeader before the first WriteObject. Reads share one scratch buffer and the handle list
 * without a lock, so only one thread may read at a time.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pellaren.Interop.Java.ObjectStream;

/// <summary>
/// One connection speaking the Java Object Serialization Stream Protocol (version 5) over a
/// duplex stream, as java.io.ObjectInputStream and ObjectOutputStream do: <see cref="ReadObject"/>
/// reads the next object with its own table of back-references, <see cref="WriteObject"/> writes
/// one object (without back-references, each in one write). Classes are not loaded: objects come
/// as <see cref="SerializedJavaObject"/>, and data that classes write themselves (writeObject
/// annotations) is read past. Reading and writing may go on from two threads at once.
/// </summary>
public sealed class ObjectStreamContext(Stream stream) {
	/// <summary>
	/// Stream magic and protocol version, written by WriteHeader and checked by ReadHeader.
	/// </summary>
	private const ushort Magic = 0xACED, Version = 5;
	/// <summary>
	/// Handles on the wire count from this base, so a reference 0x7E0003 indexes _handles[3].
	/// </summary>
	private const int BaseHandle = 0x7E0000;
	private const byte TC_NULL = 0x70, TC_REFERENCE = 0x71, TC_CLASSDESC = 0x72, TC_OBJECT = 0x73, TC_STRING = 0x74,
		TC_ARRAY = 0x75, TC_CLASS = 0x76, TC_BLOCKDATA = 0x77, TC_ENDBLOCKDATA = 0x78, TC_RESET = 0x79,
		TC_BLOCKDATALONG = 0x7A, TC_EXCEPTION = 0x7B, TC_LONGSTRING = 0x7C, TC_PROXYCLASSDESC = 0x7D, TC_ENUM = 0x7E;

	/// <summary>
	/// Only reads are buffered. Writes go straight to the underlying stream, so the two directions
	/// share no buffered state.
	/// </summary>
	private readonly Stream _input = new BufferedStream(stream);
	/// <summary>
	/// Back-reference table, indexed by handle minus BaseHandle and cleared on TC_RESET.
	/// </summary>
	private readonly List<object?> _handles = [];
	/// <summary>
	/// Scratch space for fixed-size big-endian reads of up to 8 bytes, shared by every read.
	/// </summary>
	private readonly byte[] _buffer = new byte[8];
	/// <summary>
	/// Whole writes are serialized under this lock so that objects written from different threads
	/// never interleave.
	/// </summary>
	private readonly object _writeLock = new();

	/// <summary>
	/// The value of a field of an object, from the nearest class that declares it; null for a null
	/// value or a field the object's class does not have.
	/// </summary>
	public object? GetValue(SerializedJavaObject obj, string fieldName) {
		ArgumentNullException.ThrowIfNull(obj);
		// The lookup walks from the object's class up through its super classes.
		return obj.TryGet(fieldName, out var value) ? value : null;
	}

	public void ReadHeader() {
		// The non-short-circuit | reads both halves, so all four header bytes are consumed even
		// when the magic is wrong.
		if (ReadUInt16() != Magic | ReadUInt16() != Version) throw new InvalidDataException("Not a Java object stream.");
	}

	public void WriteHeader() {
		var header = new byte[4];
		BinaryPrimitives.WriteUInt16BigEndian(header, Magic);
		BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(2), Version);
		lock (_writeLock) {
			stream.Write(header);
			stream.Flush();
		}
	}

	/// <summary>
	/// Reads the next object: null, a string, a <see cref="SerializedJavaObject"/>, an array
	/// (object?[]), a <see cref="JavaEnumConstant"/>, a class (its <see cref="JavaClassDescriptor"/>),
	/// or block data (byte[]).
	/// </summary>
	public object? ReadObject() {
		// TC_RESET is not an object, so after clearing the handles the loop reads the next type
		// code.
		while (true) {
			var tc = ReadByte();
			if (tc != TC_RESET) return ReadContent(tc);
			_handles.Clear();
		}
	}

	private object? ReadContent(byte tc) {
		switch (tc) {
			case TC_NULL:
				return null;
			case TC_REFERENCE:
				// A handle below the base or past the table end throws from the list indexer.
				return _handles[ReadInt32() - BaseHandle];
			case TC_STRING:
			case TC_LONGSTRING: {
				// Short strings carry a 2-byte byte count and long ones an 8-byte count. A count
				// above int.MaxValue overflows the checked cast.
				var s = ReadUtf(tc == TC_STRING ? ReadUInt16() : checked((int)ReadInt64()));
				_handles.Add(s);
				return s;
			}
			case TC_CLASSDESC:
			case TC_PROXYCLASSDESC:
				// New descriptors register their own handle inside ReadNewClassDescriptor.
				return ReadNewClassDescriptor(tc);
			case TC_CLASS: {
				// The descriptor is read first, so the class object's handle comes after the
				// descriptor's.
				var cls = ReadClassDescriptor();
				_handles.Add(cls);
				return cls;
			}
			case TC_OBJECT: {
				var cls = ReadClassDescriptor() ?? throw new InvalidDataException("An object without a class.");
				var obj = new SerializedJavaObject(cls);
				// The handle is taken before the fields are read, so a field that refers back to
				// this object resolves.
				_handles.Add(obj);
				// Data comes super class first. Classes that are neither serializable nor
				// externalizable contribute nothing.
				foreach (var c in cls.Hierarchy) {
					if ((c.Flags & JavaClassDescriptor.SC_SERIALIZABLE) != 0) {
						foreach (var field in c.Fields) obj.Set(c, field.Name, ReadValue(field.TypeCode));
						// Data from a class's own writeObject follows its default fields and is
						// skipped up to the end marker.
						if ((c.Flags & JavaClassDescriptor.SC_WRITE_METHOD) != 0) SkipAnnotation();
					}
					else if ((c.Flags & JavaClassDescriptor.SC_EXTERNALIZABLE) != 0) {
						// Externalized data without the block-data flag has no end marker, so it
						// cannot be skipped.
						if ((c.Flags & JavaClassDescriptor.SC_BLOCK_DATA) == 0) throw new NotSupportedException($"{c.Name} is externalized in protocol version 1.");
						SkipAnnotation();
					}
				}
				return obj;
			}
			case TC_ARRAY: {
				var cls = ReadClassDescriptor() ?? throw new InvalidDataException("An array without a class.");
				var array = new object?[ReadInt32()];
				_handles.Add(array);
				// The element type is the second character of the array class name, so "[I" reads
				// ints and "[Ljava.lang.String;" reads objects.
				for (int i = 0; i < array.Length; i++) array[i] = ReadValue(cls.Name[1]);
				return array;
			}
			case TC_ENUM: {
				var cls = ReadClassDescriptor() ?? throw new InvalidDataException("An enum without a class.");
				// The handle is reserved before the name is read, because the name string takes
				// the next handle.
				var handle = Reserve();
				var constant = new JavaEnumConstant(cls, (string)ReadObject()!);
				_handles[handle] = constant;
				return constant;
			}
			case TC_BLOCKDATA:
				// The length byte is unsigned, so short block data holds 0 to 255 bytes.
				return ReadBytes(ReadByte());
			case TC_BLOCKDATALONG:
				return ReadBytes(ReadInt32());
			case TC_EXCEPTION:
				throw new InvalidDataException("The writer of the stream failed.");
			default:
				throw new InvalidDataException($"Unknown type code 0x{tc:X2}.");
		}
	}

	private JavaClassDescriptor? ReadClassDescriptor() {
		var tc = ReadByte();
		return tc switch {
			TC_NULL => null,
			TC_REFERENCE => (JavaClassDescriptor)_handles[ReadInt32() - BaseHandle]!,
			TC_CLASSDESC or TC_PROXYCLASSDESC => ReadNewClassDescriptor(tc),
			_ => throw new InvalidDataException($"Type code 0x{tc:X2} where a class was expected."),
		};
	}

	private JavaClassDescriptor ReadNewClassDescriptor(byte tc) {
		if (tc == TC_PROXYCLASSDESC) {
			// The handle is reserved before the interface names, the annotation and the super
			// descriptor, matching the writer's order.
			var proxyHandle = Reserve();
			var interfaces = new string[ReadInt32()];
			for (int i = 0; i < interfaces.Length; i++) interfaces[i] = ReadUtf(ReadUInt16());
			SkipAnnotation();
			// A proxy has no name, serial version or fields on the wire, so it gets a built name
			// and the serializable flag.
			var proxy = new JavaClassDescriptor("$Proxy(" + string.Join(',', interfaces) + ")", 0, JavaClassDescriptor.SC_SERIALIZABLE, [], ReadClassDescriptor());
			_handles[proxyHandle] = proxy;
			return proxy;
		}
		var name = ReadUtf(ReadUInt16());
		var serialVersionUID = ReadInt64();
		// The handle falls between the serial version and the flags, so field type strings read
		// below take later handles.
		var handle = Reserve();
		var flags = ReadByte();
		var fields = new JavaField[ReadUInt16()];
		for (int i = 0; i < fields.Length; i++) {
			var code = (char)ReadByte();
			var fieldName = ReadUtf(ReadUInt16());
			// Object and array fields carry their JVM type name as a string object, which may be a
			// back-reference.
			fields[i] = new(code, fieldName, code is 'L' or '[' ? (string)ReadObject()! : null);
		}
		// The class annotation is skipped, and the super class descriptor follows it.
		SkipAnnotation();
		var cls = new JavaClassDescriptor(name, serialVersionUID, flags, fields, ReadClassDescriptor());
		_handles[handle] = cls;
		return cls;
	}

	/// <summary>
	/// B and S are reinterpreted as signed, while D and F are rebuilt from their IEEE bit patterns.
	/// </summary>
	private object? ReadValue(char typeCode) => typeCode switch {
		'B' => (sbyte)ReadByte(),
		'C' => (char)ReadUInt16(),
		'D' => BitConverter.Int64BitsToDouble(ReadInt64()),
		'F' => BitConverter.Int32BitsToSingle(ReadInt32()),
		'I' => ReadInt32(),
		'J' => ReadInt64(),
		'S' => (short)ReadUInt16(),
		'Z' => ReadByte() != 0,
		'L' or '[' => ReadObject(),
		_ => throw new InvalidDataException($"Unknown field type '{typeCode}'."),
	};

	/// <summary>
	/// Reads past what a class wrote itself, up to its end marker.
	/// </summary>
	private void SkipAnnotation() {
		while (true) {
			var tc = ReadByte();
			if (tc == TC_ENDBLOCKDATA) return;
			// A reset inside an annotation clears the handles just as it does at the top level.
			if (tc == TC_RESET) _handles.Clear();
			else ReadContent(tc);
		}
	}

	private int Reserve() {
		// Placeholder, overwritten once the object that owns the handle is complete.
		_handles.Add(null);
		return _handles.Count - 1;
	}

	private byte ReadByte() {
		var b = _input.ReadByte();
		// End of stream throws, so a closed connection ends any read loop.
		return b < 0 ? throw new EndOfStreamException() : (byte)b;
	}

	private ushort ReadUInt16() {
		_input.ReadExactly(_buffer, 0, 2);
		return BinaryPrimitives.ReadUInt16BigEndian(_buffer);
	}

	private int ReadInt32() {
		_input.ReadExactly(_buffer, 0, 4);
		return BinaryPrimitives.ReadInt32BigEndian(_buffer);
	}

	private long ReadInt64() {
		_input.ReadExactly(_buffer, 0, 8);
		return BinaryPrimitives.ReadInt64BigEndian(_buffer);
	}

	private byte[] ReadBytes(int count) {
		var bytes = new byte[count];
		_input.ReadExactly(bytes);
		return bytes;
	}

	/// <summary>
	/// Java's modified UTF-8: UTF-8 with each UTF-16 unit (surrogates too) encoded on its own and
	/// U+0000 as two bytes.
	/// </summary>
	private string ReadUtf(int length) {
		var bytes = ReadBytes(length);
		var sb = new StringBuilder(length);
		for (int i = 0; i < bytes.Length;) {
			int b = bytes[i++];
			if (b < 0x80) sb.Append((char)b);
			else if ((b & 0xE0) == 0xC0) sb.Append((char)(((b & 0x1F) << 6) | (bytes[i++] & 0x3F)));
			else {
				// Any other lead byte takes the three-byte form. A surrogate pair arrives as two
				// such triples and becomes two chars.
				sb.Append((char)(((b & 0x0F) << 12) | ((bytes[i] & 0x3F) << 6) | (bytes[i + 1] & 0x3F)));
				i += 2;
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Writes one object: null, a string or a <see cref="SerializedJavaObject"/> whose classes
	/// write no data of their own.
	/// </summary>
	public void WriteObject(object? value) {
		// The object is built in memory first, so the lock is held for a single write.
		using var output = new MemoryStream();
		// leaveOpen keeps the MemoryStream usable after the writer is disposed, and disposing the
		// writer flushes it.
		using (var writer = new BinaryWriter(output, Encoding.UTF8, true)) Write(writer, value);
		lock (_writeLock) {
			// GetBuffer may be longer than the data, so only Length bytes are sent.
			stream.Write(output.GetBuffer(), 0, (int)output.Length);
			stream.Flush();
		}
	}

	private static void Write(BinaryWriter writer, object? value) {
		switch (value) {
			case null:
				writer.Write(TC_NULL);
				break;
			case string s:
				writer.Write(TC_STRING);
				WriteUtf(writer, s);
				break;
			case SerializedJavaObject obj:
				writer.Write(TC_OBJECT);
				WriteClassDescriptor(writer, obj.Class);
				foreach (var c in obj.Class.Hierarchy) {
					// Every primitive field must have been set, since unboxing the null that Get
					// returns for a missing value throws.
					foreach (var field in c.Fields) WriteValue(writer, field.TypeCode, obj.Get(c, field.Name));
					// A class flagged with its own write method still needs the end marker, even
					// with no extra data.
					if ((c.Flags & JavaClassDescriptor.SC_WRITE_METHOD) != 0) writer.Write(TC_ENDBLOCKDATA);
				}
				break;
			default:
				throw new NotSupportedException($"Cannot write a {value.GetType()}.");
		}
	}

	private static void WriteClassDescriptor(BinaryWriter writer, JavaClassDescriptor? cls) {
		if (cls is null) {
			writer.Write(TC_NULL);
			return;
		}
		writer.Write(TC_CLASSDESC);
		WriteUtf(writer, cls.Name);
		// BinaryWriter writes little-endian, so numbers are byte-reversed to give the big-endian
		// order the protocol uses.
		WriteBigEndian(writer, cls.SerialVersionUID);
		writer.Write(cls.Flags);
		WriteBigEndian(writer, (short)cls.Fields.Count);
		foreach (var field in cls.Fields) {
			writer.Write((byte)field.TypeCode);
			WriteUtf(writer, field.Name);
			// The type name is written in full each time, never as a back-reference.
			if (!field.IsPrimitive) Write(writer, field.ClassName);
		}
		// This marks an empty class annotation.
		writer.Write(TC_ENDBLOCKDATA);
		// Super class descriptors follow recursively and end with TC_NULL.
		WriteClassDescriptor(writer, cls.SuperClass);
	}

	private static void WriteValue(BinaryWriter writer, char typeCode, object? value) {
		switch (typeCode) {
			case 'B': writer.Write((sbyte)value!); break;
			case 'C': WriteBigEndian(writer, (short)(char)value!); break;
			case 'D': WriteBigEndian(writer, BitConverter.DoubleToInt64Bits((double)value!)); break;
			case 'F': WriteBigEndian(writer, BitConverter.SingleToInt32Bits((float)value!)); break;
			case 'I': WriteBigEndian(writer, (int)value!); break;
			case 'J': WriteBigEndian(writer, (long)value!); break;
			case 'S': WriteBigEndian(writer, (short)value!); break;
			case 'Z': writer.Write((bool)value! ? (byte)1 : (byte)0); break;
			// L and [ fields go through Write, so their values must be null, strings or objects.
			default: Write(writer, value); break;
		}
	}

	private static void WriteBigEndian(BinaryWriter writer, short value) => writer.Write(BinaryPrimitives.ReverseEndianness(value));
	private static void WriteBigEndian(BinaryWriter writer, int value) => writer.Write(BinaryPrimitives.ReverseEndianness(value));
	private static void WriteBigEndian(BinaryWriter writer, long value) => writer.Write(BinaryPrimitives.ReverseEndianness(value));

	private static void WriteUtf(BinaryWriter writer, string s) {
		var bytes = new List<byte>(s.Length);
		foreach (var c in s) {
			// U+0000 falls to the two-byte branch and becomes 0xC0 0x80, as Java's format
			// requires.
			if (c is >= '\u0001' and <= '\u007F') bytes.Add((byte)c);
			else if (c <= '\u07FF') bytes.AddRange([(byte)(0xC0 | (c >> 6)), (byte)(0x80 | (c & 0x3F))]);
			else bytes.AddRange([(byte)(0xE0 | (c >> 12)), (byte)(0x80 | ((c >> 6) & 0x3F)), (byte)(0x80 | (c & 0x3F))]);
		}
		// More than 65535 bytes overflows the checked ushort cast. The further cast to short keeps
		// the bit pattern for the big-endian write.
		WriteBigEndian(writer, (short)checked((ushort)bytes.Count));
		writer.Write(bytes.ToArray());
	}
}
