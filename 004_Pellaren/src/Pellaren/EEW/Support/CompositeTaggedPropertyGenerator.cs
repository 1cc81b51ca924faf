/*
 * Specializes a generic generator registry for generators keyed by TagTypeKey: a generator's key
 * is its TypeKey, a key's parent is its Parent, and value generation is delegated to the
 * generator. TaggedPropertyCollection fixes the types to tagged-property generators.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.Support {
	public class TaggedPropertyCollection : GeneratorCollectionBase<ITaggedPropertyGenerator, TaggedProperty> {
		public TaggedPropertyCollection() : base() { }
		public TaggedPropertyCollection(IEnumerable<ITaggedPropertyGenerator> items) : base(items) { }

		/// <summary>
		/// Only a KeyValuePair&lt;TagTypeKey, object&gt; yields a key; any other item, null
		/// included, throws.
		/// </summary>
		protected override TagTypeKey ResolveKey(object item) {
			if (item is not KeyValuePair<TagTypeKey, object> kvp)
				throw new InvalidOperationException("This method requires overriding.");
			return kvp.Key;
		}
	}

	public abstract class GeneratorCollectionBase<TGenerator, TOut> : GeneratorRegistry<TagTypeKey, TGenerator, TOut> where TGenerator : IGenerator<TOut>, ITagTypedGenerator {
		protected GeneratorCollectionBase() : base() { }
		protected GeneratorCollectionBase(IEnumerable<TGenerator> items) : base(items) { }

		protected override TagTypeKey KeyOf(TGenerator item) {
			ThrowHelper.ThrowIfNull(item, nameof(item));
			return item.TypeKey;
		}

		protected override TagTypeKey GetParentKey(TagTypeKey type) {
			ThrowHelper.ThrowIfNull(type, nameof(type));
			return type.Parent;
		}

		/// <summary>
		/// The culture is passed by reference, so the generator may replace the caller's culture.
		/// </summary>
		protected override TOut GenerateValue(TGenerator generator, object source, ref CultureInfo? culture) {
			ThrowHelper.ThrowIfNull(generator, nameof(generator));
			return generator.Generate(source, ref culture);
		}
	}
}
