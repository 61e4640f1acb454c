// Stand-in for DragSortListView (Com.Mobeta.Android.Dslv): a ListView whose rows the device moves with
// `drag LISTID FROM TO`, which reaches the adapter's drop listener as a real drop would; the controller is the
// list's touch listener (it only reports the row under a fling), and no float view is drawn.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Mobeta.Android.Dslv
{
    [Register("com/mobeta/android/dslv/DragSortListView", DoNotGenerateAcw = true)]
    public class DragSortListView : ListView, StandIn.IDeviceDraggable
    {
        public DragSortListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetFloatViewManager(IFloatViewManager manager)
        {
        }

        void StandIn.IDeviceDraggable.Drag(int from, int to)
        {
            (Adapter as IDropListener)?.Drop(from - HeaderViewsCount, to - HeaderViewsCount);
        }

        [Register("com/mobeta/android/dslv/DragSortListView$DropListener", "", "Com.Mobeta.Android.Dslv.DragSortListView/IDropListenerInvoker")]
        public interface IDropListener : IJavaObject
        {
            void Drop(int from, int to);
        }

        [Register("com/mobeta/android/dslv/DragSortListView$FloatViewManager", "", "Com.Mobeta.Android.Dslv.DragSortListView/IFloatViewManagerInvoker")]
        public interface IFloatViewManager : IJavaObject
        {
        }
    }

    [Register("com/mobeta/android/dslv/DragSortController", DoNotGenerateAcw = true)]
    public class DragSortController : Java.Lang.Object, View.IOnTouchListener, DragSortListView.IFloatViewManager
    {
        public const int ClickRemove = 0;
        public const int OnLongPress = 2;

        readonly DragSortListView list;

        public DragSortController(DragSortListView dslv, int dragHandleId, int dragInitMode, int removeMode)
        {
            list = dslv;
        }

        public virtual bool OnTouch(View v, MotionEvent e)
        {
            return false;
        }

        public virtual int FlingHandleHitPosition(MotionEvent ev)
        {
            int position = list.PointToPosition((int)ev.GetX(), (int)ev.GetY());
            return position >= list.HeaderViewsCount && position < list.Count + list.HeaderViewsCount ? position : -1;
        }
    }
}
