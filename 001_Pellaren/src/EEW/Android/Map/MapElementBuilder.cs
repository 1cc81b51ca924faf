/*
 * Turns an event object into a tree of Android map drawing providers. Build passes the event and
 * the shared settings to a generator manager built from a fixed list of source-specific map
 * generators. That call returns an abstract map element and may replace the culture passed by
 * reference. Convert then walks the element recursively, mapping each element type to a matching
 * provider and turning nested groups into nested containers. A single lazily created instance is
 * exposed through Instance, and any failure during generation or conversion is rethrown as
 * MapGenerationException.
 */
using Pellaren.EEW.Core;
using System;
using System.Globalization;
using System.Linq;

namespace Pellaren.EEW.Android.Map {
	internal sealed class MapElementBuilder {
		private static MapElementBuilder s_instance;
		/// <summary>
		/// Created on first access and reused afterwards, so the generator list is built once.
		/// </summary>
		public static MapElementBuilder Instance => s_instance ??= new MapElementBuilder();

		private readonly ContextedGeneratorManager<Pellaren.EEW.Map.IMapGeneratorContext, Pellaren.EEW.Map.MapElement> _gen;
		/// <summary>
		/// Culture starts as invariant so the caller gets a value even when no generator changes
		/// it; the generator receives it by reference and may replace it. It is assigned before the
		/// try, so it is set even when an exception is thrown.
		/// </summary>
		public IMapPoiProvider Build(object e, out CultureInfo culture) {
			culture = CultureInfo.InvariantCulture;
			try {
				return Convert(_gen.TryGenerate(e, SharedSettings.Instance, ref culture));
			}
			catch (Exception ex) {
				// The event's string form goes into the message, and the original exception is
				// kept as the inner exception.
				throw new MapGenerationException("An error occurred while generating map elements for " + e + ".", ex);
			}
		}
		/// <summary>
		/// Cases are matched top to bottom, so specialised element types must stay above any
		/// broader type they derive from. Locations are passed as Y then X, that is latitude before
		/// longitude. Sizes and widths are multiplied by 0.001, so a width of 2 becomes 0.002.
		/// Element types not listed map to null.
		/// </summary>
		private static IMapPoiProvider Convert(Pellaren.EEW.Map.MapElement mapElement) => mapElement switch {
			Pellaren.EEW.Map.MaskedGroupElement masked => ConvertFromGroup(masked.Elements, new MapClippedPoiProvider(masked.Masks.SelectMany(m => m))),
			Pellaren.EEW.Map.OngoingGroupElement ongoing => ConvertFromGroup(ongoing.Elements, new MapOngoingPoiProvider(ongoing.BlinkingPeriod)),
			Pellaren.EEW.Map.GroupElement group => ConvertFromGroup(group.Elements, new MapPoiProvider()),
			Pellaren.EEW.Map.HypocenterElement hypo => new MapHypocenterProvider(
				hypo.Location.Y, hypo.Location.X, hypo.IsLowQuality,
				hypo.Size * 0.001f, hypo.Width * 0.001f
			),
			Pellaren.EEW.Map.LabeledPointElement point => new MapStyledPoiPointProvider(
				point.Location.Y, point.Location.X,
				ColorUtils.ToAndroidColor(point.FillColor), ColorUtils.ToAndroidColor(point.BorderColor), ColorUtils.ToAndroidColor(point.TextColor),
				point.IsAreaLabel
					? PoiStyle.Square | SharedSettings.Instance.PoiStyleShindoPerArea
					: SharedSettings.Instance.PoiStyleShindoPerStation,
				point.Text
			),
			Pellaren.EEW.Map.MultiLineElement multiLine => ConvertFromMultiLine(multiLine),
			Pellaren.EEW.Map.MultiPolygonElement multiPolygon => ConvertFromMultiPolygon(multiPolygon),
			Pellaren.EEW.Map.PointElement point => new MapPoiPointProvider(
				point.Location.Y, point.Location.X,
				ColorUtils.ToAndroidColor(point.FillColor) with { A = 0x0a0 },
				point.Size * 0.001f, point.MaxScale
			),
			Pellaren.EEW.Map.TsunamiHeightElement tsunami => new MapTsunamiHeightProvider(
				tsunami.Location.Y, tsunami.Location.X, tsunami.Height,
				ColorUtils.ToAndroidColor(tsunami.FillColor), ColorUtils.ToAndroidColor(tsunami.BorderColor),
				tsunami.IsRising, tsunami.IsOutOfRange, tsunami.IsMissing
			),
			Pellaren.EEW.Map.WaveCircleElement wave => new MapWaveCircleProvider(
				wave.HypocenterLocation, wave.OriginTime, wave.Depth, wave.StrokeWidth * 0.001f, wave.ReportTime
			),
			_ => null,
		};
		/// <summary>
		/// Converts each child recursively and appends it to the given container, so the container
		/// decides how the children are shown: clipped by the flattened masks, blinking, or plain.
		/// </summary>
		private static MapPoiProvider ConvertFromGroup(System.Collections.Generic.IEnumerable<Pellaren.EEW.Map.MapElement> elements, MapPoiProvider result) {
			foreach (var e in elements) {
				result.Pois.Add(Convert(e));
			}
			return result;
		}
		/// <summary>
		/// Each polyline becomes its own line provider sharing one color, width and max scale;
		/// vertices are added latitude first.
		/// </summary>
		private static MapPoiProvider ConvertFromMultiLine(Pellaren.EEW.Map.MultiLineElement multiLine) {
			var result = new MapPoiProvider();
			foreach (var p in multiLine.Lines) {
				var line = new MapLineProvider(
					color: ColorUtils.ToAndroidColor(multiLine.BorderColor),
					width: multiLine.StrokeWidth * 0.001f,
					maxScale: multiLine.MaxScale
				);
				foreach (var v in p) {
					line.Add(v.Y, v.X);
				}
				result.Pois.Add(line);
			}
			return result;
		}
		/// <summary>
		/// All polygons share one area provider; labelled ones use the per-area style from
		/// settings, unlabelled ones a plain square style.
		/// </summary>
		private static MapStyledPoiAreaProvider ConvertFromMultiPolygon(Pellaren.EEW.Map.MultiPolygonElement multiPolygon) {
			var result = new MapStyledPoiAreaProvider(
				color: ColorUtils.ToAndroidColor(multiPolygon.FillColor),
				borderColor: ColorUtils.ToAndroidColor(multiPolygon.BorderColor),
				width: multiPolygon.StrokeWidth * 0.001f,
				maxScale: multiPolygon.MaxScale,
				style: multiPolygon.HasLabel ? SharedSettings.Instance.PoiStyleShindoPerArea : PoiStyle.Square
			);
			foreach (var polygon in multiPolygon.Polygons) {
				result.Add(polygon);
			}
			return result;
		}

