// Stand-in for a GlobalQuake server, for tests: listens on 127.0.0.1 (a free port) and speaks the
// server's protocol, Java object streams (java.io.ObjectOutputStream format, stream version 5) over
// TCP, with its own small writer and reader (it shares no code with the client it tests):
//  * the client sends the stream header and a HandshakePacket(int compatVersion, ServerClientConfig
//    clientConfig); a matching version is answered with HandshakeSuccessfulPacket, another with
//    TerminationPacket(String cause);
//  * HeartbeatPacket is echoed; EarthquakesRequestPacket is answered with an EarthquakeCheckPacket
//    (EarthquakeInfo(UUID uuid, int revisionID)) per current earthquake; EarthquakeRequestPacket(UUID)
//    with its HypocenterDataPacket(HypocenterData data, AdvancedHypocenterData advancedHypocenterData);
//  * Update() makes a new revision of the earthquake and sends it to every client; Remove() sends
//    an EarthquakeCheckPacket of revision -1.
// Packet classes are records under ApiNamespace (packets.system, packets.earthquake, data.system,
// data.earthquake, data.earthquake.advanced). The earthquake is generated, not canned: a random
// point, depth and magnitude, an origin time just past, and quality figures from a seed.
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Pellaren.EEW.Stubs;

public sealed record GeneratedQuake(Guid Id, int Revision, float Latitude, float Longitude, float Depth, DateTime OriginTime, float Magnitude,
	float ErrOrigin, float ErrDepth, float ErrNS, float ErrEW, int Stations, float Pct) {
	/// <summary>
	/// The UUID as Java writes it: its two halves, high bits first.
	/// </summary>
	public (long Most, long Least) UuidBits {
		get {
			var hex = Id.ToString("N");
			return (Convert.ToInt64(hex[..16], 16), Convert.ToInt64(hex[16..], 16));
		}
	}
}

public sealed class GlobalQuakeServer : IDisposable {
	private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
	private readonly Random _random;
	private readonly List<Stream> _clients = [];
	private readonly CancellationTokenSource _cts = new();

