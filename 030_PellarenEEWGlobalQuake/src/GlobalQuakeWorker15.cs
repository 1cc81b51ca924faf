/*
 * Fixes the version 15 API namespace and protocol number, and reads hypocenter quality from a
 * deserialized Java object by walking obj, then advancedHypocenterData, then qualityData.
 */
using System;
using Pellaren.Common.Compat;
using Pellaren.Interop.Java.ObjectStream;

namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// The GlobalQuake Worker implementation for API version 15.
/// </summary>
/// <param name="host">The server host.</param>
/// <param name="port">The server port.</param>
public class GlobalQuakeWorker15(
	string host,
	int port
) : GlobalQuakeWorker(
	host,
	port
) {
	/// <inheritdoc/>
	protected override string APINamespace => "net.globalquake.api";
	/// <inheritdoc/>
	protected override int ProtocolVersion => 15;

	/// <inheritdoc/>
	protected override IHypocenterQualityData ExtractHypocenterQualityData(ObjectStreamContext context, SerializedJavaObject obj) {
		ThrowHelper.ThrowIfNull(context, nameof(context));
		// A null at either level throws InvalidOperationException. A value that is not a
		// SerializedJavaObject fails the cast instead.
		var advancedHypocenterData = (SerializedJavaObject)context.GetValue(obj, "advancedHypocenterData") ?? throw new InvalidOperationException("Null advanced hypocenter data.");
		var qualityData = (SerializedJavaObject)context.GetValue(advancedHypocenterData, "qualityData") ?? throw new InvalidOperationException("Null hypocenter quality data.");
		// The six field values go in the record's positional order: depth, east-west, north-south
		// and origin errors, then percentage and station count.
		return new HypocenterQualityData15(
			(float)context.GetValue(qualityData, "errDepth"),
			(float)context.GetValue(qualityData, "errEW"),
			(float)context.GetValue(qualityData, "errNS"),
			(float)context.GetValue(qualityData, "errOrigin"),
			(float)context.GetValue(qualityData, "pct"),
			(int)context.GetValue(qualityData, "stations")
		);
	}
}
