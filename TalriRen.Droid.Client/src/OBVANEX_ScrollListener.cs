/*
 * Keeps the section header of the first visible list row pinned at the list top while the list
 * scrolls, by changing that header's top margin. OnScrollStateChanged records the scroll state,
 * and OnScroll does its work only while that state is not idle.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mindscape.Raygun4Net;
using Newtonsoft.Json;
using RestSharp;
using System;
using TalriRen.Data;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Console = System.Console;

namespace TalriRen.Droid.Client
{
    public class OBVANEX_ScrollListener : Java.Lang.Object, AbsListView.IOnScrollListener
    {
        int mScrollState;
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            // Margins are left unchanged while the list is idle.
            if (mScrollState == (int)ScrollState.Idle)
            {
                return;
            }

            for (int i = 0; i < visibleItemCount; i++)
            {
                View childView = view.GetChildAt(i);
                if (null == childView)
                    return;


                OBVANEX_HelveticaTV tvHeaderItem = childView.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.category_title_tv);
                int topMargin = 0;

                if (i == 0)
                {

                    int top = childView.Top;
                    int height = childView.Height;

                    if (top < 0)
                    {
                        // For top = -30, height = 100 and a 40-pixel header, 40 < 70 gives a
                        // margin of 30, which holds the header at the list top. For top = -80 only
                        // 20 pixels of the row show, so the margin becomes 60 and the header rides
                        // out with the row bottom.
                        topMargin = (tvHeaderItem.Height < top + height) ? -top : height - tvHeaderItem.Height;
                    }


                }

                ((ViewGroup.MarginLayoutParams)tvHeaderItem.LayoutParameters).TopMargin = topMargin;
                // Every other row's header gets margin 0, which clears any offset left from when
                // that row was first; the relayout applies the new margin.
                childView.RequestLayout();

            }
        }

        public void OnScrollStateChanged(AbsListView view, Android.Widget.ScrollState scrollState)
        {
            mScrollState = (int)scrollState;
        }
    }
}
