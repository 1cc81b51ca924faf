// Stand-in for AndroidX.RecyclerView.Widget as used by the app: a list view that makes one view holder per
// adapter item (OnCreateViewHolder + OnBindViewHolder) and keeps them in step with the adapter's
// NotifyItem*/NotifyDataSetChanged calls, which also reach the registered AdapterDataObservers.
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;

        Adapter? _adapter;
        LayoutManager? _layout;
        readonly List<ItemDecoration> _decorations = [];
        readonly List<ViewHolder> _holders = [];
        readonly Binder _binder;

        public RecyclerView(Context context) : this(context, null) { }
        public RecyclerView(Context context, IAttributeSet? attrs) : this(context, attrs, 0) { }
        public RecyclerView(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _binder = new(this);
            if (attrs?.GetAttributeValue(null, "layoutManager") is not { } name) return;
            var type = JavaTypes.Find(name.Contains('.') ? name : "androidx.recyclerview.widget." + name)
                ?? throw new InvalidOperationException($"Unable to find LayoutManager {name}");
            // Only a constructor taking a context is used here, whereas RecyclerView tries a
            // (Context, AttributeSet, int, int) constructor first and then a no-argument one.
            SetLayoutManager((LayoutManager)Activator.CreateInstance(type, context)!);
        }

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void SetLayoutManager(LayoutManager? layout)
        {
            _layout = layout;
            if (layout != null) layout.RecyclerView = this;
        }

        public LayoutManager? GetLayoutManager() => _layout;

        public Adapter? GetAdapter() => _adapter;

        public void SetAdapter(Adapter? adapter)
        {
            if (_adapter != null) {
                _adapter.Observers.Remove(_binder);
                _binder.OnItemRangeRemoved(0, _holders.Count);
            }
            _adapter = adapter;
            if (adapter is null) return;
            adapter.Observers.Insert(0, _binder);
            _binder.OnItemRangeInserted(0, adapter.ItemCount);
        }

        /// <summary>
        /// The body is empty, so nothing scrolls in this stub, unlike RecyclerView, which scrolls
        /// smoothly to the position.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }

        public int GetChildAdapterPosition(View child)
        {
            lock (_holders) return _holders.FindIndex(h => h.ItemView == child);
        }

        /// <summary>The list's own observer: makes, binds and drops view holders as the adapter reports changes.</summary>
        sealed class Binder(RecyclerView list) : AdapterDataObserver
        {
            void Bind(ViewHolder holder, int position)
            {
                holder.Position = position;
                list._adapter!.OnBindViewHolder(holder, position);
                var state = new State { ItemCount = list._adapter.ItemCount };
                // The offsets written to each new Rect are discarded, so decorations never change
                // the layout here, while RecyclerView spaces each child by them.
                foreach (var d in list._decorations) d.GetItemOffsets(new Rect(), holder.ItemView, list, state);
            }

            void Renumber()
            {
                lock (list._holders) for (int i = 0; i < list._holders.Count; i++) list._holders[i].Position = i;
            }

            public override void OnChanged()
            {
                int count = list._adapter!.ItemCount, shown = list._holders.Count;
                if (shown > count) OnItemRangeRemoved(count, shown - count);
                else if (shown < count) OnItemRangeInserted(shown, count - shown);
                OnItemRangeChanged(0, Math.Min(shown, count));
            }

            public override void OnItemRangeChanged(int positionStart, int itemCount)
            {
                for (int i = positionStart; i < positionStart + itemCount && i < list._holders.Count; i++) Bind(list._holders[i], i);
            }

            public override void OnItemRangeInserted(int positionStart, int itemCount)
            {
                var adapter = list._adapter!;
                for (int i = positionStart; i < positionStart + itemCount; i++) {
                    var holder = adapter.OnCreateViewHolder(list, adapter.GetItemViewType(i));
                    lock (list._holders) list._holders.Insert(i, holder);
                    list.AddView(holder.ItemView, i);
                    Renumber();
                    Bind(holder, i);
                }
            }

            public override void OnItemRangeRemoved(int positionStart, int itemCount)
            {
                for (int n = 0; n < itemCount && positionStart < list._holders.Count; n++) {
                    var holder = list._holders[positionStart];
                    lock (list._holders) list._holders.RemoveAt(positionStart);
                    list.RemoveView(holder.ItemView);
                    holder.Position = NoPosition;
                    list._adapter?.OnViewRecycled(holder);
                }
                Renumber();
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            /// <summary>The observers, told in order (the list's own first, then the others newest first).</summary>
            internal List<AdapterDataObserver> Observers { get; } = [];

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            public void RegisterAdapterDataObserver(AdapterDataObserver observer)
            {
                if (Observers.Contains(observer)) throw new InvalidOperationException($"Observer {observer} is already registered.");
                Observers.Insert(Observers.FirstOrDefault() is Binder ? 1 : 0, observer);
            }

            void Notify(Action<AdapterDataObserver> tell)
            {
                foreach (var o in Observers.ToArray()) tell(o);
            }

            public void NotifyDataSetChanged() => Notify(o => o.OnChanged());
            public void NotifyItemChanged(int position) => Notify(o => o.OnItemRangeChanged(position, 1));
            public void NotifyItemInserted(int position) => Notify(o => o.OnItemRangeInserted(position, 1));
            public void NotifyItemRemoved(int position) => Notify(o => o.OnItemRangeRemoved(position, 1));
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) => ItemView = itemView;

            public View ItemView { get; }
            internal int Position { get; set; } = NoPosition;
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView? RecyclerView { get; set; }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context? context) { }

        /// <summary>Every item is on screen here, so the first visible one is the first item.</summary>
        public int FindFirstVisibleItemPosition() => RecyclerView?.GetAdapter()?.ItemCount > 0 ? 0 : RecyclerView.NoPosition;
    }
}
