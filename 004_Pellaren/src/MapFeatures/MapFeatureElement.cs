/*
 * Builds map feature elements from feature values and orders their renderers. The base collection
 * calls ResolveKey to key a value by its feature type and CreateElement to have the matching
 * descriptor generate the element with options shared by the whole generator. The comparer sorts
 * renderers by layer, then order in layer, then id.
 */
using Pellaren.EEW;
using Pellaren.EEW.Colors;
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;
using Pellaren.EEW.Support;
using Pellaren.EEW.TagTypeKeys;
using System;
using System.Collections.Generic;
using Pellaren.Common.Compat;

namespace MapFeatures {
	public class MapFeatureGenerator : GeneratorCollectionBase<MapFeatureDescriptor, MapFeatureElement> {
		private readonly ElementOptions _Context;
		public MapFeatureGenerator(IReportTheme theme)
			: base()
		{
			// One options object per generator, passed to every descriptor's Generate call.
			_Context = new ElementOptions(this, theme);
		}
		public MapFeatureGenerator(IReportTheme theme, IEnumerable<MapFeatureDescriptor> init)
			: base(init)
		{
			_Context = new ElementOptions(this, theme);
		}

		protected override TagTypeKey ResolveKey(object value) {
			// Values that are not a Feature get no key and throw instead.
			if (!(value is Feature elem))
				throw new InvalidOperationException();
			return elem.GetFeatureType();
		}
		protected override MapFeatureElement CreateElement(MapFeatureDescriptor item, object value, ref System.Globalization.CultureInfo culture) {
			ThrowHelper.ThrowIfNull(item);
			// Culture passes by ref, so a change the descriptor makes reaches the caller.
			return ((IContextedGenerator<ElementOptions, MapFeatureElement>)item).Generate(value, _Context, ref culture);
		}
	}
	internal sealed class MapFeatureRendererComparer : IComparer<MapFeatureRenderer> {
		public int Compare(MapFeatureRenderer x, MapFeatureRenderer y) {
			// A null sorts before any renderer, and two nulls compare equal.
			if (x == null) return y == null ? 0 : -1;
			if (y == null) return 1;
			int r;
			r = x.Layer.CompareTo(y.Layer);
			if (r != 0) return r;
			r = x.OrderInLayer.CompareTo(y.OrderInLayer);
			if (r != 0) return r;
			// The id separates renderers that share both layer and order in layer.
			return x._id.CompareTo(y._id);
		}
	}
}
