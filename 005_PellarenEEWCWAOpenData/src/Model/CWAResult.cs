/*
 * Holds the success text and records of a CWA response, bound from the JSON "success" and
 * "records" properties. Two instances are equal when they have the same runtime type and equal
 * Success and Records.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData.Model;

public class CWAResult(
	string Success,
	CWARecords Records
) : IEquatable<CWAResult?>
{
	[JsonPropertyName("success")]
	public string Success { get; init; } = Success;
	[JsonPropertyName("records")]
	public CWARecords Records { get; init; } = Records;

	public override bool Equals(object? obj) => Equals(obj as CWAResult);

	/// <summary>
	/// EqualityContract must match, so a derived instance never equals a base instance even when
	/// both members agree.
	/// </summary>
	public virtual bool Equals(CWAResult? other) =>
		ReferenceEquals(this, other) ||
		other is not null &&
		EqualityComparer<Type>.Default.Equals(EqualityContract, other.EqualityContract) &&
		EqualityComparer<string>.Default.Equals(Success, other.Success) &&
		EqualityComparer<CWARecords>.Default.Equals(Records, other.Records);
	public override int GetHashCode()
	{
		int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
		// Each step multiplies the running hash before adding the next member, so swapping Success
		// and Records values gives a different hash.
		hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Success);
		hashCode = (hashCode * -1521134295) + EqualityComparer<CWARecords>.Default.GetHashCode(Records);
		return hashCode;
	}
	protected virtual bool PrintMembers(System.Text.StringBuilder builder)
	{
		// Throws instead of overflowing the stack if Records' text output recurses deeply.
		System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
		builder.Append("Success = ");
		builder.Append(Success);
		builder.Append(", Records = ");
		builder.Append(Records);
		return true;
	}
	/// <summary>
	/// Copies only references, so the copy shares the same Records object.
	/// </summary>
	protected CWAResult(CWAResult original) : this(original.Success, original.Records)
	{
		Success = original.Success;
		Records = original.Records;
	}
	protected virtual Type EqualityContract => typeof(CWAResult);
	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new();
		stringBuilder.Append("CWAResult");
		stringBuilder.Append(" { ");
		// A true result adds the space before the closing brace, giving "CWAResult { Success = x,
		// Records = y }".
		if (PrintMembers(stringBuilder))
			stringBuilder.Append(' ');
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}
	public static bool operator ==(CWAResult? left, CWAResult? right)
	{
		return ReferenceEquals(left, right) || left is not null && left.Equals(right);
	}
	public static bool operator !=(CWAResult? left, CWAResult? right)
	{
		return !(left == right);
	}
}
