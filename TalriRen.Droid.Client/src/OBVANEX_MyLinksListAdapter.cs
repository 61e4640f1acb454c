/*
 * Adapts a list of link items to list-view rows that show each item's name. Rows are recycled
 * through a view holder kept in the view's Tag. A null list gives zero rows, and item IDs are
 * simply positions.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalriRen.Droid.Client.CustomViews;
using AndroidResources = TalriRen.Droid.Client.Resource;
using TalriRen.Droid.Client.Utilities;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Data;
using TalriRen.Droid.Client.Activities;
using Vernacular;

namespace TalriRen.Droid.Client
{
    class OBVANEX_MyLinksListAdapter : BaseAdapter
	{
		const int ITEM_RESOURCE = Resource.Layout.MyLinksItemLayout;
		
		Activity _context;
		List<OBVANEX_MyLinksListItem> _items;
		LayoutInflater inflater;
		
		public OBVANEX_MyLinksListAdapter (Activity ctx, List<OBVANEX_MyLinksListItem> items) : base ()
		{
			_context = ctx;
			_items = items;
			inflater = (LayoutInflater)ctx.GetSystemService (Context.LayoutInflaterService);
		}
		
		public override int Count
		{
			get
			{
				if (null == _items) return 0;
				return _items.Count;
			}
		}
		
		public override Java.Lang.Object GetItem (int position)
		{
			// Each item is wrapped with ToJavaObject, because the adapter API returns Java
			// objects.
			return _items[position].ToJavaObject();
		}
		
		public override long GetItemId (int position)
		{
			return position;
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View view = convertView;
			ViewHolderMyLinksItem viewHolder = null;
			
			// A new row and holder are built when there is no recycled view or it carries no
			// holder. A position past the list end yields a null item or title instead of
			// throwing.
			if (view == null || view.Tag == null)
			{
				view = inflater.Inflate (ITEM_RESOURCE, parent, false);
				viewHolder = new ViewHolderMyLinksItem ();
				viewHolder.mTitle = view.FindViewById <OBVANEX_HelveticaTV>(Resource.Id.myLinksItem);
				viewHolder.mButton = view.FindViewById <ImageView>(Resource.Id.myLinksItemBtn);
				viewHolder.item = position > _items.Count-1 ? null : _items[position];
				view.Tag = viewHolder;
			}
			else
			{
				viewHolder = (ViewHolderMyLinksItem) view.Tag;
			}
			// The title is reset on every call, so recycled rows show the current position's name.
			viewHolder.mTitle.Text = position > _items.Count-1 ? null : _items[position].Name ;
			return view;
		}
	}
}
