using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using TalriRen.Data;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;

namespace TalriRen.Droid.Client
{
    /// <summary>
    /// The user's linked accounts in three groups: social networks, financials and service
    /// providers. Facebook and TaskRabbit are always listed so they can be linked from here. The
    /// financials and service groups have an add button that opens the provider list of that
    /// kind. The lists are read when the adapter is made; My Links makes a new one to refresh.
    /// </summary>
    public class OBVANEXMyLinksAdapter : BaseExpandableListAdapter
    {
        private const int GROUP_RESOURCE = Resource.Layout.Row_My_Links_Group;
        private const int CHILD_RESOURCE = Resource.Layout.Row_My_Links_Item;
        /// <summary>
        /// My Links rebuilds its list when a screen started with this request code returns.
        /// </summary>
        private const int ADD_PROVIDER_REQUEST_CODE = 10006;
        private const string TaskRabbitType = "4";

        private class LinksGroup : Java.Lang.Object
        {
            public string Title;
            public EMyLinksListResourceType? AddType;
            public List<OBVANEX_SubAccount> SubAccounts;
        }

        private readonly MyLinks _context;
        private readonly LayoutInflater inflater;
        private readonly List<LinksGroup> groups;

        public OBVANEXMyLinksAdapter(MyLinks context)
        {
            _context = context;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            var subAccounts = TFMDBManager.GetSubAccounts();
            var facebookId = ((int)OBVANEX_SubAccount.Provider.Facebook).ToString("D");
            var social = subAccounts.Where(s => s.SubAccountType == OBVANEX_SubAccount.SocialNetworkType).ToList();
            if (!social.Any(s => s.ProviderID == facebookId))
                social.Insert(0, OBVANEX_SubAccount.FacebookSubAccount);
            var services = subAccounts.Where(s => s.SubAccountType == MyLinksViewModel.ServiceType).ToList();
            services.Add(new OBVANEX_SubAccount { SubAccountType = TaskRabbitType, SubAccountName = "TaskRabbit" });

            groups = new List<LinksGroup>
            {
                new LinksGroup { Title = Catalog.GetString("Social Networks"), SubAccounts = social },
                new LinksGroup
                {
                    Title = Catalog.GetString("Financials"),
                    AddType = EMyLinksListResourceType.Financial,
                    SubAccounts = subAccounts.Where(s => s.SubAccountType == MyLinksViewModel.FinancialType).ToList()
                },
                new LinksGroup { Title = Catalog.GetString("Service Providers"), AddType = EMyLinksListResourceType.Service, SubAccounts = services }
            };
        }

        public override int GroupCount
        {
            get { return groups.Count; }
        }

        public override bool HasStableIds
        {
            get { return false; }
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return groups[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return groups[groupPosition].SubAccounts.Count;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return groups[groupPosition].SubAccounts[childPosition].ToJavaObject();
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var view = convertView ?? inflater.Inflate(GROUP_RESOURCE, parent, false);
            var group = groups[groupPosition];
            view.FindViewById<TextView>(Resource.Id.my_links_group_row_header).Text = group.Title;

            var addButton = view.FindViewById<Button>(Resource.Id.my_links_group_row_btn_add);
            addButton.Text = Catalog.GetString("Add");
            addButton.Visibility = group.AddType.HasValue ? ViewStates.Visible : ViewStates.Gone;
            // The Tag holds the group the view shows now; the handler, attached once per view,
            // reads it when tapped, so a recycled view adds to its latest group.
            addButton.Tag = groupPosition;
            if (!addButton.HasOnClickListeners)
                addButton.Click += (sender, e) => AddProvider(groups[(int)addButton.Tag].AddType.Value);
            return view;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var view = convertView ?? inflater.Inflate(CHILD_RESOURCE, parent, false);
            view.FindViewById<TextView>(Resource.Id.my_links_row_item_tv).Text = groups[groupPosition].SubAccounts[childPosition].SubAccountName;
            return view;
        }

        private void AddProvider(EMyLinksListResourceType type)
        {
            var intent = new Intent(_context, typeof(MyLinksList));
            intent.PutExtra("type", (int)type);
            _context.StartActivityForResult(intent, ADD_PROVIDER_REQUEST_CODE);
        }
    }
}
