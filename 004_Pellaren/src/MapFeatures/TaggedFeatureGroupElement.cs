/*
 * Builds a group map element whose children come from a feature's included and subject values,
 * while exposing a separate subject feature as its own Feature. Children are made in the
 * constructor, and renderers are added only when Init runs, from a factory built over both
 * features, the options and the culture.
 */
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;
using System;
using System.Collections.Generic;

namespace MapFeatures
{
	internal class TaggedFeatureGroupElement : MapFeatureGroupElement, IDisposable
	{
		/// <summary>
		/// Returns the subject passed to the constructor, not the feature handed to the base class.
		/// </summary>
		public override Feature Feature => SourceFeature;
		protected readonly Feature SourceFeature;
		protected readonly ElementOptions Host;
		protected readonly System.Globalization.CultureInfo Culture;
		public override IReadOnlyCollection<MapFeatureElement> Elements => children;
		private readonly List<MapFeatureElement> children = [];
		public TaggedFeatureGroupElement(Feature feature, Feature subject, ElementOptions options,
			System.Globalization.CultureInfo culture
		) : base(feature)
		{
			SourceFeature = subject;
			Host = options;
			Culture = culture;
			// Included features are created before subject features, so the children keep that
			// order.
			foreach (var item in feature.GetValues<Feature>(Pellaren.EEW.TagTypeKeys.Includes))
				CreateChild(options, item);
			foreach (var item in feature.GetValues<Feature>(Pellaren.EEW.TagTypeKeys.Subject))
				CreateChild(options, item);
		}
		private void CreateChild(ElementOptions options, Feature feature)
		{
			// A local copy is passed by ref, so whatever the creator writes back never changes the
			// shared Culture used for later children.
			var culture = Culture;
			MapFeatureElement child = options.ElementCreator.CreateElement(feature, ref culture);
			if (child != null) children.Add(child);
		}
		public override IEnumerable<MapFeatureRenderer> Renderers => RendererCollection;
		protected readonly System.Collections.ObjectModel.Collection<MapFeatureRenderer> RendererCollection = [];
		public override IReadOnlyList<IMapFeatureRendererScope> Scopes => ScopeCollection;
		protected readonly System.Collections.ObjectModel.Collection<IMapFeatureRendererScope> ScopeCollection = [];
		protected ElementFactory CreateRoot()
		{
			return ElementFactory.Create(Host, base.Feature, SourceFeature, Culture);
		}
		protected internal override void Init()
		{
			base.Init();
			AddRenderers(CreateRoot());
		}
	}
}
