/*
 * Runs a multi-step flow for linking a provider or financial account. It reads the link type from
 * the launch intent, shows a provider-list fragment in a frame container, then swaps in the
 * credentials, account-creation or security-question fragment as the view model raises named
 * property-change notifications. The view model is resolved from the service container, as the
 * fragments also do. The credentials fragment calls ShowLoader before it submits a form, and this
 * activity hides the loader when a result notification arrives, then either reports the error back
 * to that fragment or finishes.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using AndroidResources = TalriRen.Droid.Client.Resource;
using System;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Utilities.WebRequests;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using System.ComponentModel;
using Vernacular;
using Mindscape.Raygun4Net;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;

namespace TalriRen.Droid.Client.Activities
{
	/// <summary>
	/// SingleTop reuses the running instance when it is relaunched while already on top, and the
	/// screen is locked to portrait.
	/// </summary>
	[Activity (Label = "MyLlinksList", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]			
	public class MyLinksList : BaseActivity
	{
		private readonly MyLinksListViewModel vm;
		
		TextView _tvHeader;
		
		/// <summary>
		/// Each step field is set only when its fragment is attached, so the notification handler
		/// can call into the fragment that is currently shown.
		/// </summary>
		MyLinksAddProviderFragmentListProviders fragStep1;
		MyLinksAddProviderFragmentCredentials fragStep2;
		MyLinksAddProviderFragmentCreatePageOnceAccount fragStep3;
		MyLinksAddProviderFragmentSecurityQuestions fragStep4;
		FrameLayout flSteps;
		TextView btnManual;
		
		CustomProgressDialog progressDialog;
		
		
		public MyLinksList()
		{
			vm = ServiceContainer.Resolve<MyLinksListViewModel>();
		}
		  
		/// <summary>
		/// Dispatches on the notification's property-name string. Cases that touch views or dialogs
		/// run through RunOnUiThread because the notification can come from the asynchronous form
		/// submission. The GetCredentials and GetPageOnceDetails cases commit their transactions on
		/// whichever thread raised the event.
		/// </summary>
		void PropertyChangedEventHandler (object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
			case "SendFormToServer":
				break;
			case "Invalid Credentials":
				this.RunOnUiThread(() => {
                    HideLoader();
				    fragStep2.HandleErrorFromServer ();

				});
				break;
			case "Valid Credentials":
				this.RunOnUiThread(() => {
                    HideLoader();
					// Finish only schedules the close, so the toast built with this activity's
					// context still shows after it.
					Finish ();
                    var toast = Toast.MakeText(this, Catalog.GetString("Provider Added Successfully"), ToastLength.Long);
                    toast.SetGravity(GravityFlags.CenterVertical|GravityFlags.CenterHorizontal, 0, 0);
                    toast.Show();
					// Records a link-success analytics hit after the provider is added.
					OBVANEXApp.SendHitAsync (HitCategory.LinkSuccess, HitAction.LinkProviderOrFinancialSuccess, true);
				});
				break;
			case "securityQuestions":
				this.RunOnUiThread(() => {
                    HideLoader();
				    AttachSecurityQuestions ();
				});
				break;
				
			case "GetCredentials":
				AttachSecondFragment ();
				break;
				
			case "GetPageOnceDetails":
				AttachCreatePageOnceAccountUser ();
				break;
			default:
				break;
			}
		}
		
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.MyLinksList);
			Window.SetBackgroundDrawable (null);
			
			// A missing "type" extra yields 0, which is cast to the enum as it stands.
			vm.CurrentType = (EMyLinksListResourceType)(Intent.GetIntExtra ("type", 0));
			
			btnManual = FindViewById<TextView>(Resource.Id.btnLinkManually);
			btnManual.SetTypeface(TypeFaceProvider.Helvetica (this), TypefaceStyle.Normal);
			_tvHeader = FindViewById<TextView> (Resource.Id.tvHeader);
			_tvHeader.Typeface = TypeFaceProvider.VolkswagenBold (this);
			_tvHeader.Text = vm.GetHeaderTextByType ();

			flSteps = FindViewById<FrameLayout> (Resource.Id.flSteps);
			// Read again into a local so the manual-link click handler and the first fragment
			// capture the same value.
			EMyLinksListResourceType typeOfLink = (EMyLinksListResourceType)(Intent.GetIntExtra ("type", 0));
			
			TextView tvProTypeDescription = FindViewById<TextView>(Resource.Id.tvProTypeDescription);
			tvProTypeDescription.Typeface = TypeFaceProvider.VolkswagenNormal (this);

			// Only Financial and Service set a description, and only Financial changes the colour.
			// Any other value keeps the layout's default text.
			switch (typeOfLink) {
				case EMyLinksListResourceType.Financial:
					tvProTypeDescription.Text = Catalog.GetString("Add New Financials", "as in financial providers"); 
					tvProTypeDescription.SetTextColor(this.Resources.GetColor (Resource.Color.obvanex_coal_two));
					break;
				case EMyLinksListResourceType.Service:
					tvProTypeDescription.Text = Catalog.GetString ("Add New Service Providers");
					break;
			}
			
			btnManual.Click += (s, e) => {
				var intentManual = new Intent (this, typeof(ManualLink));
				intentManual.PutExtra ("ProviderType", (int)typeOfLink);
				StartActivity (intentManual);
			};

			// Posting to the main looper delays the first transaction until after OnCreate
			// returns. CommitAllowingStateLoss does not throw if state was already saved. Step 1
			// is not put on the back stack, so Back from it leaves the activity.
			Handler dostuff = new Handler (Looper.MainLooper);
			dostuff.Post (() => {
				var t = FragmentManager.BeginTransaction ();
				fragStep1 = new MyLinksAddProviderFragmentListProviders (typeOfLink);
				t.Add (Resource.Id.flSteps, fragStep1, "step1");
				t.CommitAllowingStateLoss ();
			});

			// Subscribed only after the views exist, and removed in OnDestroy so a destroyed
			// activity gets no further notifications.
			vm.PropertyChanged += PropertyChangedEventHandler;
		}
		
		protected override void OnDestroy ()
		{
			vm.PropertyChanged -= PropertyChangedEventHandler;
			base.OnDestroy ();
		}
		
		/// <summary>
		/// Replace plus AddToBackStack lets Back return to the previous step. The same pattern is
		/// used for steps 3 and 4.
		/// </summary>
		void AttachSecondFragment ()
		{
			var t = FragmentManager.BeginTransaction ();
			fragStep2 = new MyLinksAddProviderFragmentCredentials ();
			t.Replace(Resource.Id.flSteps, fragStep2);
			t.AddToBackStack("credentials");
			t.CommitAllowingStateLoss ();
		}
		
		void AttachCreatePageOnceAccountUser ()
		{
			var t = FragmentManager.BeginTransaction ();
			fragStep3 = new MyLinksAddProviderFragmentCreatePageOnceAccount ();
			t.Replace(Resource.Id.flSteps, fragStep3);
			t.AddToBackStack("craetePageOnceAccount");
			t.CommitAllowingStateLoss ();
		}
		
		void AttachSecurityQuestions ()
		{
			var t = FragmentManager.BeginTransaction ();
			fragStep4 = new MyLinksAddProviderFragmentSecurityQuestions ();
			t.Replace(Resource.Id.flSteps, fragStep4);
			t.AddToBackStack("securityQuestions");
			t.CommitAllowingStateLoss ();
		}
		
		/// <summary>
		/// Each call creates a new dialog and overwrites the field. As a result, HideLoader
		/// dismisses only the dialog from the latest call.
		/// </summary>
		public void ShowLoader(){
			progressDialog = new CustomProgressDialog (this);
			progressDialog.Show ();
		}
		
		public void HideLoader(){
			progressDialog.Dismiss ();
		}
	}
}
