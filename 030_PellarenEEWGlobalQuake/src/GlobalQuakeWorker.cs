using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;
using Pellaren.Interop.Java.ObjectStream;

namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// A client of a GlobalQuake server. The server speaks Java object streams over TCP: the client
/// sends a handshake packet with its API version and asks for earthquake data; the server answers
/// with a handshake-successful or a termination packet, then sends each new revision of an
/// earthquake as a hypocenter data packet and a removal as an earthquake check packet of revision
/// -1. The client sends a heartbeat every 10 s (which the server echoes) and asks for the current
/// earthquakes every 20 s, requesting those it has not seen at their revision. Packet classes live
/// under <see cref="APINamespace"/>. A dropped connection is opened again after
/// <see cref="ReconnectDelay"/>, until cancelled.
/// </summary>
/// <param name="host">The server host.</param>
/// <param name="port">The server port.</param>
public class GlobalQuakeWorker(
	string host,
	int port
) : ISourceWorker {
	public static readonly TimeSpan ReconnectDelay = TimeSpan.FromSeconds(5);
	public static readonly TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(10);
	public static readonly TimeSpan RequestInterval = TimeSpan.FromSeconds(20);
	/// <summary>
	/// A server silent this long is taken as gone.
	/// </summary>
	public static readonly TimeSpan ReceiveTimeout = TimeSpan.FromSeconds(60);

	/// <summary>
	/// The Java package of the server API's classes.
	/// </summary>
	protected virtual string APINamespace => "net.globalquake.api";
	/// <summary>
	/// The API version sent in the handshake; the server refuses others.
	/// </summary>
	protected virtual int ProtocolVersion => 15;

	/// <summary>
	/// The quality of the hypocenter of a hypocenter data packet. Its layout differs between API
	/// versions: this version-neutral worker reads none.
	/// </summary>
	protected virtual IHypocenterQualityData ExtractHypocenterQualityData(ObjectStreamContext context, SerializedJavaObject obj) => null!;

	public string GetName([NotNull] ref CultureInfo? engineCulture) => SharedResources.SourceName(ref engineCulture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	public async Task RunAsync(CancellationToken cancellationToken) {
		while (!cancellationToken.IsCancellationRequested) {
			try {
				await RunSessionAsync(cancellationToken).ConfigureAwait(false);
			}
			catch (Exception) when (cancellationToken.IsCancellationRequested) {
				return;
			}
			catch (Exception e) {
				ErrorEmitted?.Invoke(this, e);
			}
			try {
				await Task.Delay(ReconnectDelay, cancellationToken).ConfigureAwait(false);
			}
			catch (OperationCanceledException) {
				return;
			}
		}
	}

	private string Packet(string name) => $"{APINamespace}.packets.{name}";
	private string Data(string name) => $"{APINamespace}.data.{name}";
	private JavaClassDescriptor PacketClass(string name, params JavaField[] fields) => JavaClassDescriptor.Record(Packet(name), fields);

	private async Task RunSessionAsync(CancellationToken cancellationToken) {
		using var client = new TcpClient { ReceiveTimeout = (int)ReceiveTimeout.TotalMilliseconds };
		await client.ConnectAsync(host, port, cancellationToken).ConfigureAwait(false);
		using var session = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
		// Blocking reads end when the connection is closed.
		using var closing = session.Token.Register(client.Dispose);
		var context = new ObjectStreamContext(client.GetStream());
		context.WriteHeader();
		var config = new SerializedJavaObject(JavaClassDescriptor.Record(Data("system.ServerClientConfig"), new('Z', "earthquakeData"), new('Z', "stationData")))
			.Set("earthquakeData", true).Set("stationData", false);
		context.WriteObject(new SerializedJavaObject(PacketClass("system.HandshakePacket", new('I', "compatVersion"), new('L', "clientConfig", $"L{Data("system.ServerClientConfig").Replace('.', '/')};")))
			.Set("compatVersion", ProtocolVersion).Set("clientConfig", config));
		await Task.Run(() => {
			context.ReadHeader();
			var answer = context.ReadObject() as SerializedJavaObject;
			if (answer?.Class.Name != Packet("system.HandshakeSuccessfulPacket"))
				throw new IOException(answer?.Class.Name == Packet("system.TerminationPacket") ? context.GetValue(answer, "cause") as string : "The server refused the handshake.");
		}, cancellationToken).ConfigureAwait(false);
		Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);

		var sending = SendPeriodicallyAsync(context, session.Token);
		try {
			await Task.Run(() => Receive(context), cancellationToken).ConfigureAwait(false);
		}
		finally {
			session.Cancel();
			try {
				await sending.ConfigureAwait(false);
			}
			catch (Exception) { }
		}
	}

	private async Task SendPeriodicallyAsync(ObjectStreamContext context, CancellationToken cancellationToken) {
		var heartbeat = new SerializedJavaObject(PacketClass("system.HeartbeatPacket"));
		var request = new SerializedJavaObject(PacketClass("earthquake.EarthquakesRequestPacket"));
		var lastRequest = DateTime.MinValue;
		while (true) {
			if (DateTime.UtcNow - lastRequest >= RequestInterval) {
				context.WriteObject(request);
				lastRequest = DateTime.UtcNow;
			}
			context.WriteObject(heartbeat);
			await Task.Delay(HeartbeatInterval, cancellationToken).ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Reads packets until the connection ends; each packet counts as a heartbeat.
	/// </summary>
	private void Receive(ObjectStreamContext context) {
		var latest = new Dictionary<string, GlobalQuakeReport>();
		while (true) {
			if (context.ReadObject() is not SerializedJavaObject packet) continue;
			Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
			var name = packet.Class.Name;
			if (name == Packet("system.TerminationPacket"))
				throw new IOException(context.GetValue(packet, "cause") as string);
			if (name == Packet("earthquake.EarthquakeCheckPacket")) {
				var info = (SerializedJavaObject)context.GetValue(packet, "info")!;
				var uuid = (SerializedJavaObject)context.GetValue(info, "uuid")!;
				var id = FormatUuid(context, uuid);
				var revision = (int)context.GetValue(info, "revisionID")!;
				if (revision == -1) {
					// A removal withdraws the last revision seen; one never seen is let go.
					if (latest.Remove(id, out var last)) Received?.Invoke(this, last with { RevisionId = -1 });
				}
				else if (!latest.TryGetValue(id, out var known) || known.RevisionId < revision) {
					context.WriteObject(new SerializedJavaObject(PacketClass("earthquake.EarthquakeRequestPacket", new JavaField('L', "uuid", "Ljava/util/UUID;")))
						.Set("uuid", uuid));
				}
			}
			else if (name == Packet("earthquake.HypocenterDataPacket")) {
				var data = (SerializedJavaObject)context.GetValue(packet, "data")!;
				var id = FormatUuid(context, (SerializedJavaObject)context.GetValue(data, "uuid")!);
				var revision = (int)context.GetValue(data, "revisionID")!;
				// Revisions already seen come again in answers to requests and are let go.
				if (latest.TryGetValue(id, out var known) && known.RevisionId >= revision) continue;
				IHypocenterQualityData quality;
				try {
					quality = ExtractHypocenterQualityData(context, packet);
				}
				catch (InvalidOperationException e) {
					ErrorEmitted?.Invoke(this, e);
					continue;
				}
				var report = new GlobalQuakeReport(
					id,
					revision,
					(float)context.GetValue(data, "lat")!,
					(float)context.GetValue(data, "lon")!,
					(float)context.GetValue(data, "depth")!,
					DateTime.UnixEpoch.AddMilliseconds((long)context.GetValue(data, "origin")!),
					(float)context.GetValue(data, "magnitude")!,
					quality
				);
				latest[id] = report;
				Received?.Invoke(this, report);
			}
		}
	}

	/// <summary>
	/// A java.util.UUID in its usual form ("123e4567-e89b-12d3-a456-426614174000").
	/// </summary>
	private static string FormatUuid(ObjectStreamContext context, SerializedJavaObject uuid) {
		var most = (ulong)(long)context.GetValue(uuid, "mostSigBits")!;
		var least = (ulong)(long)context.GetValue(uuid, "leastSigBits")!;
		return string.Create(CultureInfo.InvariantCulture, $"{most >> 32:x8}-{(most >> 16) & 0xFFFF:x4}-{most & 0xFFFF:x4}-{least >> 48:x4}-{least & 0xFFFFFFFFFFFF:x12}");
	}
}
