// Stand-in for Android.Graphics.Drawables as used by the app: the drawables that view backgrounds are made
// of, loaded from the app's drawable resources (shape, layer-list, inset, colour; other files by name).
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public int Alpha { get; set; } = 255;
        /// <summary>The colour filter set through SetColorFilter, if any.</summary>
        internal Color? FilterColor { get; private set; }

        public ConstantState? GetConstantState() => new CopyState(this);
        public Drawable Mutate() => this;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => FilterColor = color;

        /// <summary>A fresh copy with the same look.</summary>
        internal abstract Drawable Copy();

        public abstract class ConstantState : Java.Lang.Object
        {
            public abstract Drawable NewDrawable();
        }

        sealed class CopyState(Drawable drawable) : ConstantState
        {
            public override Drawable NewDrawable()
            {
                var copy = drawable.Copy();
                copy.Alpha = drawable.Alpha;
                return copy;
            }
        }
    }

    public class ColorDrawable(Color color) : Drawable
    {
        public Color Color => color;
        internal override Drawable Copy() => new ColorDrawable(color);
    }

    /// <summary>A &lt;shape&gt;: a fill colour and a stroke.</summary>
    public class GradientDrawable : Drawable
    {
        internal Color? Fill { get; set; }
        internal (int Width, Color Color)? Stroke { get; private set; }

        public void SetStroke(int width, Color color) => Stroke = (width, color);
        internal override Drawable Copy() => new GradientDrawable { Fill = Fill, Stroke = Stroke };
    }

    public class LayerDrawable(Drawable[] layers) : Drawable
    {
        public int NumberOfLayers => layers.Length;
        public Drawable? GetDrawable(int index) => layers[index];
        internal override Drawable Copy() => new LayerDrawable([.. layers.Select(l => l.Copy())]);
    }

    public class InsetDrawable(Drawable? drawable) : Drawable
    {
        public Drawable? Drawable => drawable;
        internal override Drawable Copy() => new InsetDrawable(drawable?.Copy());
    }

    /// <summary>A drawable resource this stand-in does not draw (bitmap, vector, selector...), known by name.</summary>
    internal sealed class NamedDrawable(string name) : Drawable
    {
        public string Name => name;
        internal override Drawable Copy() => new NamedDrawable(name);
    }

    internal static class DrawableInflater
    {
        /// <summary>The drawable of a resource id.</summary>
        public static Drawable Load(int id)
        {
            var type = AppResources.Lookup(id)?.Type == "mipmap" ? "mipmap" : "drawable";
            return Load(AppResources.Name(id, type), type);
        }

        /// <summary>The drawable an attribute names: "@drawable/x", "@mipmap/x", a colour, or null ("@null", theme attributes).</summary>
        public static Drawable? FromAttribute(string value)
        {
            if (value.StartsWith("@drawable/", StringComparison.Ordinal)) return Load(value[10..], "drawable");
            if (value.StartsWith("@mipmap/", StringComparison.Ordinal)) return Load(value[8..], "mipmap");
            return AppResources.Color(value) is { } c ? new ColorDrawable(c) : null;
        }

        static Drawable Load(string name, string type)
        {
            var file = AppResources.File(type, name) ?? throw new Resources.NotFoundException($"No {type} resource named {name}.");
            return file.EndsWith(".xml", StringComparison.Ordinal) ? FromXml(XDocument.Load(file).Root!, name) : new NamedDrawable(name);
        }

        static string? Attr(XElement e, string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        static Drawable FromXml(XElement e, string name)
        {
            switch (e.Name.LocalName) {
                case "shape":
                    var shape = new GradientDrawable();
                    if (e.Element("solid") is { } solid && Attr(solid, "color") is { } fill) shape.Fill = AppResources.Color(fill);
                    if (e.Element("stroke") is { } stroke)
                        shape.SetStroke((int)AppResources.Dimension(Attr(stroke, "width") ?? "0"), AppResources.Color(Attr(stroke, "color") ?? "#000") ?? Color.Black);
                    return shape;
                case "layer-list":
                    return new LayerDrawable([.. e.Elements("item").Select(i => Child(i, name))]);
                case "inset":
                    return new InsetDrawable(Child(e, name));
                case "color":
                    return new ColorDrawable(AppResources.Color(Attr(e, "color") ?? "#000") ?? Color.Black);
                default:
                    return new NamedDrawable(name);
            }
        }

        /// <summary>The drawable of an &lt;item&gt; or &lt;inset&gt;: its drawable attribute or its child element.</summary>
        static Drawable Child(XElement e, string name) =>
            Attr(e, "drawable") is { } d ? FromAttribute(d) ?? new NamedDrawable(d)
            : e.Elements().FirstOrDefault() is { } child ? FromXml(child, name)
            : new NamedDrawable(name);
    }
}
