/*
 * A map feature group whose child collection keeps two things up to date on every insert, remove,
 * replace or clear: a sorted immutable set holding the renderers of each child and of its nested
 * group children, and a per-layer count of those renderers. After each such change the group
 * raises Changed. DrawLayers walks that sorted set in comparer order, filters renderers by
 * MinLayer and MaxLayer, and opens and closes composite scopes as the owning element's scope
 * changes. It draws each renderer once and again at each nonzero horizontal offset, then disposes
 * elements queued through QueueElement.
 */
using System;
using System.Collections.Generic;
using Pellaren.EEW;
using Pellaren.EEW.MapElement;
using SkiaSharp;

namespace MapFeatures
{
	public class RenderedFeatureGroup : Pellaren.EEW.MapElement.MapFeatureGroupElement
	{
		/// <summary>
		/// Sets the size of layerCounts, which bounds layer keys to 0..15, and gives MaxLayer its
		/// default of 15.
		/// </summary>
		private const int LayerCount = 16;
		private readonly ChildCollection children;
		private EventHandler changedHandlers;
		public override IReadOnlyCollection<Pellaren.EEW.MapElement.MapFeatureElement> Children {
			get {
				return ChildList;
			}
		}
		public global::System.Collections.ObjectModel.Collection<Pellaren.EEW.MapElement.MapFeatureElement> ChildList {
			get {
				return children;
			}
		}
		/// <summary>
		/// Subscribing is lock-free: the handler is combined with a snapshot and published only if
		/// the field still holds that snapshot; otherwise the loop retries with the value
		/// CompareExchange returned, so concurrent subscriptions are not lost.
		/// </summary>
		public event EventHandler Changed {
			add {
				var source = this.changedHandlers;
				while (true)
				{
					var target = (EventHandler)global::System.Delegate.Combine(source, value);
					var comparand = source;
					source = System.Threading.Interlocked.CompareExchange(ref this.changedHandlers, target, comparand);
					if (source == comparand)
					break;
				}
			}
			remove {
				var source = this.changedHandlers;
				while (true)
				{
					var target = (EventHandler)global::System.Delegate.Remove(source, value);
					var comparand = source;
					source = System.Threading.Interlocked.CompareExchange(ref this.changedHandlers, target, comparand);
					if (source == comparand)
					break;
				}
			}
		}
		/// <summary>
		/// ChildCollection replaces this set as a whole on each change, and
		/// MapFeatureRendererComparer fixes the order DrawLayers draws in.
		/// </summary>
		private global::System.Collections.Immutable.ImmutableSortedSet<Pellaren.EEW.MapElement.MapFeatureRenderer> renderers = global::System.Collections.Immutable.ImmutableSortedSet.Create<Pellaren.EEW.MapElement.MapFeatureRenderer>(new MapFeatureRendererComparer());
		public override IEnumerable<Pellaren.EEW.MapElement.MapFeatureRenderer> Renderers {
			get {
				return renderers;
			}
		}
		private SKRect? _BoundsOverride;
		public SKRect? BoundsOverride {
			get {
				return _BoundsOverride;
			}
			set {
				_BoundsOverride = value;
			}
		}
		/// <summary>
		/// Returns BoundsOverride when it is set, otherwise the base bounds.
		/// </summary>
		public override SKRect? AABB {
			get {
				var clip = BoundsOverride;
				return clip == null ? base.AABB :
				clip;
			}
		}
		private int _minlayer;
		public int MinLayer {
			get {
				return _minlayer;
			}
			set {
				_minlayer = value;
			}
		}
		private int _maxlayer = LayerCount - 1;
		public int MaxLayer {
			get {
				return _maxlayer;
			}
			set {
				_maxlayer = value;
			}
		}
		private readonly global::System.Collections.ObjectModel.Collection<int> visibleLayers = new global::System.Collections.ObjectModel.Collection<int>();
		/// <summary>
		/// True only for keys 1..15, so renderers with key 0 or an out-of-range key skip the
		/// MinLayer/MaxLayer check in DrawLayers and are always drawn.
		/// </summary>
		public static bool IsLayerVisible(int layer)
		{
			return layer >= 1 && layer < LayerCount;
		}
		/// <summary>
		/// Every get refills the same list instance, so a list returned earlier changes as well;
		/// counts of [0,2,0,1,0...] yield [1,3].
		/// </summary>
		public IReadOnlyList<int> VisibleLayerIndices {
			get {
				var current = visibleLayers;
				current.Clear();
				var counts = children.layerCounts;
				for (int i = 0; i < counts.Length; i++)
				{
					if (counts[i] > 0)
					{
						current.Add(i);
					}
				}
				return current;
			}
		}
		public RenderedFeatureGroup() : base(new Pellaren.EEW.Features.Feature(null))
		{
			children = new ChildCollection(this);
		}
		/// <summary>
		/// Emptied and disposed at the end of each DrawLayers call, so queued elements live until
		/// the next draw pass finishes.
		/// </summary>
		internal global::System.Collections.ObjectModel.Collection<Pellaren.EEW.MapElement.MapFeatureElement> pendingElements = new global::System.Collections.ObjectModel.Collection<Pellaren.EEW.MapElement.MapFeatureElement>();
		public bool DrawLayers(SkiaSharp.SKCanvas canvas, float y, global::System.ReadOnlySpan<int> offsets)
		{
			global::Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(canvas, nameof(canvas));
			bool needsRedraw = false;
			CompositeMapFeatureRendererScope compScope = null;
			foreach (var child in Renderers)
			{
				// The same shift ChildCollection uses for layerCounts, so counting and filtering
				// agree on a renderer's layer.
				var layer = child.Layer >> (CommonLayerData.Normal - 1);
				if (IsLayerVisible(layer))
				{
					if (layer < MinLayer)
						continue;
					if (layer > MaxLayer)
						continue;
				}
				var element = child.Element;
				var newScope = element != null ? element.CompositeScope : null;
				// The scope switches only when this renderer's element has a different
				// CompositeScope than the previous one, and the old scope is exited first;
				// consecutive renderers that share a scope stay inside it.
				if (newScope != compScope)
				{
					compScope?.ExitScope(canvas);
					compScope = newScope;
				}
				if (compScope != null && compScope.EnterScope(canvas, child))
					needsRedraw = true;
				child.Draw(canvas, y);
				var span = offsets;
				// Each nonzero offset draws the renderer again, shifted along x inside
				// Save/Restore. Zero is skipped because the plain draw above already covers it, so
				// offsets {-w, 0, w} give three draws.
				for (int pos = 0; pos < span.Length; pos++)
				{
					var offset = span[pos];
					if (offset != 0)
					{
						canvas.Save();
						canvas.Translate(offset, 0.0f);
						child.Draw(canvas, y);
						canvas.Restore();
					}
				}
				if (child.IsDynamic)
					needsRedraw = true;
			}
			// Closes the scope left open by the last renderer.
			compScope?.ExitScope(canvas);
			DisposePendingElements();
			return needsRedraw;
		}
		public void QueueElement(MapFeatureElement element)
		{
			pendingElements.Add(element);
		}
		private void DisposePendingElements()
		{
			foreach (var child in pendingElements)
				child.Dispose();
			pendingElements.Clear();
		}
		private sealed class ChildCollection : global::System.Collections.ObjectModel.Collection<Pellaren.EEW.MapElement.MapFeatureElement>
		{
			private RenderedFeatureGroup parent;
			public ChildCollection(RenderedFeatureGroup parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// Renderer count per layer key 0..15 over all children and nested group descendants;
			/// keys outside that range are not counted.
			/// </summary>
			internal readonly int[] layerCounts = new int[LayerCount];
			private void TriggerChanged()
			{
				// Reads the parent's handler field directly and passes this collection, not the
				// group, as sender.
				var handler = parent.changedHandlers;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
			protected sealed override void ClearItems()
			{
				base.ClearItems();
				// Resets the renderer set and all counts in one step instead of walking each item,
				// then raises Changed once.
				parent.renderers = parent.renderers.Clear();
				Array.Clear(layerCounts, 0, layerCounts.Length);
				TriggerChanged();
			}
			protected sealed override void InsertItem(int index, MapFeatureElement item)
			{
				base.InsertItem(index, item);
				AddRenderers(item);
			}
			private void AddRenderers(MapFeatureElement item)
			{
				if (item is null)
					return;
				// Parent is set before Init runs. By now base.InsertItem has already put the item
				// in the list, and any Init failure is rethrown with the item named in the
				// message.
				item.Parent = parent;
				try
				{
					item.Init();
				}
				catch (Exception ex)
				{
					throw new InvalidOperationException(string.Format("Failed to initialize map element {0}.", item), ex);
				}
				// Changes go through a builder and are published with one assignment, so readers
				// of Renderers see either the old set or the new one.
				var current = parent.renderers.ToBuilder();
				AddRenderers(item, current);
				parent.renderers = current.ToImmutable();
				TriggerChanged();
			}
			/// <summary>
			/// Adds the item's own renderers, then recurses into group children while skipping
			/// nulls, which flattens nested groups into this group's set and counts.
			/// </summary>
			private void AddRenderers(MapFeatureElement item, global::System.Collections.Immutable.ImmutableSortedSet<Pellaren.EEW.MapElement.MapFeatureRenderer>.Builder builder)
			{
				foreach (var child in item.Renderers)
				{
					builder.Add(child);
					var key = child.Layer >> (CommonLayerData.Normal - 1);
					if (key >= 0 && key < LayerCount)
					{
						layerCounts[key]++;
					}
				}
				var gitem = item as Pellaren.EEW.MapElement.MapFeatureGroupElement;
				if (gitem is null)
					return;
				foreach (var child in gitem.Children)
				{
					if (child is null)
						continue;
					AddRenderers(child, builder);
				}
			}
			protected sealed override void RemoveItem(int index)
			{
				// Renderers are removed while the item is still in the list, before the base
				// removal.
				var item = this[index];
				RemoveRenderers(item);
				base.RemoveItem(index);
			}
			private void RemoveRenderers(MapFeatureElement item)
			{
				if (item is null)
					return;
				item.Parent = null;
				var current = parent.renderers.ToBuilder();
				RemoveRenderers(item, current);
				parent.renderers = current.ToImmutable();
				TriggerChanged();
			}
			private void RemoveRenderers(MapFeatureElement item, global::System.Collections.Immutable.ImmutableSortedSet<Pellaren.EEW.MapElement.MapFeatureRenderer>.Builder builder)
			{
				foreach (var child in item.Renderers)
				{
					builder.Remove(child);
					var key = child.Layer >> (CommonLayerData.Normal - 1);
					if (key >= 0 && key < LayerCount)
					{
						layerCounts[key]--;
					}
				}
				var gitem = item as Pellaren.EEW.MapElement.MapFeatureGroupElement;
				if (gitem is null)
					return;
				foreach (var child in gitem.Children)
				{
					if (child is null)
						continue;
					RemoveRenderers(child, builder);
				}
			}
			/// <summary>
			/// Raises Changed up to three times: once from the removal, once from the add (skipped
			/// when item is null) and once here.
			/// </summary>
			protected sealed override void SetItem(int index, MapFeatureElement item)
			{
				var oldItem = this[index];
				RemoveRenderers(oldItem);
				base.SetItem(index, item);
				AddRenderers(item);
				TriggerChanged();
			}
		}
	}
}
