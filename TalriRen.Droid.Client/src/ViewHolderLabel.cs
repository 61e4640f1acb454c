/*
 * Groups one label row's text, indicator button and edit/delete button with the
 * OBVANEX_MasterLabel it shows; it derives from Java.Lang.Object so an instance can go where
 * Android expects a Java object.
 */
using Android.Widget;
using System;

namespace TalriRen.Droid.Client
{
    class ViewHolderLabel : Java.Lang.Object
    {
        public TextView MLabelText { get; set; }
        public ImageButton MIndicator { get; set; }
        public Button MEditDelete { get; set; }

        public TalriRen.Data.CommonDataObjects.CommonAccountModules.OBVANEX_MasterLabel Label { get; set; }
    }
}