	public string ApiNamespace { get; }
	public int ProtocolVersion { get; }
	public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
	public GeneratedQuake Quake { get; private set; }
	public bool IsRemoved { get; private set; }
	public TaskCompletionSource Handshaken { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

	public GlobalQuakeServer(int seed, string apiNamespace = "net.globalquake.api", int protocolVersion = 15) {
		_random = new(seed);
		ApiNamespace = apiNamespace;
		ProtocolVersion = protocolVersion;
		Quake = new(Guid.NewGuid(), 1, Next(-60, 60), Next(-180, 180), Next(5, 60), DateTime.UtcNow.AddSeconds(-20), Next(4, 7),
			Next(0.5f, 2), Next(10, 250), Next(3, 20), Next(3, 20), _random.Next(5, 40), Next(50, 100));
		_listener.Start();
		_ = AcceptAsync();
	}

	private float Next(float min, float max) => MathF.Round(min + (float)_random.NextDouble() * (max - min), 2);

	/// <summary>
	/// A new revision: the location moves a little and the magnitude changes.
	/// </summary>
	public void Update() {
		Quake = Quake with { Revision = Quake.Revision + 1, Latitude = Quake.Latitude + Next(-0.2f, 0.2f), Longitude = Quake.Longitude + Next(-0.2f, 0.2f), Magnitude = Quake.Magnitude + Next(-0.3f, 0.3f) };
		Broadcast(HypocenterDataPacket(Quake));
	}

	public void Remove() {
		IsRemoved = true;
		Broadcast(CheckPacket(Quake.UuidBits, -1));
	}

	private void Broadcast(byte[] packet) {
		lock (_clients) foreach (var client in _clients) client.Write(packet);
	}

	private async Task AcceptAsync() {
		try {
			while (true) {
				var client = await _listener.AcceptTcpClientAsync(_cts.Token);
				_ = Task.Run(() => Serve(client));
			}
		}
		catch (Exception) { }
	}

	private void Serve(TcpClient client) {
		using var _ = client;
		using var stream = client.GetStream();
		try {
			var reader = new Reader(stream);
			if (reader.U16() != 0xACED || reader.U16() != 5) return;
			stream.Write([0xAC, 0xED, 0x00, 0x05]);
			var handshake = reader.Object();
			if (handshake?.Class != Packet("system.HandshakePacket") || (int)handshake.Fields["compatVersion"]! != ProtocolVersion) {
				stream.Write(Write(Record(Packet("system.TerminationPacket"), ("cause", 'L', "Ljava/lang/String;", "Incompatible client version."))));
				return;
			}
			stream.Write(Write(Record(Packet("system.HandshakeSuccessfulPacket"))));
			Handshaken.TrySetResult();
			lock (_clients) _clients.Add(stream);
			while (reader.Object() is { } packet) {
				lock (_clients) {
					if (packet.Class == Packet("system.HeartbeatPacket")) stream.Write(Write(Record(Packet("system.HeartbeatPacket"))));
					else if (packet.Class == Packet("earthquake.EarthquakesRequestPacket") && !IsRemoved) stream.Write(CheckPacket(Quake.UuidBits, Quake.Revision));
					else if (packet.Class == Packet("earthquake.EarthquakeRequestPacket")) {
						var uuid = (JavaObject)packet.Fields["uuid"]!;
						if (((long)uuid.Fields["mostSigBits"]!, (long)uuid.Fields["leastSigBits"]!) == Quake.UuidBits) stream.Write(HypocenterDataPacket(Quake));
					}
				}
			}
		}
		catch (Exception) { }
		finally {
			lock (_clients) _clients.Remove(stream);
		}
	}

	private string Packet(string name) => $"{ApiNamespace}.packets.{name}";
	private string Data(string name) => $"{ApiNamespace}.data.{name}";
	private static string Type(string className) => $"L{className.Replace('.', '/')};";

	private static JavaObject Uuid((long Most, long Least) bits) =>
		new("java.util.UUID", -4856846361193249489L, 0x02, [("leastSigBits", 'J', null, bits.Least), ("mostSigBits", 'J', null, bits.Most)]);

	private byte[] CheckPacket((long, long) uuid, int revision) {
		var info = Record(Data("earthquake.EarthquakeInfo"), ("revisionID", 'I', null, revision), ("uuid", 'L', "Ljava/util/UUID;", Uuid(uuid)));
		return Write(Record(Packet("earthquake.EarthquakeCheckPacket"), ("info", 'L', Type(info.Class), info)));
	}

	private byte[] HypocenterDataPacket(GeneratedQuake q) {
		var data = Record(Data("earthquake.HypocenterData"),
			("depth", 'F', null, q.Depth), ("lastUpdate", 'J', null, 0L), ("lat", 'F', null, q.Latitude), ("lon", 'F', null, q.Longitude),
			("magnitude", 'F', null, q.Magnitude), ("origin", 'J', null, new DateTimeOffset(q.OriginTime).ToUnixTimeMilliseconds()),
			("revisionID", 'I', null, q.Revision), ("region", 'L', "Ljava/lang/String;", "Generated region"), ("uuid", 'L', "Ljava/util/UUID;", Uuid(q.UuidBits)));
		var quality = Record(Data("earthquake.advanced.HypocenterQualityData"),
			("errDepth", 'F', null, q.ErrDepth), ("errEW", 'F', null, q.ErrEW), ("errNS", 'F', null, q.ErrNS), ("errOrigin", 'F', null, q.ErrOrigin),
			("pct", 'F', null, q.Pct), ("stations", 'I', null, q.Stations));
		// The magnitudes of the stations, as java.util.ArrayList<Float> writes itself.
		var mags = new JavaList([q.Magnitude - 0.1f, q.Magnitude + 0.1f]);
		var advanced = Record(Data("earthquake.advanced.AdvancedHypocenterData"),
			("depthIntervalData", 'L', Type(Data("earthquake.advanced.DepthConfidenceIntervalData")), null),
			("locationConfidenceIntervalData", 'L', Type(Data("earthquake.advanced.LocationConfidenceIntervalData")), null),
			("magsData", 'L', "Ljava/util/List;", mags),
			("qualityData", 'L', Type(quality.Class), quality),
			("stationCountData", 'L', Type(Data("earthquake.advanced.StationCountData")), null));
		return Write(Record(Packet("earthquake.HypocenterDataPacket"),
			("advancedHypocenterData", 'L', Type(advanced.Class), advanced), ("data", 'L', Type(data.Class), data)));
	}

	/// <summary>
	/// A record object; the fields are given as Java orders them (primitives first, each kind by name).
	/// </summary>
	private static JavaObject Record(string className, params (string Name, char Code, string? Type, object? Value)[] fields) =>
		new(className, 0, 0x02, fields);

	private sealed record JavaObject(string Class, long Suid, byte Flags, (string Name, char Code, string? Type, object? Value)[] FieldList) {
		public Dictionary<string, object?> Fields { get; } = FieldList.ToDictionary(f => f.Name, f => f.Value);
	}

	private sealed record JavaList(float[] Items);

	private static byte[] Write(object? value) {
		var output = new MemoryStream();
		WriteContent(output, value);
		return output.ToArray();
	}

	private static void WriteContent(Stream o, object? value) {
		switch (value) {
			case null:
				o.WriteByte(0x70);
				break;
			case string s:
				o.WriteByte(0x74);
				Utf(o, s);
				break;
			case JavaObject obj:
				o.WriteByte(0x73);
				ClassDesc(o, obj.Class, obj.Suid, obj.Flags, obj.FieldList.Select(f => (f.Name, f.Code, f.Type)));
				o.WriteByte(0x70);
				foreach (var f in obj.FieldList) Value(o, f.Code, f.Value);
				break;
			case JavaList list:
				o.WriteByte(0x73);
				ClassDesc(o, "java.util.ArrayList", 8683452581122892189L, 0x03, [("size", 'I', null)]);
				o.WriteByte(0x70);
				Value(o, 'I', list.Items.Length);
				o.WriteByte(0x77);
				o.WriteByte(4);
				Value(o, 'I', list.Items.Length);
				foreach (var item in list.Items) {
					o.WriteByte(0x73);
					ClassDesc(o, "java.lang.Float", -2671257302660747028L, 0x02, [("value", 'F', null)]);
					ClassDesc(o, "java.lang.Number", -8742448824652078965L, 0x02, []);
					o.WriteByte(0x70);
					Value(o, 'F', item);
				}
				o.WriteByte(0x78);
				break;
		}
	}

	private static void ClassDesc(Stream o, string name, long suid, byte flags, IEnumerable<(string Name, char Code, string? Type)> fields) {
		var list = fields.ToList();
		o.WriteByte(0x72);
		Utf(o, name);
		Value(o, 'J', suid);
		o.WriteByte(flags);
		Span<byte> count = stackalloc byte[2];
		BinaryPrimitives.WriteInt16BigEndian(count, (short)list.Count);
		o.Write(count);
		foreach (var (fieldName, code, type) in list) {
			o.WriteByte((byte)code);
			Utf(o, fieldName);
			if (type != null) WriteContent(o, type);
		}
		o.WriteByte(0x78);
	}

	private static void Value(Stream o, char code, object? value) {
		Span<byte> b = stackalloc byte[8];
		switch (code) {
			case 'I': BinaryPrimitives.WriteInt32BigEndian(b, (int)value!); o.Write(b[..4]); break;
			case 'J': BinaryPrimitives.WriteInt64BigEndian(b, (long)value!); o.Write(b); break;
			case 'F': BinaryPrimitives.WriteSingleBigEndian(b, (float)value!); o.Write(b[..4]); break;
			case 'Z': o.WriteByte((bool)value! ? (byte)1 : (byte)0); break;
			default: WriteContent(o, value); break;
		}
	}

	/// <summary>
	/// Plain text only (no U+0000 or surrogates), where modified UTF-8 is UTF-8.
	/// </summary>
	private static void Utf(Stream o, string s) {
		var bytes = Encoding.UTF8.GetBytes(s);
		Span<byte> length = stackalloc byte[2];
		BinaryPrimitives.WriteUInt16BigEndian(length, (ushort)bytes.Length);
		o.Write(length);
		o.Write(bytes);
	}

	/// <summary>
	/// Reads the client's packets: objects of serializable classes with primitive, string and
	/// object fields (no class writes data of its own); null at the end of the stream.
	/// </summary>
	private sealed class Reader(Stream stream) {
		private readonly List<object?> _handles = [];

		public ushort U16() => BinaryPrimitives.ReadUInt16BigEndian(Bytes(2));
		private int I32() => BinaryPrimitives.ReadInt32BigEndian(Bytes(4));
		private long I64() => BinaryPrimitives.ReadInt64BigEndian(Bytes(8));
		private string Utf() => Encoding.UTF8.GetString(Bytes(U16()));

		private byte[] Bytes(int n) {
			var b = new byte[n];
			stream.ReadExactly(b);
			return b;
		}

		public JavaObject? Object() {
			var tc = stream.ReadByte();
			return tc < 0 ? null : (JavaObject?)Content(tc);
		}

		private object? Content(int tc) {
			switch (tc) {
				case 0x70: return null;
				case 0x71: return _handles[I32() - 0x7E0000];
				case 0x74: {
					var s = Utf();
					_handles.Add(s);
					return s;
				}
				case 0x73: {
					var (name, suid, flags, fields) = ((string, long, byte, List<(string, char, string?)>))Content(stream.ReadByte())!;
					var obj = new JavaObject(name, suid, flags, []);
					_handles.Add(obj);
					foreach (var (fieldName, code, type) in fields) {
						object? v = code switch {
							'I' => I32(), 'J' => I64(), 'Z' => stream.ReadByte() != 0, 'F' => BinaryPrimitives.ReadSingleBigEndian(Bytes(4)),
							_ => Content(stream.ReadByte()),
						};
						obj.Fields[fieldName] = v;
					}
					return obj;
				}
				case 0x72: {
					var name = Utf();
					var suid = I64();
					var desc = (name, suid, (byte)0, new List<(string, char, string?)>());
					var handle = _handles.Count;
					_handles.Add(null);
					var flags = (byte)stream.ReadByte();
					int count = U16();
					for (int i = 0; i < count; i++) {
						var code = (char)stream.ReadByte();
						var fieldName = Utf();
						desc.Item4.Add((fieldName, code, code is 'L' or '[' ? (string)Content(stream.ReadByte())! : null));
					}
					if (stream.ReadByte() != 0x78) throw new InvalidDataException("Class annotations are not read.");
					if (stream.ReadByte() != 0x70) throw new InvalidDataException("Super classes are not read.");
					var result = (name, suid, flags, desc.Item4);
					_handles[handle] = result;
					return result;
				}
				default: throw new InvalidDataException($"Type code 0x{tc:X2} is not read.");
			}
		}
	}

	public void Dispose() {
		_cts.Cancel();
		_listener.Stop();
		lock (_clients) foreach (var client in _clients) client.Dispose();
	}
}
