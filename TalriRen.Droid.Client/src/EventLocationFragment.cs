/*
 * Inflates the location editor and fills it from the shared event instance. Typing writes Location
 * back to the event and toggles the clear button. The clear button sets empty text, which runs the
 * typing handler in turn. For read-only events the whole view is disabled after the handlers are
 * attached, so they stay wired but cannot be triggered by the user.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Core;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The event's location page of the add/edit screens: the typed text is written straight to
    /// the event's Location; the clear button empties it. Read-only calendars show it disabled.
    /// </summary>
    public class EventLocationFragment : Android.App.Fragment
    {
        readonly OBVANEX_EventInstance eventInstance;

        public EventLocationFragment(OBVANEX_EventInstance eventInstance)
        {
            this.eventInstance = eventInstance;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Because the root is null, layout_* attributes on the layout's root element are
            // ignored.
            var view = inflater.Inflate(Resource.Layout.EventLocationFragment, null);
            var etLocation = view.FindViewById<OBVANEX_HelveticaET>(Resource.Id.etLocation);
            var clearBtn = view.FindViewById<ImageView>(Resource.Id.ivCalendarsClearAddress);

            etLocation.Typeface = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
            etLocation.Hint = Vernacular.Catalog.GetString("Add a location");
            // Text is loaded before TextChanged is attached, so filling the box does not write
            // back to the event.
            etLocation.Text = eventInstance.Location;
            clearBtn.Visibility = string.IsNullOrEmpty(eventInstance.Location) ? ViewStates.Invisible : ViewStates.Visible;

            etLocation.TextChanged += delegate
            {
                eventInstance.Location = etLocation.Text;
                clearBtn.Visibility = string.IsNullOrEmpty(etLocation.Text) ? ViewStates.Invisible : ViewStates.Visible;
            };
            clearBtn.Click += delegate
            {
                etLocation.Text = string.Empty;
            };

            if (eventInstance.IsReadOnly)
            {
                view.SetBackgroundResource(Resource.Color.btnEnabledColor);
                Utilities.CustomViews.ScreenServices.EnableDisableViewGroup((view as ViewGroup), false);
            }
            return view;
        }
    }
}
