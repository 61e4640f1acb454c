/*
 * Builds the credentials step of provider linking. It generates a form from the view model's login
 * field names, checks that every field is filled, and submits the field texts through the view
 * model. The result is not handled here: the hosting MyLinksList activity receives the view
 * model's notification and calls HandleErrorFromServer to show the error text. Until the user taps
 * Continue once on an explanatory dialog, that dialog appears before submission, and the choice is
 * kept in the activity's preferences.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Droid.Client.Utilities.CustomViews;
using AndroidResources = TalriRen.Droid.Client.Resource;
using TalriRen.Droid.Client.Activities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using System.Linq;
using TalriRen.Droid.Client.Utilities.WebRequests;
using System.Collections.Generic;
using Android.Support.V4.Widget;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using Android.Graphics;
using Android.Text;
using Vernacular;

namespace TalriRen.Droid.Client
{
    public class MyLinksAddProviderFragmentCredentials : Fragment
    {
		LinearLayout _llFormContainer;
		OBVANEX_VW_BOLD_TV _tvProviderName;
		OBVANEX_HelveticaTV _tvValidations;
		Button _btnConnect;

	    readonly MyLinksListViewModel vm;
		/// <summary>
		/// pLine is full width and 2 pixels high. p is full width with wrap-content height (-1 is
		/// MATCH_PARENT, -2 is WRAP_CONTENT), and both are shared by every view they are applied
		/// to.
		/// </summary>
		private readonly LinearLayout.LayoutParams pLine;
	    private readonly LinearLayout.LayoutParams p;

	    public MyLinksAddProviderFragmentCredentials ()
	    {
	    	vm = ServiceContainer.Resolve <MyLinksListViewModel>();
			pLine = new LinearLayout.LayoutParams (-1, 2);
			p = new LinearLayout.LayoutParams (-1,-2);
			p.SetMargins (2, 5, 2, 5);
	    }
		
		void BuildAndAddLineSeparator()
		{
			var line = new View (Activity);
			line.LayoutParameters = pLine;
			
            line.SetBackgroundColor(Resources.GetColor (Resource.Color.line));
			_llFormContainer.AddView (line);
		}
		
		/// <summary>
		/// Hint and Tag both hold the field's name; ValidateForm reads Tag back to name a missing
		/// field. Only the caller-flagged field gets a Done key.
		/// </summary>
		OBVANEX_HelveticaET BuildInputField(int i, bool isKeyboardShowDone = false)
		{
            var et = new OBVANEX_HelveticaET(Activity);
			et.LayoutParameters = p;
			et.TextSize = 18f;
			et.SetPadding (5, 10, 5, 10);
			et.SetBackgroundDrawable(null);
			et.Hint = vm.FormValuesForLogin[i];
			et.Tag = vm.FormValuesForLogin[i];
			et.SetSingleLine ();
			if (isKeyboardShowDone)
				et.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
			return et;
		}
		
		/// <summary>
		/// Called by the host activity on an invalid-credentials notification, showing the view
		/// model's error text.
		/// </summary>
		public void HandleErrorFromServer ()
		{
			_tvValidations.Visibility = ViewStates.Visible;
			_tvValidations.Text = vm.ErrorMessage;
		}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MyLinksAddProviderFragmentCredentialsLayout, null);

			_llFormContainer = view.FindViewById <LinearLayout> (Resource.Id.llFormContainer);
			_btnConnect = view.FindViewById <Button> (Resource.Id.btnConnect);
			_btnConnect.Typeface = TypeFaceProvider.VolkswagenBold (Activity);
			_tvProviderName= view.FindViewById <OBVANEX_VW_BOLD_TV> (Resource.Id.tvProviderName);
			_tvValidations= view.FindViewById <OBVANEX_HelveticaTV> (Resource.Id.tvValidations);
			
			_tvProviderName.Text = vm.CurrentProviderName;
			_tvValidations.Visibility = ViewStates.Invisible;
			
			// Runs before the loop so FormValuesForLogin is filled when fields are built.
			vm.PopulateCredentials ();

			for (int i = 0; i < vm.FormValuesForLogin.Count; i++)
			{
			    // The last field gets Done, and index 1 is masked. For example, with fields "User
			    // ID" and "Password", the second is masked and ends input.
			    OBVANEX_HelveticaET et = BuildInputField(i, i == (vm.FormValuesForLogin.Count - 1));
				if (i == 1)
				    et.TransformationMethod = new Android.Text.Method.PasswordTransformationMethod();
				_llFormContainer.AddView (et);
				BuildAndAddLineSeparator ();
			}

            // Activity-private preferences. The flag is read once per view creation and is then
            // tracked in the local variable, so later clicks skip the dialog after Continue.
            var prefs = Activity.GetPreferences(FileCreationMode.Private);
            var shouldShowCheckMeDialog = prefs.GetBoolean("shouldShowCheckMeDialog", true);

			_btnConnect.Click += (object s, EventArgs e) => {
				if (ValidateForm()) {

					var formFields = new List<string>();
					
					// Separators are skipped, so texts come out in the same order as
					// FormValuesForLogin.
					for (int i = 0; i < _llFormContainer.ChildCount; i++) {
						if (_llFormContainer.GetChildAt(i) is OBVANEX_HelveticaET)
						    formFields.Add(((OBVANEX_HelveticaET)_llFormContainer.GetChildAt(i)).Text);
					}
					if (ConnectionManager.IsConnection (Activity)) {
                        if (shouldShowCheckMeDialog)
                        {
                            var d = new PopupDialog(Activity);
                            d.SetTitle(Catalog.GetString("About Linking Accounts"));
                            d.SetMessage(Catalog.GetString(
                                "calrotro uses Mint Bills to power its Providers and Financials links. Once you link your accounts, calrotro makes sure to send updates about the status of related bills. Some of these updates are sent directly from Mint Bills."));
                            // Continue shows the loader, stores the flag, and submits. Cancel
                            // submits nothing, so the dialog appears again on the next click.
                            d.SetPositiveBtn(Catalog.GetString("Continue"), () =>
                                {
                                    ((MyLinksList)Activity).ShowLoader();
                                    var edit = prefs.Edit();
                                    edit.PutBoolean("shouldShowCheckMeDialog", false);
                                    edit.Apply();
                                    shouldShowCheckMeDialog = false;
						            vm.SendFormToServerAsync(formFields);
                                });
                            d.SetNegativeBtn(Catalog.GetString("Cancel"), () => {});
						    d.Show();
                        }   
                        else 
                        {
                            ((MyLinksList)Activity).ShowLoader();
						    vm.SendFormToServerAsync(formFields);
                        }
					} else {
						ScreenServices.ShowNoInternetPopup (Activity);	
					}
				}
			};
			((MyLinksList)Activity).HideLoader();
			return view;
        }
		
		/// <summary>
		/// Scans fields in order and stops at the first empty one, showing "Missing" with its Tag;
		/// for example, an empty password gives "Missing Password". Each filled field passed
		/// re-hides the message. Whitespace counts as filled.
		/// </summary>
		bool ValidateForm()
		{
			for (int i = 0; i < _llFormContainer.ChildCount; i++)
			{
				var et = _llFormContainer.GetChildAt (i) as OBVANEX_HelveticaET;
				if (et != null)
				{
					if (et.Text.Length == 0)
					{
						_tvValidations.Visibility = ViewStates.Visible;
						_tvValidations.Text = Catalog.Format(Catalog.GetString("Missing {0}", "{0} is the name of a field that is missing, can be ID, password, etc."), et.Tag);
						return false;
					}
					_tvValidations.Visibility = ViewStates.Invisible;
				}
			}
			return true;
		}
    }
}
