// Stand-in for Mono.Android's Android.Views input types: MotionEvent, KeyEvent and GestureDetector (which turns
// down/move/up events into OnDown, OnScroll, OnFling and single-tap calls as the real one does, without timing).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    [Register("android/view/InputEvent", DoNotGenerateAcw = true)]
    public abstract class InputEvent : Java.Lang.Object
    {
        internal InputEvent()
        {
        }

        protected InputEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Register("android/view/MotionEvent", DoNotGenerateAcw = true)]
    public sealed class MotionEvent : InputEvent
    {
        float x, y;

        MotionEvent(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        {
            DownTime = downTime;
            EventTime = eventTime;
            Action = action;
            this.x = x;
            this.y = y;
            MetaState = metaState;
        }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        {
            return new MotionEvent(downTime, eventTime, action, x, y, metaState);
        }

        public static MotionEvent Obtain(MotionEvent other)
        {
            return new MotionEvent(other.DownTime, other.EventTime, other.Action, other.x, other.y, other.MetaState) { RawX = other.RawX, RawY = other.RawY };
        }

        public MotionEventActions Action { get; set; }
        public long DownTime { get; }
        public long EventTime { get; }
        public MetaKeyStates MetaState { get; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }

        public float GetX() => x;
        public float GetY() => y;
        /// <summary>
        /// Only one pointer is kept, so the index is ignored and every index gives the same point.
        /// </summary>
        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;

        public void OffsetLocation(float deltaX, float deltaY)
        {
            x += deltaX;
            y += deltaY;
        }

        internal void SetRaw(float rawX, float rawY)
        {
            RawX = rawX;
            RawY = rawY;
        }

        /// <summary>
        /// Android returns the event to a pool here, and it must not be used afterwards. In this
        /// stub nothing happens and the event stays usable.
        /// </summary>
        public void Recycle()
        {
        }

        public override string ToString()
        {
            return "MotionEvent { action=" + Action + ", x=" + x + ", y=" + y + " }";
        }
    }

    [Flags]
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        HoverMove = 7,
        Scroll = 8,
        HoverEnter = 9,
        HoverExit = 10,
        Mask = 255,
        PointerIndexMask = 65280,
    }

    [Flags]
    public enum MetaKeyStates
    {
        None = 0,
        ShiftOn = 1,
        AltOn = 2,
    }

    [Register("android/view/KeyEvent", DoNotGenerateAcw = true)]
    public class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public long DownTime { get; }
        public long EventTime { get; }

        [Register("android/view/KeyEvent$Callback", "", "Android.Views.KeyEvent/ICallbackInvoker")]
        public interface ICallback : IJavaObject
        {
            bool OnKeyDown(Keycode keyCode, KeyEvent e);
            bool OnKeyUp(Keycode keyCode, KeyEvent e);
        }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }

    public enum Keycode
    {
        Unknown = 0,
        Home = 3,
        Back = 4,
        Call = 5,
        Endcall = 6,
        DpadUp = 19,
        DpadDown = 20,
        DpadLeft = 21,
        DpadRight = 22,
        DpadCenter = 23,
        VolumeUp = 24,
        VolumeDown = 25,
        Tab = 61,
        Space = 62,
        Enter = 66,
        Del = 67,
        Menu = 82,
        Search = 84,
    }

    [Register("android/view/GestureDetector", DoNotGenerateAcw = true)]
    public class GestureDetector : Java.Lang.Object
    {
        /// <summary>
        /// Both limits are raw pixels in this stub. Android takes them from ViewConfiguration in
        /// dp, scaled by screen density.
        /// </summary>
        const float TouchSlop = 8f;
        const float MinFlingVelocity = 50f;

        readonly IOnGestureListener listener;
        IOnDoubleTapListener doubleTapListener;
        MotionEvent down;
        float lastX, lastY;
        bool scrolling;

        public GestureDetector(IOnGestureListener listener)
        {
            // A null listener is accepted here, and OnTouchEvent then returns false. Android's
            // constructor throws a NullPointerException.
            this.listener = listener;
            doubleTapListener = listener as IOnDoubleTapListener;
        }

        public GestureDetector(Context context, IOnGestureListener listener) : this(listener)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent ev)
        {
            if (listener == null || ev == null)
                return false;
            switch (ev.Action & MotionEventActions.Mask)
            {
                case MotionEventActions.Down:
                    down = MotionEvent.Obtain(ev);
                    lastX = ev.GetX();
                    lastY = ev.GetY();
                    scrolling = false;
                    return listener.OnDown(ev);
                case MotionEventActions.Move:
                {
                    if (down == null)
                        return false;
                    float distanceX = lastX - ev.GetX();
                    float distanceY = lastY - ev.GetY();
                    if (!scrolling)
                    {
                        float dx = ev.GetX() - down.GetX();
                        float dy = ev.GetY() - down.GetY();
                        if (dx * dx + dy * dy <= TouchSlop * TouchSlop)
                            return false;
                        scrolling = true;
                    }
                    lastX = ev.GetX();
                    lastY = ev.GetY();
                    return listener.OnScroll(down, ev, distanceX, distanceY);
                }
                case MotionEventActions.Up:
                {
                    if (down == null)
                        return false;
                    bool handled;
                    if (!scrolling)
                    {
                        // Any tap without scrolling calls OnSingleTapConfirmed right away on the
                        // up event. Android waits out the double-tap timeout first. OnDoubleTap,
                        // OnDoubleTapEvent, OnLongPress and OnShowPress are never called here.
                        handled = listener.OnSingleTapUp(ev);
                        if (doubleTapListener != null)
                            handled |= doubleTapListener.OnSingleTapConfirmed(ev);
                    }
                    else
                    {
                        // Velocity is the average over the whole gesture, not Android's
                        // VelocityTracker reading near its end. For example, a down at x 0 and
                        // time 1000 followed by an up at x 120 and time 1200 gives 0.2 s and a
                        // velocityX of 600, which is above 50 and so calls OnFling. Equal times
                        // count as 1 ms.
                        float seconds = Math.Max(1, ev.EventTime - down.EventTime) / 1000f;
                        float velocityX = (ev.GetX() - down.GetX()) / seconds;
                        float velocityY = (ev.GetY() - down.GetY()) / seconds;
                        handled = (Math.Abs(velocityX) > MinFlingVelocity || Math.Abs(velocityY) > MinFlingVelocity)
                            && listener.OnFling(down, ev, velocityX, velocityY);
                    }
                    down = null;
                    scrolling = false;
                    return handled;
                }
                case MotionEventActions.Cancel:
                    down = null;
                    scrolling = false;
                    return false;
            }
            return false;
        }

        [Register("android/view/GestureDetector$OnGestureListener", "", "Android.Views.GestureDetector/IOnGestureListenerInvoker")]
        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        [Register("android/view/GestureDetector$OnDoubleTapListener", "", "Android.Views.GestureDetector/IOnDoubleTapListenerInvoker")]
        public interface IOnDoubleTapListener : IJavaObject
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        [Register("android/view/GestureDetector$SimpleOnGestureListener", DoNotGenerateAcw = true)]
        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public SimpleOnGestureListener()
            {
            }

            protected SimpleOnGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e)
            {
            }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e)
            {
            }
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
        }
    }
}
