/*
 * Builds one grid cell that shows a badge. The constructor inflates the BadgeCell layout into
 * itself and then calls SetView. SetView loads the icon, sets the caption and sizes the cell, and
 * it can be called again later to rebind the same cell to another badge.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using TalriRen.Core.Dtos;
using Telerik.Widget.Primitives.Magnifier;

namespace TalriRen.Droid.Client
{
	public class BadgeCell : Android.Widget.RelativeLayout
	{
		public BadgeDto Badge { get; set; }

		public BadgeCell(Context context, BadgeDto badge)
			: base(context)
		{
			this.Badge = badge;

			LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			// Inflating into this must come before SetView, because SetView finds its child views
			// by id.
			inflater.Inflate(Resource.Layout.BadgeCell, this);

            this.SetView(Badge);
		}

		public void SetView(BadgeDto badge)
		{
            // A null badge returns before any view is touched, so the views and Badge keep their
            // earlier values.
            if (badge == null)
            {
                return;
            }

			var imgView = FindViewById<ImageView>(Resource.Id.View24_BadgeImageView);
            var text = FindViewById<TextView>(Resource.Id.View24_TextView);

			this.Badge = badge;
            Action imageSourcePath = () => Picasso.With(Context).Load(badge.Icon).Resize(150, 150).CenterCrop().Into(imgView);
			imageSourcePath();
            text.Text = Vernacular.Catalog.Current[badge.Name];

            var myLayout = FindViewById<RelativeLayout>(Resource.Id.cell_badge_layout);
            // The cell is 140 by 155 units, each multiplied by ResolutionDivisor and truncated to
            // int.
            myLayout.LayoutParameters = new GridView.LayoutParams((int)(GooglePixelsPerDipResolution.ResolutionDivisor * 140), (int)(GooglePixelsPerDipResolution.ResolutionDivisor * 155));
		}
	}
}
