/*
 * A four-box passcode screen. Typing into any of the first three boxes moves focus forward and
 * disables the box just filled. Typing into the fourth box compares the joined text with
 * OBVANEXApp.PassCode. A match sets the result to Ok and finishes. A mismatch clears every box,
 * refocuses the first, shows the incorrect-passcode text in red and vibrates for 500 ms. Back does
 * not return to the locked screen; it starts PreAppActivity in a new, cleared task. After a
 * successful unlock, OnPause refreshes the shared minimized timestamp so BaseActivity.OnResume
 * does not lock again right away.
 */
using Android;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Content;
using TalriRen.Droid.Client.CustomViews;
using System;
namespace TalriRen.Droid.Client.Activities
{
    [Activity(Label = "Lock Screen Activity", Theme = "@style/AppTheme.Splash",WindowSoftInputMode = SoftInput.AdjustResize,LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LockScreenAuthentication : Activity
    {
        /// <summary>
        /// Becomes true only after a correct passcode. Leaving without unlocking therefore leaves
        /// the shared timestamp untouched.
        /// </summary>
        bool canSetTimestamp;
        OBVANEX_HelveticaET etCode1, etCode2, etCode3, etCode4;
        OBVANEX_VW_BOLD_TV tvPassCodeText;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LockScreen);
            LinearLayout parent = FindViewById<LinearLayout>(Resource.Id.parentLayout);
            etCode1 = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code1);
            etCode2 = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code2);
            etCode3 = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code3);
            etCode4 = FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code4);
            tvPassCodeText = FindViewById<OBVANEX_VW_BOLD_TV>(Resource.Id.tv_enterpasscode);
            FindViewById(Resource.Id.ActionBarGradientBase).Visibility = ViewStates.Gone;
            tvPassCodeText.Visibility = ViewStates.Visible;
            etCode1.TextChanged += focusNext;
            etCode2.TextChanged += focusNext;
            etCode3.TextChanged += focusNext;
            etCode4.TextChanged += (s, e) =>
            {
                // AfterCount > 0 only when characters were added. Clearing the boxes with null
                // text therefore does not re-run this check.
                if (e.AfterCount > 0)
                {
                    // For example, boxes holding "1", "2", "3" and "4" give "1234".
                    string enteredPassCode = etCode1.Text + etCode2.Text + etCode3.Text + etCode4.Text;
                    string pcode = OBVANEXApp.PassCode;
                    if (pcode == enteredPassCode)
                    {
                        this.SetResult(Android.App.Result.Ok);
                        canSetTimestamp = true;
                        Finish();
                        return;
                    }
                    else
                    {
                        etCode1.Text = null;
                        etCode2.Text = null;
                        etCode3.Text = null;
                        etCode4.Text = null;
                        // Enabling the first box and disabling the fourth returns entry to its
                        // starting box. The second and third boxes keep the disabled state that
                        // focusNext gave them while typing.
                        etCode1.Enabled = true;
                        etCode1.RequestFocus();
                        etCode4.Enabled = false;
                        tvPassCodeText.SetTextColor(Android.Graphics.Color.Red);
                        tvPassCodeText.SetText(Resource.String.txt_incorrectpasscode);
                        Vibrator vibrator = (Vibrator)ApplicationContext.GetSystemService(Context.VibratorService);
                        // Vibrates for 500 milliseconds.
                        vibrator.Vibrate(500);
                    }
                }
            };
        }
        [Java.Interop.Export("Back")]
        public void Back(View v)
        {
            OnBackPressed();
        }
        private void focusNext(object sender, Android.Text.TextChangedEventArgs e)
        {

            // Focus moves to the next focusable view in forward order, so the box sequence depends
            // on the layout. Disabling the box just filled stops further edits to an earlier
            // digit.
            if (e.AfterCount > 0)
            {
                View current = sender as View;
                View next = current.FocusSearch(FocusSearchDirection.Forward);
                next.Enabled = true;
                next.RequestFocus();
                current.Enabled = false;
            }
            
        }
        public override void OnBackPressed()
        {
            StartActivity(new Intent(this, typeof(PreAppActivity)).AddFlags(ActivityFlags.ClearTask|ActivityFlags.NewTask).PutExtra("me.valtebex.www.Exit", true));
        }

        protected override void OnPause()
        {
            // The timestamp is refreshed only when a passcode exists and was entered correctly.
            if (OBVANEXApp.PassCode != String.Empty && canSetTimestamp)
            {
                OBVANEXApp.appMinimizedTimeStamp = DateTime.Now;
            }
            base.OnPause();
        }
    }
}
