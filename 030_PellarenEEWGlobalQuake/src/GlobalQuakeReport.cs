using System;

namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// One revision of an earthquake located by a GlobalQuake server; revision -1 withdraws it. The
/// origin time is UTC, the depth in kilometres; the quality is null where the API version gives
/// none that the worker reads.
/// </summary>
public sealed record GlobalQuakeReport(
	string Id,
	int RevisionId,
	float Latitude,
	float Longitude,
	float Depth,
	DateTime OriginTime,
	float Magnitude,
	IHypocenterQualityData? Quality
);
