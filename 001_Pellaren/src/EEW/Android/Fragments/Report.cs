/*
 * Shows a quake report screen with a map, a description and an action bar title. Build supplies
 * the description and culture and asks the generator manager for a map provider, passing the
 * culture by ref so the generator can change it. A null provider hides the map, and a blank
 * description hides the text view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Pellaren.EEW.Android.Map;
using Pellaren.EEW.Core;
using Pellaren.EEW.Wolfx.Model;
using Java.Util;
using System.Globalization;

namespace Pellaren.EEW.Android.Fragments
{
	internal sealed class Report : Fragment
	{
		MapView _mapView;

		readonly GeneratorManager<IMapPoiProvider> _gen = [];

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			object? report = null;

			var view = inflater.Inflate(Resource.Layout.FragmentReport, container, false)!;
			_mapView = view.FindViewById<MapView>(Resource.Id.mapView)!;
			_mapView.PoiProvider = Build(report, out string? desc, out CultureInfo culture);
			if (_mapView.PoiProvider == null)
				_mapView.Visibility = ViewStates.Gone;

			var descTextView = view.FindViewById<TextView>(Resource.Id.descTextView)!;
			// Set from whatever culture Build left behind, so the view's locale matches the
			// description it displays.
			descTextView.TextLocale = new Locale(culture.Name);
			if (string.IsNullOrWhiteSpace(desc))
				descTextView.Visibility = ViewStates.Gone;
			else descTextView.Text = desc;

			var actionBar = ((AppCompatActivity)Activity!).SupportActionBar!;
			string? title;
			// report is still null here, so no case matches and the title comes from the
			// label_quake_report string resource.
			switch (report) {
				case JMAEEW: title = "JMA 緊急地震速報"; break;
				case SichuanEEW: title = "四川地震局 地震预警"; break;
				case FujianEEW: title = "福建地震局 地震预警"; break;
				case CWAEEW: title = "臺灣中央氣象署 地震預警"; break;
				case CENCEarthquake: title = "中国地震台网 地震信息"; break;
				case JMAEarthquake: title = "JMA 地震情報"; break;
				default: title = Context!.GetString(Resource.String.label_quake_report); break;
			}
			actionBar.Title = title;

			return view;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// The map view is released only on explicit disposal, after the base fragment's own
			// cleanup.
			if (disposing) _mapView.Dispose();
		}

		IMapPoiProvider? Build(
			object? report,
			out string? desc,
			out CultureInfo culture
		) {
			desc = """
				Test Title
				Test Detail
				""";
			culture = CultureInfo.InvariantCulture;
			return _gen.TryGenerate(report, ref culture);
		}
	}
}
