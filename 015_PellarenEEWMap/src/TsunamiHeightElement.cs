using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Pellaren.EEW.Map
{
    /// <summary>
    /// Represents an element indicating the tsunami height at a specific location on a <see cref="MapRenderer"/>.
    /// </summary>
    public class TsunamiHeightElement : MapElement
    {
        /// <summary>
        /// Location and height are fixed at construction. Colours and the three flags can be
        /// changed later. All of them take part in equality and the hash code.
        /// </summary>
        private readonly PointF _location;
        private readonly float _height;
        /// <summary>
        /// System.Drawing.Color equality also compares whether a colour is a named known colour.
        /// This default Color.Red therefore does not equal a colour built from the same ARGB
        /// values.
        /// </summary>
        private Color _fillColor = Color.Red;
        private Color _borderColor = Color.White;
        private bool _isRising;
        private bool _isOutOfRange;
        private bool _isMissing;
        /// <summary>
        /// Width and StrokeWidth have no setter and no constructor parameter, so every instance
        /// keeps 12 and 4.
        /// </summary>
        private float _width = 12f;
        private float _strokeWidth = 4f;

        /// <summary>
        /// Creates an instance of the <see cref="TsunamiHeightElement"/> class.
        /// </summary>
        /// <param name="location">The location of the element.</param>
        /// <param name="height">The tsunami height in meters.</param>
        public TsunamiHeightElement(
            PointF location,
            float height
        )
        {
            _location = location;
            _height = height;
        }

        /// <inheritdoc/>
        protected override Type EqualityContract => typeof(TsunamiHeightElement);

        /// <summary>
        /// The location of the element.
        /// </summary>
        public PointF Location => _location;

        /// <summary>
        /// The tsunami height in meters.
        /// </summary>
        public float Height => _height;

        /// <summary>
        /// The color of the fill for the tsunami height marker.
        /// </summary>
        public Color FillColor
        {
            get => _fillColor;
            set => _fillColor = value;
        }

        /// <summary>
        /// The color of the border for the tsunami height marker.
        /// </summary>
        public Color BorderColor
        {
            get => _borderColor;
            set => _borderColor = value;
        }

        /// <summary>
        /// Whether the tsunami is still rising.
        /// </summary>
        public bool IsRising
        {
            get => _isRising;
            set => _isRising = value;
        }

        /// <summary>
        /// Whether the observed value is not available.
        /// </summary>
        public bool IsOutOfRange
        {
            get => _isOutOfRange;
            set => _isOutOfRange = value;
        }

        /// <summary>
        /// Whether the observation data is missing.
        /// </summary>
        public bool IsMissing
        {
            get => _isMissing;
            set => _isMissing = value;
        }

        /// <summary>
        /// The width of the tsunami height marker.
        /// </summary>
        public float Width => _width;

        /// <summary>
        /// The stroke width of the border for the tsunami height marker.
        /// </summary>
        public float StrokeWidth => _strokeWidth;

        /// <summary>
        /// Sets only the parts selected by mask. A mask with neither Fill nor Border leaves both
        /// colours unchanged.
        /// </summary>
        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            Report.ReportViewModelPropertyType property,
            IConvertible? value,
            ColorMask mask
        )
        {
            // The scheme colour is looked up even when only Border is requested, because the
            // border scheme derives its colour from it.
            var color = context.ColorScheme.From(property, value);
            if ((mask & ColorMask.Fill) != 0)
            {
                FillColor = color.ToSrgb();
            }
            if ((mask & ColorMask.Border) != 0)
            {
                BorderColor = context.BorderColorScheme.From(property, value, color).ToSrgb();
            }
        }

        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            System.Collections.Generic.IEnumerable<(Report.ReportViewModelPropertyType property, IConvertible? value)> values,
            ColorMask mask
        )
        {
            // Same rules as the single-property overload, but one colour is chosen from several
            // property values at once.
            var color = context.ColorScheme.From(values);
            if ((mask & ColorMask.Fill) != 0)
            {
                FillColor = color.ToSrgb();
            }
            if ((mask & ColorMask.Border) != 0)
            {
                BorderColor = context.BorderColorScheme.From(values, color).ToSrgb();
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Builds the same "TsunamiHeightElement { ... }" shape as compiler-generated record
            // text. The space before the closing brace is added only when PrintMembers reports
            // that it wrote something.
            StringBuilder builder = new();
            builder.Append(nameof(TsunamiHeightElement));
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
            // A true result means the base wrote members, so a separator is needed before this
            // type's first member.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }
            builder.Append($"Location = ");
            builder.Append(Location.ToString());
            builder.Append($", Height = ");
            // float formatting uses the current culture, so a height of 1.5 may print as "1,5".
            builder.Append(Height.ToString());
            builder.Append($", FillColor = ");
            builder.Append(FillColor.ToString());
            builder.Append($", BorderColor = ");
            builder.Append(BorderColor.ToString());
            builder.Append($", IsRising = ");
            builder.Append(IsRising.ToString());
            builder.Append($", IsOutOfRange = ");
            builder.Append(IsOutOfRange.ToString());
            builder.Append($", IsMissing = ");
            builder.Append(IsMissing.ToString());
            builder.Append($", Width = ");
            builder.Append(Width.ToString());
            builder.Append($", StrokeWidth = ");
            builder.Append(StrokeWidth.ToString());
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Must combine exactly the fields compared in Equals, so equal instances get equal
            // hash codes. In the default unchecked context the multiplication wraps on overflow
            // rather than throwing.
            int hashCode = base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PointF>.Default.GetHashCode(_location);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_height);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_fillColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_borderColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_isRising);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_isOutOfRange);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_isMissing);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_width);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_strokeWidth);
            return hashCode;
        }

        /// <summary>
        /// Compares this instance to another instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        public virtual bool Equals(TsunamiHeightElement? other)
        {
            // other is dereferenced only after base.Equals, which must return false for null.
            // Floats are compared with Equals rather than ==, so two NaN heights count as equal.
            return ReferenceEquals(this, other) ||
                base.Equals(other) &&
                EqualityComparer<PointF>.Default.Equals(_location, other._location) &&
                EqualityComparer<float>.Default.Equals(_height, other._height) &&
                EqualityComparer<Color>.Default.Equals(_fillColor, other._fillColor) &&
                EqualityComparer<Color>.Default.Equals(_borderColor, other._borderColor) &&
                EqualityComparer<bool>.Default.Equals(_isRising, other._isRising) &&
                EqualityComparer<bool>.Default.Equals(_isOutOfRange, other._isOutOfRange) &&
                EqualityComparer<bool>.Default.Equals(_isMissing, other._isMissing) &&
                EqualityComparer<float>.Default.Equals(_width, other._width) &&
                EqualityComparer<float>.Default.Equals(_strokeWidth, other._strokeWidth);
        }
    }
}
