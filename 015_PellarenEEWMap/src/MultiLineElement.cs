/*
 * A map element for a set of polylines, each given as a sequence of points, drawn with one border
 * color and one stroke width. Its SetColorInternal overrides honor only the Border bit of the
 * mask, and the base scheme color serves solely as input to the border scheme. Printing, hashing
 * and equality follow the same record pattern as the other elements, and the line collection is
 * compared by its own Equals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Pellaren.EEW.Map
{
    /// <summary>
    /// Represents multiple lines on a <see cref="MapRenderer"/>.
    /// </summary>
    public class MultiLineElement : MapElement
    {
        /// <summary>
        /// The caller's sequence is kept by reference, not copied, so later changes to that
        /// collection show through Lines.
        /// </summary>
        private readonly IEnumerable<IEnumerable<PointF>> _lines;
        private Color _borderColor = Color.White;
        private float _strokeWidth = 2f;

        /// <summary>
        /// Creates an instance of the <see cref="MultiLineElement"/> class.
        /// </summary>
        /// <param name="lines">The polylines of the lines.</param>
        public MultiLineElement(
            IEnumerable<IEnumerable<PointF>> lines
        )
        {
            _lines = lines;
        }

        /// <inheritdoc/>
        protected override Type EqualityContract => typeof(MultiLineElement);

        /// <summary>
        /// The lines' polylines.
        /// </summary>
        public IEnumerable<IEnumerable<PointF>> Lines => _lines;

        /// <summary>
        /// The color of the lines.
        /// </summary>
        public Color BorderColor
        {
            get => _borderColor;
            set => _borderColor = value;
        }

        /// <summary>
        /// The stroke width of the lines.
        /// </summary>
        public float StrokeWidth
        {
            get => _strokeWidth;
            set => _strokeWidth = value;
        }

        /// <summary>
        /// Fill and Text bits in the mask are ignored. The base color is still computed because
        /// BorderColorScheme.From takes it as input.
        /// </summary>
        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            Report.ReportViewModelPropertyType property,
            IConvertible? value,
            ColorMask mask
        )
        {
            var color = context.ColorScheme.From(property, value);
            if ((mask & ColorMask.Border) != 0)
            {
                BorderColor = context.BorderColorScheme.From(property, value, color).ToSrgb();
            }
        }

        /// <summary>
        /// Same as above, but the base color is derived from several property/value pairs, which
        /// are also handed to the border scheme.
        /// </summary>
        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            IEnumerable<(Report.ReportViewModelPropertyType property, IConvertible? value)> values,
            ColorMask mask
        )
        {
            var color = context.ColorScheme.From(values);
            if ((mask & ColorMask.Border) != 0)
            {
                BorderColor = context.BorderColorScheme.From(values, color).ToSrgb();
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            StringBuilder builder = new();
            builder.Append(nameof(MultiLineElement));
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <inheritdoc/>
        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }
            builder.Append($"Lines = ");
            // Append(object) uses the sequence's own ToString, so this prints whatever that type
            // returns; for a List<T> that is its type name rather than the points.
            builder.Append(Lines);
            builder.Append($", BorderColor = ");
            builder.Append(BorderColor.ToString());
            builder.Append($", StrokeWidth = ");
            builder.Append(StrokeWidth.ToString());
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            // The default comparer for an IEnumerable calls the object's own GetHashCode and
            // Equals, which for arrays and List<T> means reference identity. Two elements built
            // from separate but identical point lists therefore hash and compare as different.
            hashCode = hashCode * -1521134295 + EqualityComparer<IEnumerable<IEnumerable<PointF>>>.Default.GetHashCode(_lines);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_borderColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_strokeWidth);
            return hashCode;
        }

        /// <summary>
        /// Compares this instance to another instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        public virtual bool Equals(MultiLineElement? other)
        {
            // Fields are compared in the order GetHashCode combines them; _lines matches only when
            // the sequence's own Equals says so.
            return ReferenceEquals(this, other) ||
                base.Equals(other) &&
                EqualityComparer<IEnumerable<IEnumerable<PointF>>>.Default.Equals(_lines, other._lines) &&
                EqualityComparer<Color>.Default.Equals(_borderColor, other._borderColor) &&
                EqualityComparer<float>.Default.Equals(_strokeWidth, other._strokeWidth);
        }
    }
}
