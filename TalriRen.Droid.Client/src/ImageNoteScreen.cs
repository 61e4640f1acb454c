/*
 * Shows one image file full-screen under a title. The file path comes from the "location" extra
 * and the title from the "name" extra. The bitmap is scaled to the screen's pixel width and
 * height. Cancel finishes the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;


namespace TalriRen.Droid.Client
{
    [Activity(Label = "ImageNoteScreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/AppTheme.Splash")]
    public class ImageNoteScreen : TalriRen.Droid.Client.Activities.BaseActivity
    {
        string _location;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ImageNoteScreen);

            _location = Intent.GetStringExtra("location");

            Java.IO.File fl = new Java.IO.File(_location);

            FindViewById<TextView>(Resource.Id.tvImageTitle).Text = Intent.GetStringExtra("name");

            // If loading or scaling throws, the exception is caught and the screen stays up
            // without an image.
            try
            {
                var height = Resources.DisplayMetrics.HeightPixels;
                var width = Resources.DisplayMetrics.WidthPixels;

                // The screen's pixel dimensions are passed as the target size for the resize.
                using (Bitmap fileBitmap = TalriRen.Droid.Client.Utilities.BitmapHelpers.LoadAndResizeBitmap(fl.Path, width, height))
                {
                    FindViewById<ImageView>(Resource.Id.ivSharedImage).SetImageBitmap(fileBitmap);
                }
            }
            catch (Exception e)
            {
            }

            // The cancel button is wired even when the image failed to load, so the screen can
            // always be closed.
            FindViewById<Button>(Resource.Id.bCancel).Click += (object sender, EventArgs e) => { this.Finish(); };
        }
    }
}
