/*
 * Runs a four-field digit entry that takes the code in two rounds. Each field's TextChanged
 * handler moves focus to the next field. Input in the last field joins the four texts and compares
 * them with the first round, held in firstCode. Restart clears the fields and re-enables only the
 * first one between rounds. A mismatch wipes firstCode, so both entries must be typed again.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using Vernacular;

namespace TalriRen.Droid.Client.Activities
{
    /// <summary>
    /// Sets the app passcode (SettingsAdvanced, request 666): four digits typed twice. When both
    /// match, the code becomes OBVANEXApp.PassCode and the result is Ok; Back leaves it unset.
    /// </summary>
    [Activity(Label = "Set Passcode", Theme = "@style/AppTheme.Splash", WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LockScreen : BaseActivity
    {
        OBVANEX_HelveticaET[] fields;
        TextView tvPassCodeText;
        /// <summary>
        /// Holds the layout's own prompt colour so Restart can undo the red that a mismatch sets.
        /// </summary>
        Android.Graphics.Color promptColor;
        string firstCode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LockScreen);
            fields = new[]
            {
                FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code1),
                FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code2),
                FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code3),
                FindViewById<OBVANEX_HelveticaET>(Resource.Id.et_code4)
            };
            tvPassCodeText = FindViewById<TextView>(Resource.Id.tv_enterpasscode);
            tvPassCodeText.Visibility = ViewStates.Visible;
            promptColor = new Android.Graphics.Color(tvPassCodeText.CurrentTextColor);
            for (int i = 0; i < fields.Length; i++)
            {
                // A C# for loop shares one variable across iterations, so without this copy every
                // handler would capture the final value 4 and index past the array.
                var index = i;
                // Clearing a field gives AfterCount 0, so only typed digits move on.
                fields[i].TextChanged += (s, e) =>
                {
                    if (e.AfterCount > 0)
                    {
                        OnDigit(index);
                    }
                };
            }
            Restart(Catalog.GetString("Enter a new passcode"));
        }

        /// <summary>
        /// Only the field to type in is enabled, so the digits are typed in order.
        /// </summary>
        void OnDigit(int index)
        {
            // Input in fields 0 to 2 enables and focuses the next field and disables the current
            // one. Only field 3 (Length - 1) falls through to build the code.
            if (index < fields.Length - 1)
            {
                fields[index + 1].Enabled = true;
                fields[index + 1].RequestFocus();
                fields[index].Enabled = false;
                return;
            }
            // Digits 1, 2, 3, 4 typed in order give "1234".
            string code = fields[0].Text + fields[1].Text + fields[2].Text + fields[3].Text;
            // A null firstCode means this is the first round, so the code is only stored and the
            // fields are cleared for the repeat.
            if (firstCode == null)
            {
                firstCode = code;
                Restart(Catalog.GetString("Enter the passcode again"));
            }
            else if (firstCode == code)
            {
                OBVANEXApp.PassCode = code;
                SetResult(Result.Ok);
                Finish();
            }
            else
            {
                firstCode = null;
                Restart(Catalog.GetString("The passcodes did not match. Enter a new passcode"));
                // This is set after Restart, which resets the colour, so the mismatch message
                // stays red until the next Restart.
                tvPassCodeText.SetTextColor(Android.Graphics.Color.Red);
            }
        }

        void Restart(string prompt)
        {
            tvPassCodeText.SetTextColor(promptColor);
            tvPassCodeText.Text = prompt;
            // Every field is cleared and disabled before field 0 is re-enabled, so exactly one
            // field accepts input at a time.
            foreach (var field in fields)
            {
                field.Text = null;
                field.Enabled = false;
            }
            fields[0].Enabled = true;
            fields[0].RequestFocus();
        }
    }
}
