/*
 * A map label that pairs a location and text, both fixed at construction, with mutable fill,
 * border and text colors, an area-label flag and a size. Colors arrive through the two
 * SetColorInternal overrides. Each override takes one base color from the context's ColorScheme
 * and passes it on to the border and text schemes, then writes only the channels the ColorMask
 * selects. ToString, PrintMembers, GetHashCode and Equals follow the record pattern keyed on
 * EqualityContract, and each of them covers every field, including the mutable colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Pellaren.EEW.Map
{
    /// <summary>
    /// Represents a labeled point on a <see cref="MapRenderer"/>.
    /// </summary>
    public class LabeledPointElement : MapElement
    {
        private readonly PointF _location;
        private readonly string _text;
        /// <summary>
        /// These defaults (white fill, gray border, black text) stay in place until
        /// SetColorInternal or a caller assigns a color.
        /// </summary>
        private Color _fillColor = Color.White;
        private Color _borderColor = Color.Gray;
        private Color _textColor = Color.Black;
        private bool _isAreaLabel;
        /// <summary>
        /// No member of this class assigns _size after this initializer, so Size reports 10 for
        /// every instance.
        /// </summary>
        private float _size = 10f;

        /// <summary>
        /// Creates an instance of the <see cref="LabeledPointElement"/> class.
        /// </summary>
        /// <param name="location">The location of the point.</param>
        /// <param name="text">The text of the point.</param>
        public LabeledPointElement(
            PointF location,
            string text
        )
        {
            _location = location;
            // Text is stored as given; a null text is kept, and it compares equal only to another
            // null text.
            _text = text;
        }

        /// <inheritdoc/>
        protected override Type EqualityContract => typeof(LabeledPointElement);

        /// <summary>
        /// The location of the element.
        /// </summary>
        public PointF Location => _location;

        /// <summary>
        /// The text of the element.
        /// </summary>
        public string Text => _text;

        /// <summary>
        /// The color of the fill for the labeled point.
        /// </summary>
        public Color FillColor
        {
            get => _fillColor;
            set => _fillColor = value;
        }

        /// <summary>
        /// The color of the border for the labeled point.
        /// </summary>
        public Color BorderColor
        {
            get => _borderColor;
            set => _borderColor = value;
        }

        /// <summary>
        /// The color of the text in the labeled point.
        /// </summary>
        public Color TextColor
        {
            get => _textColor;
            set => _textColor = value;
        }

        /// <summary>
        /// Whether this element is expected to represent an area.
        /// </summary>
        public bool IsAreaLabel
        {
            get => _isAreaLabel;
            set => _isAreaLabel = value;
        }

        /// <summary>
        /// The size of the labeled point.
        /// </summary>
        public float Size => _size;

        /// <summary>
        /// Colors the label from a single report property. The base color is computed even when the
        /// mask lacks Fill, because the border and text schemes take it as their third argument and
        /// may derive from it.
        /// </summary>
        private protected override void SetColorInternal(
            IMapGeneratorContext context,
            Report.ReportViewModelPropertyType property,
            IConvertible? value,
            ColorMask mask
        )
        {
            var color = context.ColorScheme.From(property, value);
            // Each mask bit is tested on its own, so a mask of Fill | Text sets those two colors
            // and leaves the border as it was.
            if ((mask & ColorMask.Fill) != 0)
            {
                // The scheme's result goes through ToSrgb before it is stored as a
                // System.Drawing.Color.
                FillColor = color.ToSrgb();
            }
            if ((mask & ColorMask.Border) != 0)
            {
                BorderColor = context.BorderColorScheme.From(property, value, color).ToSrgb();
            }
            if ((mask & ColorMask.Text) != 0)
            {
                TextColor = context.TextColorScheme.From(property, value, color).ToSrgb();
            }
        }

        /// <summary>
        /// Works like the single-property overload, but the base color is chosen from a sequence of
        /// property/value pairs. The same sequence is passed on to the border and text schemes
        /// along with that base color.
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
            if ((mask & ColorMask.Border) != 0)
            {
                BorderColor = context.BorderColorScheme.From(values, color).ToSrgb();
            }
            if ((mask & ColorMask.Text) != 0)
            {
                TextColor = context.TextColorScheme.From(values, color).ToSrgb();
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            StringBuilder builder = new();
            builder.Append(nameof(LabeledPointElement));
            builder.Append(" { ");
            // PrintMembers here always returns true, so the output always ends with a space before
            // the brace, as in LabeledPointElement { Location = {X=1, Y=2}, Text = ..., Size = 10
            // }.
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
            // The separator is added only when the base printed something, so the member list
            // never starts with a stray comma.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }
            builder.Append($"Location = ");
            builder.Append(Location.ToString());
            builder.Append($", Text = ");
            // A null Text appends nothing, leaving "Text = " followed directly by the next comma.
            builder.Append(Text);
            builder.Append($", FillColor = ");
            builder.Append(FillColor.ToString());
            builder.Append($", BorderColor = ");
            builder.Append(BorderColor.ToString());
            builder.Append($", TextColor = ");
            builder.Append(TextColor.ToString());
            builder.Append($", IsAreaLabel = ");
            builder.Append(IsAreaLabel.ToString());
            builder.Append($", Size = ");
            builder.Append(Size.ToString());
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Each field's hash is folded in by multiplying the running value by -1521134295 and
            // adding; overflow wraps in C#'s default unchecked context. The mutable colors and
            // flag are included, so changing them after the element is stored as a hash set entry
            // or dictionary key moves its hash.
            int hashCode = base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PointF>.Default.GetHashCode(_location);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_text);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_fillColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_borderColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<Color>.Default.GetHashCode(_textColor);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_isAreaLabel);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_size);
            return hashCode;
        }

        /// <summary>
        /// Compares this instance to another instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        public virtual bool Equals(LabeledPointElement? other)
        {
            // Reference identity short-circuits. Otherwise base.Equals must hold and every field
            // must match, in the same order GetHashCode combines them, so equal instances produce
            // equal hashes.
            return ReferenceEquals(this, other) ||
                base.Equals(other) &&
                EqualityComparer<PointF>.Default.Equals(_location, other._location) &&
                EqualityComparer<string>.Default.Equals(_text, other._text) &&
                EqualityComparer<Color>.Default.Equals(_fillColor, other._fillColor) &&
                EqualityComparer<Color>.Default.Equals(_borderColor, other._borderColor) &&
                EqualityComparer<Color>.Default.Equals(_textColor, other._textColor) &&
                EqualityComparer<bool>.Default.Equals(_isAreaLabel, other._isAreaLabel) &&
                EqualityComparer<float>.Default.Equals(_size, other._size);
        }
    }
}