		public MapElementBuilder() {
			_gen = new([
				new Pellaren.EEW.FANStudio.Map.BeijingEarthquakeMapGenerator(),
				new Pellaren.EEW.BMKGOpenData.Map.BMKGEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.CEAEEWMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.CENCEarthquakeMapGenerator(),
				new Pellaren.EEW.Wolfx.Map.CENCEarthquakeMapGenerator(),
				new Pellaren.EEW.Wolfx.Map.CENCEEWMapGenerator(),
				new Pellaren.EEW.CWAOpenData.Map.CWAEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.CWAEEWMapGenerator(),
				new Pellaren.EEW.Wolfx.Map.CWAEEWMapGenerator(),
				new Pellaren.EEW.CWAOpenData.Map.CWATsunamiMapGenerator(),
				new Pellaren.EEW.EMSC.Map.EMSCRealTimeEventMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.FSSNEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.FujianEEWMapGenerator(),
				new Pellaren.EEW.Wolfx.Map.FujianEEWMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.GeneralEarthquakeMapGenerator(),
				new Pellaren.EEW.GeoNet.Map.GeoNetQuakeHistoryMapGenerator(),
				new Pellaren.EEW.GeoNet.Map.GeoNetQuakeMapGenerator(),
				new Pellaren.EEW.GeoNet.Map.GeoNetStrongMapGenerator(),
				new Pellaren.EEW.GlobalQuake.Map.GlobalQuakeMapViewGenerator(),
				new Pellaren.EEW.FANStudio.Map.GuangxiEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.HKOEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.ICLEEWMapGenerator(),
				new Pellaren.EEW.JMAAtom.Map.JMAAtomMapGenerator(),
				new Pellaren.EEW.Wolfx.Map.JMAEEWMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.KMAEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.NingxiaEarthquakeMapGenerator(),
				new Pellaren.EEW.NOAA.Map.NOAAMapGenerator(),
				new Pellaren.EEW.NowQuakeCENCInt.Map.NowQuakeCENCIntDataMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.ShakeAlertEEWMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.ShanxiEarthquakeMapGenerator(),
				new Pellaren.EEW.FANStudio.Map.SichuanEEWMapGenerator(),
				new Pellaren.EEW.Wolfx.Map.SichuanEEWMapGenerator(),
				new Pellaren.EEW.QuakeML.Map.QuakeMLEventMapGenerator(),
				new Pellaren.EEW.USGS.Map.USGSContoursMapGenerator(),
			]);
		}
	}
}
