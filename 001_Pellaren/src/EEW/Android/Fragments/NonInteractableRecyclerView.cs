/*
 * Displays a list that ignores every touch, so scrolls and taps pass to whatever lies beneath
 * instead of being handled by the list.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Pellaren.EEW.Android.Fragments {
	[Register("world.pellaren.eew.fragments.NonInteractableRecyclerView")]
	sealed class NonInteractableRecyclerView : RecyclerView {
		public NonInteractableRecyclerView(Context context) : base(context) { }
		public NonInteractableRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public NonInteractableRecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		/// <summary>
		/// Returning false from both methods keeps the list from claiming or consuming any gesture.
		/// </summary>
		public override bool OnInterceptTouchEvent(MotionEvent ev) {
			return false;
		}

		public override bool OnTouchEvent(MotionEvent e) {
			return false;
		}
	}
}
