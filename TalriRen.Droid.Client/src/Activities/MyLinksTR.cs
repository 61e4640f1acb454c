/*
 * Shows one screen that links or unlinks TaskRabbit. OnCreate inflates the layout, InitViews finds
 * the views and fills the fixed text, SetClicks wires the buttons, and then the toggle button is
 * styled from the link state in MyLinksViewModel. Pressing the toggle hands the change to the view
 * model and closes the screen, so the caller handles the outcome through the activity result.
 */
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using AndroidResources = TalriRen.Droid.Client.Resource;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "My Links TaskRabbit",ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
    public class MyLinksTR : BaseActivity
    {
        CustomViews.OBVANEX_HelveticaTV _tvBelowButton;
		CustomViews.OBVANEX_HelveticaTV _tvFootNote;
		ImageView _btnBack;
		Button _btnLinkUnLinkTR;
		readonly MyLinksViewModel _vmMyLinks;
		readonly SettingsViewModel _vmSettings;
        TextView headerTV;

		/// <summary>
		/// Both view models come from ServiceContainer when the activity object is created, before
		/// OnCreate runs.
		/// </summary>
		public MyLinksTR()
		{
			_vmMyLinks = ServiceContainer.Resolve <MyLinksViewModel>();
			_vmSettings = ServiceContainer.Resolve <SettingsViewModel>();
		}
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MyLinksTR);
            // InitViews must run before SetClicks and the link-state check, because both use
            // fields that it assigns.
            InitViews();
			SetClicks();

			// Label and colour show the current link state: orange to unlink, green to link.
			if (_vmMyLinks.IsTrLinked) {
				_btnLinkUnLinkTR.Text = Catalog.GetString("UnLink TaskRabbit");
				_btnLinkUnLinkTR.SetBackgroundResource(AndroidResources.Drawable.OrangeButton);
			} else {
				_btnLinkUnLinkTR.Text = Catalog.GetString("Link TaskRabbit");
				_btnLinkUnLinkTR.SetBackgroundResource(AndroidResources.Drawable.GreenButton);
			}
        }
		
		/// <summary>
		/// Back finishes without calling SetResult, so the caller gets the default cancelled
		/// result.
		/// </summary>
		void SetClicks()
		{
			_btnBack.Click += (sender, e) => {
				Finish ();
			};
			// The view model toggles the link and reports whether it was unlinked before. Only a
			// new link sets result code 4 for the caller, then the screen always closes.
			_btnLinkUnLinkTR.Click += (sender, e) => {
				bool unLinked;
				_vmMyLinks.ChangeTRStatus (out unLinked);
				if (unLinked)
					SetResult((Result)4);
				Finish();
			};
		}

        private void InitViews()
		{
			_tvBelowButton = FindViewById <CustomViews.OBVANEX_HelveticaTV>(Resource.Id.tvBelowButton);
			_tvFootNote = FindViewById <CustomViews.OBVANEX_HelveticaTV>(Resource.Id.tvFootNote);
			_btnLinkUnLinkTR = FindViewById<Button>(Resource.Id.btnLinkUnLinkTR);
			_btnBack = FindViewById<ImageView>(Resource.Id.btnBack);
            headerTV = FindViewById<TextView>(Resource.Id.headerTV);
            headerTV.Typeface = TypeFaceProvider.VolkswagenBold(this);

			// SetText must run after the two footnote views are found, because it writes into
			// them.
			SetText();
		}
		
		private void SetText()
		{
			_tvBelowButton.Text  = Catalog.GetString("Link TaskRabbit and find professionals to run your errands");
			_tvFootNote.Text  = Catalog.GetString ("Professionals are available in the U.S only but can service virtual tasks around the world");
		}
    }
}
