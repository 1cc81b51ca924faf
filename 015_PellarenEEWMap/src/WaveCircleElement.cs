using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Pellaren.EEW.Map
{
    /// <summary>
    /// Represents an element of circles indicating the estimated earthquake rupture area or wave (P-wave or S-wave) propagation at a specific location on a <see cref="MapRenderer"/>.
    /// </summary>
    public class WaveCircleElement : MapElement
    {
        /// <summary>
        /// The wave is defined only by the hypocenter, origin time and depth. No colour is stored
        /// here, and this type does not override the colour setters.
        /// </summary>
        private readonly PointF _hypocenterLocation;
        private readonly DateTime _originTime;
        private readonly float _depth;
        /// <summary>
        /// Null means no report time has been set. Two elements that both have a null report time
        /// compare equal on this field.
        /// </summary>
        private DateTime? _reportTime;
        /// <summary>
        /// No setter or constructor writes this, so the stroke width is always 2.
        /// </summary>
        private float _strokeWidth = 2f;

        /// <summary>
        /// Creates an instance of the <see cref="WaveCircleElement"/> class.
        /// </summary>
        /// <param name="hypocenterLocation">The location of the hypocenter.</param>
        /// <param name="originTime">The origin time.</param>
        /// <param name="depth">The depth.</param>
        public WaveCircleElement(
            PointF hypocenterLocation,
            DateTime originTime,
            float depth
        )
        {
            _hypocenterLocation = hypocenterLocation;
            _originTime = originTime;
            _depth = depth;
        }

        /// <inheritdoc/>
        protected override Type EqualityContract => typeof(WaveCircleElement);

        /// <summary>
        /// The location of the hypocenter.
        /// </summary>
        public PointF HypocenterLocation => _hypocenterLocation;

        /// <summary>
        /// The origin time.
        /// </summary>
        public DateTime OriginTime => _originTime;

        /// <summary>
        /// The depth.
        /// </summary>
        public float Depth => _depth;

        /// <summary>
        /// The report time.
        /// If set, the element only shows the wave occurred at this time and is no longer updated.
        /// </summary>
        public DateTime? ReportTime
        {
            get => _reportTime;
            set => _reportTime = value;
        }

        /// <summary>
        /// The stroke width of the border of the circles.
        /// </summary>
        public float StrokeWidth => _strokeWidth;

        /// <inheritdoc/>
        public override string ToString()
        {
            // Produces "WaveCircleElement { ... }". The space before the brace is added only when
            // PrintMembers returns true, which it always does here.
            StringBuilder builder = new();
            builder.Append(nameof(WaveCircleElement));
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
            builder.Append($"HypocenterLocation = ");
            builder.Append(HypocenterLocation.ToString());
            builder.Append($", OriginTime = ");
            // DateTime and float text use the current culture, so this output varies with machine
            // settings.
            builder.Append(OriginTime.ToString());
            builder.Append($", Depth = ");
            builder.Append(Depth.ToString());
            builder.Append($", ReportTime = ");
            // When ReportTime is null, Nullable.ToString returns an empty string. The text then
            // shows "ReportTime = " followed directly by the next member.
            builder.Append(ReportTime.ToString());
            builder.Append($", StrokeWidth = ");
            builder.Append(StrokeWidth.ToString());
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Must cover the same fields as Equals. DateTime hashing and equality use ticks only,
            // so times that differ only in Kind are treated as the same.
            int hashCode = base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PointF>.Default.GetHashCode(_hypocenterLocation);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime>.Default.GetHashCode(_originTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_depth);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(_reportTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<float>.Default.GetHashCode(_strokeWidth);
            return hashCode;
        }

        /// <summary>
        /// Compares this instance to another instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        public virtual bool Equals(WaveCircleElement? other)
        {
            // base.Equals must reject null before other's fields are read.
            return ReferenceEquals(this, other) ||
                base.Equals(other) &&
                EqualityComparer<PointF>.Default.Equals(_hypocenterLocation, other._hypocenterLocation) &&
                EqualityComparer<DateTime>.Default.Equals(_originTime, other._originTime) &&
                EqualityComparer<float>.Default.Equals(_depth, other._depth) &&
                EqualityComparer<DateTime?>.Default.Equals(_reportTime, other._reportTime) &&
                EqualityComparer<float>.Default.Equals(_strokeWidth, other._strokeWidth);
        }
    }
}
