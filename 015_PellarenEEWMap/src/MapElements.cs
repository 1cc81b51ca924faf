using Pellaren.EEW.Colors;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Pellaren.EEW.Map {
	/// <summary>
	/// A group of map elements.
	/// </summary>
	public class GroupElement : MapElement, IEquatable<GroupElement>, IEnumerable<MapElement> {
		/// <summary>
		/// The collection expression creates a List, and members are added through Elements.
		/// Equality and hashing use the List's own Equals, which is reference identity, so equal
		/// children in separate lists do not make two groups equal.
		/// </summary>
		private readonly ICollection<MapElement> elements = [];

		/// <inheritdoc/>
		protected override Type EqualityContract => typeof(GroupElement);

		/// <summary>
		/// The elements in the group.
		/// </summary>
		public ICollection<MapElement> Elements => elements;

		/// <summary>
		/// Adds to <see cref="Elements"/>, so a group can be written as a collection expression.
		/// </summary>
		public void Add(MapElement element) => elements.Add(element);
		public IEnumerator<MapElement> GetEnumerator() => elements.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

		/// <inheritdoc/>
		public override string ToString() {
			var builder = new StringBuilder();
			// Each type overrides ToString because the base one writes the fixed name MapElement,
			// not the runtime type.
			builder.Append($"{nameof(GroupElement)}");
			builder.Append(" { ");
			if (PrintMembers(builder))
				builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}

		/// <inheritdoc/>
		protected override bool PrintMembers(StringBuilder builder) {
			// Base members print first. The comma is added only if the base wrote something.
			if (base.PrintMembers(builder))
				builder.Append(", ");
			// Prints the collection's ToString, which for a List is its type name, so the children
			// are not listed.
			builder.Append($"{nameof(Elements)} = {Elements}");
			return true;
		}

		/// <inheritdoc/>
		public static bool operator !=(GroupElement left, GroupElement right) => !(left == right);

		/// <inheritdoc/>
		public static bool operator ==(GroupElement left, GroupElement right) => ReferenceEquals(left, right) || (left is not null && left.Equals(right));

		/// <inheritdoc/>
		public override int GetHashCode() => base.GetHashCode() * -1521134295 + EqualityComparer<ICollection<MapElement>>.Default.GetHashCode(elements);

		/// <inheritdoc/>
		public override bool Equals(object obj) => Equals(obj as GroupElement);

		/// <inheritdoc/>
		public sealed override bool Equals(MapElement other) => Equals((object)other);

		/// <inheritdoc/>
		public virtual bool Equals(GroupElement other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<ICollection<MapElement>>.Default.Equals(elements, other.elements));
	}

	/// <summary>
	/// A group of map elements that can be masked.
	/// </summary>
	public class MaskedGroupElement : GroupElement, IEquatable<MaskedGroupElement> {
		/// <summary>
		/// The caller's sequence is stored, not copied, so later changes to it show here. Null is
		/// not rejected. Equality compares it with the default comparer, so equal shapes held in
		/// different sequences do not match.
		/// </summary>
		private readonly IEnumerable<IEnumerable<IEnumerable<PointF>>> masks;

		/// <summary>
		/// Prepares a masked group.
		/// </summary>
		/// <param name="value">All the masks. If any point of any element is in a it, a STRICTLY_IN occurred; If all the points of any element are in a mask, a FULLY_IN occurred.</param>
		public MaskedGroupElement(IEnumerable<IEnumerable<IEnumerable<PointF>>> value) {
			masks = value;
		}

		/// <inheritdoc/>
		protected override Type EqualityContract => typeof(MaskedGroupElement);

		/// <summary>
		/// The masks.
		/// </summary>
		public IEnumerable<IEnumerable<IEnumerable<PointF>>> Masks => masks;

		/// <inheritdoc/>
		public override string ToString() {
			var builder = new StringBuilder();
			builder.Append($"{nameof(MaskedGroupElement)}");
			builder.Append(" { ");
			if (PrintMembers(builder))
				builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}

		/// <inheritdoc/>
		protected override bool PrintMembers(StringBuilder builder) {
			if (base.PrintMembers(builder))
				builder.Append(", ");
			builder.Append($"{nameof(Masks)} = {Masks}");
			return true;
		}

		/// <inheritdoc/>
		public static bool operator !=(MaskedGroupElement left, MaskedGroupElement right) => !(left == right);

		/// <inheritdoc/>
		public static bool operator ==(MaskedGroupElement left, MaskedGroupElement right) => ReferenceEquals(left, right) || (left is not null && left.Equals(right));

		/// <inheritdoc/>
		public override int GetHashCode() => base.GetHashCode() * -1521134295 + EqualityComparer<IEnumerable<IEnumerable<IEnumerable<PointF>>>>.Default.GetHashCode(masks);

		/// <inheritdoc/>
		public override bool Equals(object obj) => Equals(obj as MaskedGroupElement);

		/// <inheritdoc/>
		public sealed override bool Equals(GroupElement other) => Equals((object)other);

		/// <inheritdoc/>
		public virtual bool Equals(MaskedGroupElement other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<IEnumerable<IEnumerable<IEnumerable<PointF>>>>.Default.Equals(masks, other.masks));
	}

	/// <summary>
	/// A group of ongoing map elements.
	/// </summary>
	public class OngoingGroupElement : GroupElement, IEquatable<OngoingGroupElement> {
		/// <summary>
		/// Any float is accepted, including zero, negative or NaN. Equality uses float.Equals, so
		/// two NaN periods compare equal.
		/// </summary>
		private readonly float blinkingPeriod;

		/// <summary>
		/// Prepares an ongoing group; the period defaults to 1, which hypocentres blink with.
		/// </summary>
		public OngoingGroupElement(float value = 1) {
			blinkingPeriod = value;
		}

		/// <inheritdoc/>
		protected override Type EqualityContract => typeof(OngoingGroupElement);

		/// <summary>
		/// The period used when blinking.
		/// </summary>
		public float BlinkingPeriod => blinkingPeriod;

		/// <inheritdoc/>
		public override string ToString() {
			var builder = new StringBuilder();
			builder.Append($"{nameof(OngoingGroupElement)}");
			builder.Append(" { ");
			if (PrintMembers(builder))
				builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}

		/// <inheritdoc/>
		protected override bool PrintMembers(StringBuilder builder) {
			if (base.PrintMembers(builder))
				builder.Append(", ");
			builder.Append($"{nameof(BlinkingPeriod)} = {BlinkingPeriod}");
			return true;
		}

		/// <inheritdoc/>
		public static bool operator !=(OngoingGroupElement left, OngoingGroupElement right) => !(left == right);

		/// <inheritdoc/>
		public static bool operator ==(OngoingGroupElement left, OngoingGroupElement right) => ReferenceEquals(left, right) || (left is not null && left.Equals(right));

		/// <inheritdoc/>
		public override int GetHashCode() => base.GetHashCode() * -1521134295 + EqualityComparer<float>.Default.GetHashCode(blinkingPeriod);

		/// <inheritdoc/>
		public override bool Equals(object obj) => Equals(obj as OngoingGroupElement);

		/// <inheritdoc/>
		public sealed override bool Equals(GroupElement other) => Equals((object)other);

		/// <inheritdoc/>
		public virtual bool Equals(OngoingGroupElement other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<float>.Default.Equals(blinkingPeriod, other.blinkingPeriod));
	}

	/// <summary>
	/// A hypocenter or epicenter element.
	/// </summary>
	public class HypocenterElement : MapElement, IEquatable<HypocenterElement> {
		/// <summary>
		/// Set only in the constructor. StrokeWidth likewise has no setter and keeps its initial
		/// value.
		/// </summary>
		private readonly PointF location;
		private Color fillColor, borderColor;
		private bool isLowQuality;
		private float size, width, strokeWidth;

		/// <summary>
		/// Prepares a hypocenter element.
		/// </summary>
		/// <param name="value">The location of the hypocenter in PPKM.</param>
		public HypocenterElement(PointF value)  {
			// Defaults are a red fill, a white border, size 16, width 6 and stroke width 6.
			// IsLowQuality starts false.
			location = value;
			fillColor = Color.Red;
			borderColor = Color.White;
			size = 16;
			width = 6;
			strokeWidth = 6;
		}

		/// <inheritdoc/>
		protected override Type EqualityContract => typeof(HypocenterElement);

		/// <summary>
		/// The location of the hypocenter in PPKM.
		/// </summary>
		public PointF Location => location;

		/// <summary>
		/// The fill color of the marker.
		/// </summary>
		public Color FillColor { get => fillColor; set => fillColor = value; }

		/// <summary>
		/// The border color of the marker.
		/// </summary>
		public Color BorderColor { get => borderColor; set => borderColor = value; }

		/// <summary>
		/// Whether the earthquake is low quality.
		/// </summary>
		public bool IsLowQuality { get => isLowQuality; set => isLowQuality = value; }

		/// <summary>
		/// The marker size in points.
		/// </summary>
		public float Size { get => size; set => size = value; }

		/// <summary>
		/// The marker width in points.
		/// </summary>
		public float Width { get => width; set => width = value; }

		/// <summary>
		/// The stroke width in points.
		/// </summary>
		public float StrokeWidth => strokeWidth;

		/// <inheritdoc/>
		private protected override void SetColorInternal(IMapGeneratorContext ctx, ReportViewModelPropertyType type, IConvertible value, ColorMask mask) {
			// ctx and its schemes must not be null, since they are dereferenced before the mask is
			// read. The fill colour is computed even when Fill is masked off, because the border
			// scheme takes it as its base.
			IColor color = ctx.ColorScheme.From(type, value);
			// Each flag is tested on its own. The default mask sets both, and a mask with neither
			// changes nothing.
			if ((mask & ColorMask.Fill) != 0)
				FillColor = color.ToSrgb();
			if ((mask & ColorMask.Border) != 0)
				BorderColor = ctx.BorderColorScheme.From(type, value, color).ToSrgb();
		}
		private protected override void SetColorInternal(IMapGeneratorContext ctx, IEnumerable<(ReportViewModelPropertyType, IConvertible)> values, ColorMask mask) {
			// As above, the fill colour feeds the border scheme even when only Border is
			// requested.
			IColor color = ctx.ColorScheme.From(values);
			if ((mask & ColorMask.Fill) != 0)
				FillColor = color.ToSrgb();
			if ((mask & ColorMask.Border) != 0)
				BorderColor = ctx.BorderColorScheme.From(values, color).ToSrgb();
		}

		/// <inheritdoc/>
		public override string ToString() {
			var builder = new StringBuilder();
			builder.Append($"{nameof(HypocenterElement)}");
			builder.Append(" { ");
			if (PrintMembers(builder))
				builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}

		/// <inheritdoc/>
		protected override bool PrintMembers(StringBuilder builder) {
			if (base.PrintMembers(builder))
				builder.Append(", ");
			// Members print in field order after MaxScale, e.g. "HypocenterElement { MaxScale = 1,
			// Location = {X=0, Y=0}, FillColor = Color [Red], ... }".
			builder.Append($"{nameof(Location)} = {Location}");
			builder.Append($", {nameof(FillColor)} = {FillColor}");
			builder.Append($", {nameof(BorderColor)} = {BorderColor}");
			builder.Append($", {nameof(IsLowQuality)} = {IsLowQuality}");
			builder.Append($", {nameof(Size)} = {Size}");
			builder.Append($", {nameof(Width)} = {Width}");
			builder.Append($", {nameof(StrokeWidth)} = {StrokeWidth}");
			return true;
		}

		/// <inheritdoc/>
		public static bool operator !=(HypocenterElement left, HypocenterElement right) => !(left == right);

		/// <inheritdoc/>
		public static bool operator ==(HypocenterElement left, HypocenterElement right) => ReferenceEquals(left, right) || (left is not null && left.Equals(right));

		/// <inheritdoc/>
		public override int GetHashCode() => ((((((base.GetHashCode() * -1521134295 + EqualityComparer<PointF>.Default.GetHashCode(location)) * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(fillColor)) * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(borderColor)) * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(isLowQuality)) * -1521134295 + EqualityComparer<float>.Default.GetHashCode(size)) * -1521134295 + EqualityComparer<float>.Default.GetHashCode(width)) * -1521134295 + EqualityComparer<float>.Default.GetHashCode(strokeWidth);

		/// <inheritdoc/>
		public override bool Equals(object obj) => Equals(obj as HypocenterElement);

		/// <inheritdoc/>
		public sealed override bool Equals(MapElement other) => Equals((object)other);

		/// <inheritdoc/>
		public virtual bool Equals(HypocenterElement other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<PointF>.Default.Equals(location, other.location) && EqualityComparer<Color>.Default.Equals(fillColor, other.fillColor) && EqualityComparer<Color>.Default.Equals(borderColor, other.borderColor) && EqualityComparer<bool>.Default.Equals(isLowQuality, other.isLowQuality) && EqualityComparer<float>.Default.Equals(size, other.size) && EqualityComparer<float>.Default.Equals(width, other.width) && EqualityComparer<float>.Default.Equals(strokeWidth, other.strokeWidth));
	}
}
