/*
 * Shows the user's linked accounts as an expandable list with every group open, and acts on taps
 * by sub-account type. The list is rebuilt from a new adapter in OnCreate, OnStart and OnResume,
 * on a MyLinksGroups change, after a removal attempt and on a result with request code 10006. A
 * tap may open a social-network screen, offer removal through the view model, or start a child
 * activity whose result can trigger an information popup.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Content.PM;
using Android.Runtime;

using TalriRen.ViewModels;
using TalriRen.Utilities;

using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using TalriRen.Droid.Client.Adapters;
using Vernacular;
using Android.OS;
using Android.Provider;
using TalriRen.Droid.Client.Utilities.WebRequests;
using Android.Accounts;
using Android.Database;
using Java.Util;
using Android.Net;

using Android.Views;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Droid.Client.Activities
{
	[Activity (Label = "My Links", Theme = "@style/AppTheme.Splash", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]			
	public class MyLinks: BaseActivity
	{
		/// <summary>
		/// Replaced on every RefreshLinks call and null until OnCreate first calls it, so any use
		/// must come after that.
		/// </summary>
		ExpandableListView _exLv;
		OBVANEXMyLinksAdapter _adapter;
		TextView _tvHeader;
		readonly MyLinksViewModel vmMyLinks;

		public MyLinks () : base()
		{
			vmMyLinks = ServiceContainer.Resolve<MyLinksViewModel> ();
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MyLinksActivity);

            _exLv = FindViewById<ExpandableListView>(Resource.Id.myLinksLv);
            _tvHeader = FindViewById<TextView>(Resource.Id.myLinksTitle);
            // TextSize reads pixels but the setter takes scaled pixels, so dividing by
            // ScaledDensity keeps the size: 48 px at density 3 becomes 16, set as 16 sp, which is
            // still 48 px.
            _tvHeader.TextSize = _tvHeader.TextSize / Resources.DisplayMetrics.ScaledDensity;

            _tvHeader.Typeface = TypeFaceProvider.VolkswagenMedium(this);

            // Must run before the locale check below, because that check calls the adapter this
            // creates.
            RefreshLinks();

            _exLv.ChildClick += providerItemClick;

            if (Java.Util.Locale.Default.ToString() != Java.Util.Locale.Us.ToString())
            {
                _adapter.NotifyDataSetChanged();
            }

            // Only a MyLinksGroups change rebuilds the list; other property names are ignored.
            vmMyLinks.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case "MyLinksGroups":
                        RefreshLinks();
                        break;
                }
            };
        }

		protected override void OnResume ()
		{
			base.OnResume ();
			RefreshLinks ();
		}

        /// <summary>
        /// Builds a new adapter each time, then expands groups 0 to GroupCount - 1 so none starts
        /// collapsed; with zero groups the loop does nothing.
        /// </summary>
        private void RefreshLinks()
        {
            _adapter = new OBVANEXMyLinksAdapter(this);
            _exLv.SetAdapter(_adapter);

            for (int i = 0; i < _adapter.GroupCount; i++)
            {
                _exLv.ExpandGroup(i);
            }
        }

		protected override void OnStart ()
		{
			base.OnStart ();
			RefreshLinks ();
		}

		void providerItemClick (object sender, ExpandableListView.ChildClickEventArgs e)
		{
			// The tapped child is converted to a sub-account, and its SubAccountType string picks
			// the action; types other than 1 to 4 do nothing.
			var subAccount = _adapter.GetChild (e.GroupPosition, e.ChildPosition).ToNetObject<OBVANEX_SubAccount> ();
			switch (subAccount.SubAccountType) {
			case "1":
				// The enum value is formatted with "D" (plain decimal digits) to compare with the
				// string ProviderID; a type 1 entry from any other provider does nothing.
				if (subAccount.ProviderID == ((int)OBVANEX_SubAccount.Provider.Facebook).ToString("D")) {
					StartActivity (typeof(MyLinksSocialNetworks));
					return;
				}
				break;
			case "2":
			case "3":
				// Removal is offered only with a connection; without one, only the no-internet
				// popup appears.
				if (ConnectionManager.IsConnection (this)) {
					var progressDialog = new CustomProgressDialog (this);
					var removePopup = new PopupDialog (this);
					removePopup.SetMessage (Vernacular.Catalog.GetString ("What would you like to do?", "asked when the user chooses to remove a provider"));
					removePopup.SetTitle (subAccount.SubAccountName);
					removePopup.SetPositiveBtn (Vernacular.Catalog.GetString ("Remove"), async () => {
						progressDialog.Show ();
						var result = await vmMyLinks.RemoveProviderAsync (subAccount);
						progressDialog.Dismiss ();
						// The first result element, cast to int, must equal 1 to count as success;
						// any other value shows the error alert.
						if ((int)result [0] == 1) {
							Toast.MakeText (this, Vernacular.Catalog.GetString ("Provider was removed successfully!"), ToastLength.Short).Show ();
						} else {
							new AlertDialog.Builder (this, Resource.Style.AlertDialogTheme)
								.SetMessage (Vernacular.Catalog.GetString ("There was a problem completing the request, please try again later"))
								.SetNeutralButton (Vernacular.Catalog.GetString ("OK"), (s1, d1) => { })
								.SetTitle (Vernacular.Catalog.GetString ("Error"))
								.Show ();
						}
						// Runs after both outcomes, so the list is rebuilt whether or not the
						// removal succeeded.
						RefreshLinks ();
					});
					removePopup.SetNegativeBtn (Vernacular.Catalog.GetString ("Close"), () => { });
					removePopup.Show ();
				} else {
					ScreenServices.ShowNoInternetPopup (this);
				}
				break;
			case "4":
				Intent i = new Intent();
				i.SetClass(this, typeof(MyLinksTR));
				StartActivityForResult(i, 5000);
				break;
			}
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
		{
			base.OnActivityResult (requestCode, resultCode, intent);

			if (requestCode == 10006)
				this.RefreshLinks();

			// Both must match: request code 5000 from the type 4 tap and result code 4.
			if (resultCode == (Result)4 && requestCode == 5000) {
				var popup = new PopupDialog (this);
				popup.SetTitle (Vernacular.Catalog.GetString ("TaskRabbit Linked"));
				popup.SetMessage (Vernacular.Catalog.GetString ("24me adds a 'Do' button next to specific tasks identified as errands. Click on that button to hire a professional to run your errand"));
				popup.SetNeutralBtn (Vernacular.Catalog.GetString ("OK"), () => { });
				popup.Show ();
			}
		}
	}
}
