/*
 * Defines the base of the map element hierarchy. It is serialized polymorphically through a "type"
 * discriminator, and unknown discriminators are ignored. Equality is record-style:
 * EqualityContract must match, so an element only equals one of the same runtime type with the
 * same MaxScale. The public SetColor overloads forward to overridable SetColorInternal hooks and
 * return the element so calls can be chained. ToString builds its text through the virtual
 * PrintMembers chain.
 */
using Pellaren.EEW.Colors;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Map {
	/// <summary>
	/// The base class for a map element.
	/// </summary>
	[JsonPolymorphic(TypeDiscriminatorPropertyName = "type", IgnoreUnrecognizedTypeDiscriminators = true)]
	[JsonDerivedType(typeof(GroupElement), nameof(GroupElement))]
	[JsonDerivedType(typeof(HypocenterElement), nameof(HypocenterElement))]
	[JsonDerivedType(typeof(LabeledPointElement), nameof(LabeledPointElement))]
	[JsonDerivedType(typeof(MaskedGroupElement), nameof(MaskedGroupElement))]
	[JsonDerivedType(typeof(MultiLineElement), nameof(MultiLineElement))]
	[JsonDerivedType(typeof(MultiPolygonElement), nameof(MultiPolygonElement))]
	[JsonDerivedType(typeof(OngoingGroupElement), nameof(OngoingGroupElement))]
	[JsonDerivedType(typeof(PointElement), nameof(PointElement))]
	[JsonDerivedType(typeof(TsunamiHeightElement), nameof(TsunamiHeightElement))]
	[JsonDerivedType(typeof(WaveCircleElement), nameof(WaveCircleElement))]
	public class MapElement : IEquatable<MapElement> {

		/// <summary>
		/// Defaults to 1. It takes part in equality and hashing, so changing it after an element is
		/// placed in a hashed collection will misplace that element.
		/// </summary>
		private float maxScale = 1;

		/// <summary>
		/// The type used for equality comparison.
		/// </summary>
		protected virtual Type EqualityContract => typeof(MapElement);

		/// <summary>
		/// The maximum scale at which this element is visible.
		/// </summary>
		public float MaxScale { get => maxScale; set => maxScale = value; }

		/// <summary>
		/// The default mask sets every bit below the sign bit, so any flag test an override makes
		/// will pass unless the caller narrows the mask.
		/// </summary>
		public MapElement SetColor(IMapGeneratorContext ctx, ReportViewModelPropertyType type, IConvertible value, ColorMask mask = (ColorMask)int.MaxValue) {
			SetColorInternal(ctx, type, value, mask);
			return this;
		}
		/// <summary>
		/// Does nothing by default, so elements without an override ignore colour requests but
		/// still return themselves from SetColor.
		/// </summary>
		private protected virtual void SetColorInternal(IMapGeneratorContext ctx, ReportViewModelPropertyType type, IConvertible value, ColorMask mask) { }

		public MapElement SetColor(IMapGeneratorContext ctx, IEnumerable<(ReportViewModelPropertyType, IConvertible)> values, ColorMask mask = (ColorMask)int.MaxValue) {
			SetColorInternal(ctx, values, mask);
			return this;
		}
		private protected virtual void SetColorInternal(IMapGeneratorContext ctx, IEnumerable<(ReportViewModelPropertyType property, IConvertible value)> values, ColorMask mask) { }

		/// <inheritdoc/>
		public override string ToString() {
			var builder = new StringBuilder();
			builder.Append($"{nameof(MapElement)}");
			builder.Append(" { ");
			// PrintMembers returns true after writing, and the extra space balances the closing
			// brace, giving for example "MapElement { MaxScale = 1 }".
			if (PrintMembers(builder))
				builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}

		/// <summary>
		/// Prints details about the map element.
		/// </summary>
		protected virtual bool PrintMembers(StringBuilder builder) {
			// Throws InsufficientExecutionStackException instead of overflowing the stack when
			// deeply nested elements print each other recursively.
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append($"{nameof(MaxScale)} = {MaxScale}");
			return true;
		}

		/// <inheritdoc/>
		public static bool operator !=(MapElement left, MapElement right) => !(left == right);

		/// <inheritdoc/>
		public static bool operator ==(MapElement left, MapElement right) => ReferenceEquals(left, right) || (left is not null && left.Equals(right));

		/// <inheritdoc/>
		public override int GetHashCode() => EqualityContract.GetHashCode() * -1521134295 + EqualityComparer<float>.Default.GetHashCode(maxScale);

		/// <inheritdoc/>
		public override bool Equals(object obj) => Equals(obj as MapElement);

		/// <inheritdoc/>
		public virtual bool Equals(MapElement other) => ReferenceEquals(this, other) || (other is not null && EqualityContract == other.EqualityContract && EqualityComparer<float>.Default.Equals(maxScale, other.maxScale));
	}
}
