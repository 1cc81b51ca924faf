/*
 * RecyclerView decoration that adds a fixed gap after each item. The gap goes to the right in
 * horizontal lists or below in vertical ones, and the last item can be left out.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Pellaren.EEW.Android.Fragments
{
	internal sealed class SpacesItemDecoration : ItemDecoration
	{
		int _space;
		bool _isHorizontal;
		bool _excludeLast;

		public SpacesItemDecoration(int space, bool isHorizontal = false, bool excludeLast = false)
		{
			_space = space;
			_isHorizontal = isHorizontal;
			_excludeLast = excludeLast;
		}

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
		{
			// The adapter position is compared with the last index, so the final item gets no
			// trailing gap.
			if (_excludeLast && parent.GetChildAdapterPosition(view) == parent.GetAdapter()!.ItemCount - 1)
				return;
			if (_isHorizontal) outRect.Right = _space;
			else outRect.Bottom = _space;
		}
	}
}
