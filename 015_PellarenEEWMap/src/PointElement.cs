/*
 * A plain map point with a fixed location and a mutable fill color and size, which default to red
 * and 10. Coloring goes through the two SetColorInternal overrides. They read only the Fill bit of
 * the ColorMask and ignore the border and text bits, since the element has no other color.
 * ToString, GetHashCode and Equals follow the record pattern and cover location, fill color and
 * size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Pellaren.EEW.Map
{
    /// <summary>
    /// Represents a point on a <see cref="MapRenderer"/>.
    /// </summary>
    public class PointElement : MapElement
    {
        private readonly PointF _location;
        /// <summary>
        /// The red fill and size 10 stay in place until a caller or SetColorInternal replaces them.
        /// </summary>
        private Color _fillColor = Color.Red;
        private float _size = 10f;

        /// <summary>
        /// Creates an instance of the <see cref="PointElement"/> class.
        /// </summary>
        /// <param name="location">The location of the point.</param>
        public PointElement(
            PointF location
        )
        {
            _location = location;
        }

        /// <inheritdoc/>
        protected override Type EqualityContract => typeof(PointElement);

        /// <summary>
        /// The location of the point.
        /// </summary>
        public PointF Location => _location;

        /// <summary>
        /// The fill color of the point.
        /// </summary>
        public Color FillColor
        {
            get => _fillColor;
            set => _fillColor = value;
        }

        /// <summary>
        /// The size of the point.
        /// </summary>
        public float Size
        {
            get => _size;
            set => _size = value;
        }

        /// <summary>
        /// Only the base color from ColorScheme is needed here, and no border or text scheme is
        /// consulted. A mask without the Fill bit leaves FillColor unchanged.
        /// </summary>
        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            Report.ReportViewModelPropertyType property,
            IConvertible? value,
            ColorMask mask
        )
        {
            var color = context.ColorScheme.From(property, value);
            if ((mask & ColorMask.Fill) != 0)
            {
                FillColor = color.ToSrgb();
            }
        }

        /// <summary>
        /// The multi-value form picks the base color from the whole set of property/value pairs and
        /// applies it the same way.
        /// </summary>
        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            System.Collections.Generic.IEnumerable<(Report.ReportViewModelPropertyType property, IConvertible? value)> values,
            ColorMask mask
        )
        {
            var color = context.ColorScheme.From(values);
            if ((mask & ColorMask.Fill) != 0)
            {
                FillColor = color.ToSrgb();
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            StringBuilder builder = new();
            builder.Append(nameof(PointElement));
            builder.Append(" { ");
            // PrintMembers always returns true here, so when the base prints nothing the output
            // has the form PointElement { Location = {X=0, Y=0}, FillColor = Color [Red], Size =
            // 10 }.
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
            builder.Append($"Location = ");
            builder.Append(Location.ToString());
            builder.Append($", FillColor = ");
            builder.Append(FillColor.ToString());
            builder.Append($", Size = ");
            builder.Append(Size.ToString());
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Location, fill color and size are folded in with the same multiply-and-add step, in
            // the order Equals compares them. FillColor and Size are settable, so changing them
            // alters the hash of an instance already stored in a hashed collection.
            int hashCode = base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PointF>.Default.GetHashCode(_location);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_fillColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_size);
            return hashCode;
        }

        /// <summary>
        /// Compares this instance to another instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        public virtual bool Equals(PointElement? other)
        {
            // Returns true at once for the same reference; otherwise base.Equals must pass before
            // the three fields are compared.
            return ReferenceEquals(this, other) ||
                base.Equals(other) &&
                EqualityComparer<PointF>.Default.Equals(_location, other._location) &&
                EqualityComparer<Color>.Default.Equals(_fillColor, other._fillColor) &&
                EqualityComparer<float>.Default.Equals(_size, other._size);
        }
    }
}
