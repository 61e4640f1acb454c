// Stand-in for Android Support V7 AlertDialog: the framework's alert dialog (so the device sees and presses it),
// built by the few Builder calls the app makes.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Support.V7.App
{
    [Register("android/support/v7/app/AlertDialog", DoNotGenerateAcw = true)]
    public class AlertDialog : Android.App.AlertDialog
    {
        AlertDialog(Context context) : base(context)
        {
        }

        [Register("android/support/v7/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                dialog.SetTitle(title);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Items = items;
                dialog.ItemsHandler = handler;
                return this;
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}
