/*
 * Lists providers the user can add. It starts with the popular list from the server, narrows it by
 * search term, and hands a tapped provider to the MyLinksListViewModel. OnCreateView empties
 * vm.ProvidersToShow and fetches the popular list on a background task. If the fetch succeeds, it
 * binds an adapter over that same list on the UI thread. Searches start only from the keyboard's
 * Done action or the search button. The view model reports back through PropertyChanged with
 * SearchEnded or SearchEndedFailed; the fragment subscribes at the end of OnCreateView and
 * unsubscribes in OnDetach.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Droid.Client.Utilities;
using UrlImageViewHelper;
using Mindscape.Raygun4Net;

namespace TalriRen.Droid.Client
{
    public class MyLinksAddProviderFragmentListProviders : Fragment
    {
        /// <summary>
        /// Bundle key under which providersType is written in OnSaveInstanceState and read back in
        /// OnCreateView.
        /// </summary>
        private const string ProvidersTypeConst = "providersType";
        private ImageButton _btnSearch;
        private ImageView _btnDeleteText;
        private ListView _lv;
        private TextView _etSearch;
        private readonly MyLinksListViewModel vm;
        private EMyLinksListResourceType providersType;

        /// <summary>
        /// Android recreates fragments through the parameterless constructor, so the value passed
        /// here is lost on recreation unless it is restored from the saved bundle.
        /// </summary>
        public MyLinksAddProviderFragmentListProviders(EMyLinksListResourceType providersType)
            : this()
        {
            this.providersType = providersType;
        }



        public MyLinksAddProviderFragmentListProviders()
        {
            vm = ServiceContainer.Resolve<MyLinksListViewModel>();
        }
        /// <summary>
        /// Removes the handler added at the end of OnCreateView, so the view model stops calling
        /// into a fragment that is no longer attached to an activity.
        /// </summary>
        public override void OnDetach()
        {
            vm.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(PropertyChangedHandler);
            base.OnDetach();
        }

        /// <summary>
        /// Both branches switch to the UI thread before touching views or dialogs, because Android
        /// views may only be changed on that thread.
        /// </summary>
        private void PropertyChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SearchEnded")
            {
                // The adapter wraps vm.ProvidersToShow, so notifying it is enough to display
                // search results; the null check covers a search that ends before the popular list
                // has bound an adapter.
                _lv.Post(() =>
                {
                    if (_lv.Adapter != null)
                    {
                        ((BaseAdapter)_lv.Adapter).NotifyDataSetChanged();
                    }
                    ((MyLinksList)this.Activity).HideLoader();
                });
            }
            else if (e.PropertyName == "SearchEndedFailed")
            {
                this.Activity.RunOnUiThread(() =>
                                                {
                    ((MyLinksList)this.Activity).HideLoader();
                    var pd = new PopupDialog(this.Activity);
                    pd.SetTitle("Please try again later".t());
                    pd.SetMessage(string.Empty);
                    pd.SetNeutralBtn("OK".t(), () => { });
                    pd.Show();

                });
            }
        }

        /// <summary>
        /// Shows the loader first; PropertyChangedHandler hides it when SearchEnded or
        /// SearchEndedFailed arrives.
        /// </summary>
        private void Search()
        {
            ((MyLinksList)this.Activity).ShowLoader();
            vm.SearchForTerm();
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // On restore, such as after a rotation, the saved int is cast back to
            // EMyLinksListResourceType and replaces the constructor value.
            if (savedInstanceState != null && savedInstanceState.ContainsKey(ProvidersTypeConst))
            {
                providersType = (EMyLinksListResourceType)savedInstanceState.GetInt(ProvidersTypeConst);
            }
            var view = inflater.Inflate(Resource.Layout.MyLinks_Add_Provider_List_Provider, container, false);
            _lv = view.FindViewById<ListView>(Resource.Id.lv);
            _lv.EmptyView = view.FindViewById(Resource.Id.my_links_empty_list_tv);
            // Each creation starts the view model with an empty list; the adapter created below
            // wraps this list once it is filled.
            vm.ProvidersToShow = new List<OBVANEX_MyLinksListItem>();
            // The server call runs off the UI thread, and each outcome returns to it through
            // RunOnUiThread; the adapter is set only on success, so after a failure the list has
            // no adapter.
            Task.Run(() =>
                         {
                             if (vm.GetPopularListFromServer())
                             {
                                 vm.LoadPopuplarsList();
                                 Activity.RunOnUiThread(() =>
                                                            {
                                                                _lv.Adapter =
                                                                    new OBVANEX_MyLinksListAdapter(
                                                                        this.Activity, vm.ProvidersToShow);
                                                            });
                             }
                             else
                             {
                                 this.Activity.RunOnUiThread(() =>
                                                                 {
                                                                     var pd = new PopupDialog(this.Activity);
                                                                     pd.SetTitle("Error Listing Accounts".t());
                                                                     pd.SetMessage(
                                                                         "Unexpected error while retrieving list of accounts. Please try again later."
                                                                         .t());
                                                                     pd.SetNegativeBtn("Close".t(), () => { });
                                                                     pd.Show();
                                                                 });
                             }
                         });
            _etSearch = view.FindViewById<TextView>(Resource.Id.etSearch);
            _etSearch.Typeface = TypeFaceProvider.Helvetica(this.Activity, TypefaceStyle.Italic);
            // Only the Financial type gets its own hint; other types keep the hint from the
            // layout.
            if (providersType == EMyLinksListResourceType.Financial)
            {
                _etSearch.Hint = "Search for more financials".t();
            }
            _btnSearch = view.FindViewById<ImageButton>(Resource.Id.btnSearch);
            _btnDeleteText = view.FindViewById<ImageView>(Resource.Id.btnDeleteText);
            _etSearch.EditorAction += (sender, e) =>
                                          {
                                              // The keyboard's Done action starts a search; other
                                              // editor actions are ignored.
                                              if (e.ActionId == ImeAction.Done)
                                              {
                                                  Search();
                                              }
                                          };
            _lv.ItemClick += async (sender, e) =>
                                 {
                                     ((MyLinksList)this.Activity).ShowLoader();
                                     // The clicked row is converted to OBVANEX_MyLinksListItem
                                     // twice, once for ServerID and once for Name. Only
                                     // SignupError shows a popup; every other status just hides
                                     // the loader.
                                     CreatePageOnceStatus ret =
                                         await
                                         vm.SelectProviderToAddAsync(e.Parent.GetItemAtPosition(e.Position).ToNetObject<OBVANEX_MyLinksListItem>().ServerID, e.Parent.GetItemAtPosition(e.Position).ToNetObject<OBVANEX_MyLinksListItem>().Name);
                                     
                                     ((MyLinksList)this.Activity).HideLoader();
                                     if (ret == CreatePageOnceStatus.SignupError)
                                     {
                                         var pd = new PopupDialog(Activity);
                                         pd.SetTitle("Error".t());
                                         pd.SetMessage("An unexpected error has occurred. Please try again.".t());
                                         pd.SetNegativeBtn("Close".t(), () => { });
                                         pd.Show();
                                     }
                                 };
            // Empties the search box and puts the popular list back in place of any search
            // results.
            _btnDeleteText.Click += (sender, e) =>
                                        {
                                            _etSearch.Text = string.Empty;
                                            vm.LoadPopuplarsList();
                                            (_lv.Adapter as BaseAdapter).NotifyDataSetChanged();
                                        };
            // Returns early until the popular list has bound an adapter. Typing only toggles the
            // delete button and sets vm.CurrentSearchTerm; no search runs per keystroke. For
            // example, typing ab shows the button and sets the term to ab, and clearing the box
            // hides the button and reloads the popular list.
            _etSearch.TextChanged += (sender, e) =>
            {
                if (_lv.Adapter == null)
                    return;
                _btnDeleteText.Visibility = _etSearch.Length() > 0 ? ViewStates.Visible : ViewStates.Invisible;
                vm.CurrentSearchTerm = _etSearch.Text;
                if (_etSearch.Length() == 0)
                {
                    vm.LoadPopuplarsList();
                    (_lv.Adapter as BaseAdapter).NotifyDataSetChanged();
                }
            };
            _btnSearch.Click += (sender, e) =>
                                    {
                                        Search();
                                    };
            vm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PropertyChangedHandler);
            return view;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Stored as an int because the bundle keeps the enum by its numeric value.
            outState.PutInt(ProvidersTypeConst, (int)providersType);
            base.OnSaveInstanceState(outState);
        }
    }
}
