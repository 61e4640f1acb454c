/*
 * Holds a My Links row's title view and button image together with the list item bound to that
 * row; the Java.Lang.Object base allows use as a View Tag.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using TalriRen.Data;
using TalriRen.Droid.Client.CustomViews;
using Android.Graphics.Drawables;
using UrlImageViewHelper;
using Java.Util;

namespace TalriRen.Droid.Client
{
    class ViewHolderMyLinksItem : Java.Lang.Object
    {
        public OBVANEX_HelveticaTV mTitle { get; set; }
        public OBVANEX_MyLinksListItem item { get; set; }
        public ImageView mButton { get; set; }
    }
}
