/*
 * Builds the side menu: it inflates the layout, sets the label-versus-time sort switch from the
 * stored sorting type, applies Helvetica to every TextView, and wires each entry to start an
 * activity or a share intent. Each entry works alone, except that the switch must get its first
 * value before its handler is attached. ToggleViewByVisibility lets the host hide the sort row.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Text;
using Android.Content;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.CustomViews;
using Android.Widget;
using Vernacular;
using Android.Graphics;
using RestSharp;

namespace TalriRen.Droid.Client.Fragments
{
    public class MenuFragment : Fragment
    {
        View viewByContainer;
        private TextView _tvMyLinks;
        private TextView _tvSettings;
        private TextView supportLbl;
        private TextView _tvRemovedTasks;
        private TextView rateUsBtn;
        private TextView tutorialsTV;
        private TextView smartAlertsTV;
        private SwitchBetter viewSwitch;
        private readonly MenuViewModel _vm;
        private ImageView shareGooglePlus;

        public MenuFragment()
        {
            _vm = ServiceContainer.Resolve<MenuViewModel>();
        }

        /// <summary>
        /// Walks the view tree depth-first and sets the typeface on each TextView it finds. Nested
        /// ViewGroups are recursed into, and any other view is skipped. For a LinearLayout holding
        /// a TextView and a FrameLayout with two more TextViews, all three are set.
        /// </summary>
        static void SetTypeFaceOnViewGroup(ViewGroup container, Typeface typeface)
        {
            for (int i = 0; i < container.ChildCount; i++)
            {
                var childViewGroup = container.GetChildAt(i) as ViewGroup;
                if (childViewGroup != null)
                {
                    SetTypeFaceOnViewGroup(childViewGroup, typeface);
                }
                else
                {
                    var childTV = container.GetChildAt(i) as TextView;
                    if (childTV != null)
                    {
                        childTV.Typeface = typeface;
                    }
                }
            }
        }

        void InitTextViews(View v)
        {
            // The whole tree is set to normal Helvetica first. The three heading views after it
            // then ask for the bold style of the same face, which overrides the first pass.
            Typeface helvetica = TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal);
            SetTypeFaceOnViewGroup((ViewGroup)v, helvetica);

            supportLbl = v.FindViewById<TextView>(Resource.Id.supportLbl);
            _tvMyLinks = v.FindViewById<TextView>(Resource.Id.tvMyLinks);
            _tvSettings = v.FindViewById<TextView>(Resource.Id.tvSettings);
            smartAlertsTV = v.FindViewById<TextView>(Resource.Id.tvSmartAlerts);
            smartAlertsTV.SetTypeface(TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal), TypefaceStyle.Bold);
            _tvMyLinks.SetTypeface(TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal), TypefaceStyle.Bold);
            _tvSettings.SetTypeface(TypeFaceProvider.Helvetica(Activity, TypefaceStyle.Normal), TypefaceStyle.Bold);
            _tvRemovedTasks = v.FindViewById<TextView>(Resource.Id.tvRemovedTasks);
            rateUsBtn = v.FindViewById<TextView>(Resource.Id.tvRateUsContainer);
            tutorialsTV = v.FindViewById<TextView>(Resource.Id.tvTutorialsAndHelp);
            shareGooglePlus = v.FindViewById<ImageView>(Resource.Id.iv_G_Plus);
        }

        void InitViews(View v)
        {
            InitTextViews(v);
        }

        void SetClicks(View v)
        {
            // The Main cast below is taken once while wiring; the handlers use that reference
            // later.
            v.FindViewById(Resource.Id.linSmartAlerts).Click +=
                (sender, e) => StartActivity(new Intent(Activity, typeof(SmartAlertActiv)));

            var mainActivity = (Main)Activity;
            v.FindViewById(Resource.Id.lin_MyLinks).Click += (sender, e) => { mainActivity.OpenMyLinks(); };
            // Attached after OnCreateView has set Checked, so the first value does not trigger a
            // sort change.
            viewSwitch.CheckedChanged += (sender, e) => mainActivity.HandleSortByClick();

            v.FindViewById(Resource.Id.lin_Settings).Click +=
                (sender, e) => StartActivity(new Intent(Activity, typeof(SettingsAdvanced)));
            _tvRemovedTasks.Click +=
                (sender, e) => StartActivity(new Intent(Activity, typeof(SettingsRemovedTasks)));
            tutorialsTV.Click += (sender, e) =>
            {
                var intent = new Intent(Intent.ActionView);
                intent.SetData(Android.Net.Uri.Parse("https://www.youtube.com/playlist?list=PLZk8nRzKKBqb36YOYotYP2A2ai90sKEdW"));
                StartActivity(intent);
            };
            supportLbl.Click +=
                (sender, e) => StartActivity(new Intent(Activity, typeof(SettingsFeedback)));
            
            var emailBtn = v.FindViewById<ImageView>(Resource.Id.iv_email);

            emailBtn.Click += HandleSpreadEmail;

            var fb_iv = (ImageView)v.FindViewById(Resource.Id.iv_fb);
            // Signed-in users go to the spread activity; everyone else is sent to SignIn.
            fb_iv.Click += (sender, e) =>
            {
                if (ApplicationServices.IsSignedInUser())
                {
                    new ActionManager(Activity).StartSpreadActivity();
                    return;
                }
                StartActivity(new Intent(Activity,
                    typeof(SignIn)));
            };

            rateUsBtn.Click += (sender, e) =>
            {
                OBVANEXApp.GoToStore(Activity);
            };

            // Opens PostOnWall with a post_type extra and a localized "Spread The Love" header.
            shareGooglePlus.Click += (object sender, EventArgs e) => 
            {
                var intent = new Intent(Activity, typeof(TalriRen.Droid.Client.Activities.PostOnWall));
                intent.PutExtra("post_type", 3);
                intent.PutExtra("header",Catalog.GetString("Spread The Love"));
                StartActivity(intent);
            };
        }

        private void HandleSpreadEmail(object sender, EventArgs e)
        {
            // The mailto URI has an empty address, so the user fills in the recipient in the mail
            // app.
            var emailIntent = new Intent(Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", string.Empty, null));
            emailIntent.PutExtra(Intent.ExtraSubject, "Check out a great app - calrotro");
            // {0} is replaced with System.Environment.NewLine and {1} with the user's first name from the
            // view model.
            emailIntent.PutExtra(Intent.ExtraText,
                Catalog.Format(Catalog.GetString(
                    "Hi, I've started using a great app called calrotro on my phone. It automates my calendar and tasks. I was thinking about you and thought you would enjoy an app that helps automatically organize the day and prepare for what’s next. {0}Check it out - http://bit.ly/1fK8sxV{0}{1}",
                    "{0} is a new line symbol, {1} is the person's name"), System.Environment.NewLine, _vm.GetFirstName()));
            // Wraps the intent in a chooser with an empty title, so the user picks the mail app
            // each time.
            StartActivity(Intent.CreateChooser(emailIntent, string.Empty));
        }

        /// <summary>
        /// viewSwitch has to be found and given its first value before SetClicks runs, because
        /// SetClicks attaches its CheckedChanged handler.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.frag_menu_container, null);

            viewByContainer = view.FindViewById(Resource.Id.viewbyContainer);
            viewSwitch = view.FindViewById<SwitchBetter>(Resource.Id.switchByLabel);
            viewSwitch.OffText = Catalog.GetString("Time");
            viewSwitch.OnText = Catalog.GetString("Label");

            // Checked means Label grouping; any other stored value leaves the switch on Time.
            viewSwitch.Checked = TasksService.GetSortingType() == EGroupBy.Label;
                        
            InitViews(view);
            SetClicks(view);
            
            return view;
        }

        /// <summary>
        /// Gone rather than Invisible, so the hidden sort row also gives up its space in the
        /// layout.
        /// </summary>
        public void ToggleViewByVisibility(bool shouldShowViewBy)
        {
            viewByContainer.Visibility = shouldShowViewBy ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
