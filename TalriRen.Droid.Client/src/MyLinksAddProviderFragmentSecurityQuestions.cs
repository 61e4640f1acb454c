/*
 * Builds the extra security step for adding a provider. It shows vm.Question, adds one answer
 * control chosen by vm.AddionalSequrityType, and sends the form when the connect button is
 * pressed. Both kinds of control write into vm.CurrentAnswer, while the send passes
 * vm.SentFormValues.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using RestSharp;
using TalriRen.ViewModels;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;

namespace TalriRen.Droid.Client
{
    public class MyLinksAddProviderFragmentSecurityQuestions : Fragment
    {
        private LinearLayout _llForm;
        private Button _btnConnect;
        private TextView _tvBody;
        private TextView _tvValidations;
        private readonly MyLinksListViewModel vm;
        private readonly LinearLayout.LayoutParams pLine;
        private readonly LinearLayout.LayoutParams p;

        /// <summary>
        /// Android's -1 means match parent and -2 means wrap content: pLine is full width and 2
        /// pixels tall, and p is full width with wrapped height and 2 and 5 pixel margins.
        /// </summary>
        public MyLinksAddProviderFragmentSecurityQuestions()
        {
            vm = ServiceContainer.Resolve<MyLinksListViewModel>();
            pLine = new LinearLayout.LayoutParams(-1, 2);
            p = new LinearLayout.LayoutParams(-1, -2);
            p.SetMargins(2, 5, 2, 5);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.MyLinks_Add_Provider_Security_Questions, null);
            Init(view);
            // A value of 1 adds a free-text field and 2 adds a spinner; any other value adds no
            // answer control, leaving only the question and the button.
            switch (vm.AddionalSequrityType)
            {
                case 1:
                    var et = new OBVANEX_HelveticaET(this.Activity);
                    et.LayoutParameters = new LinearLayout.LayoutParams(-1,-2);
                    et.Hint = "Answer here..";
                    et.SetBackgroundDrawable(null);
                    et.SetTextColor(Android.Graphics.Color.Black);
                    et.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
                        {
                            vm.CurrentAnswer = et.Text;
                        };
                    _llForm.AddView(et);
                    break;
                case 2:
                    var sp = new Spinner(this.Activity);
                    var list = new List<string>();
                    // Only the Values of SecurityAnswers are listed, in enumeration order, so the
                    // stored answer is the chosen text rather than its key.
                    foreach (var item in vm.SecurityAnswers)
                    {
                        list.Add(item.Value);
                    }
                    sp.SetBackgroundDrawable(null);
                    sp.Adapter = new ArrayAdapter(this.Activity,
                     Android.Resource.Layout.SimpleSpinnerItem, list);
                    sp.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                    sp.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs e) =>
                                           {
                                               vm.CurrentAnswer = sp.GetItemAtPosition(e.Position).ToString();
                                           };
                    _llForm.AddView(sp);
                    break;
            }
            return view;
        }

        private void Init(View v)
        {
            _llForm = v.FindViewById<LinearLayout>(Resource.Id.llForm);
            _btnConnect = v.FindViewById<Button>(Resource.Id.btn_attach_cc);
            _tvBody = v.FindViewById<TextView>(Resource.Id.tv_attach_body);
            _tvValidations = v.FindViewById<TextView>(Resource.Id.tvValidation);
            _tvBody.Text = vm.Question;
            // Once the send completes, the validation label is made visible with vm.ErrorMessage
            // whatever the outcome, so an empty message leaves a visible but blank label.
            _btnConnect.Click += async (sender, e) =>
                {
                    ((MyLinksList)Activity).ShowLoader();
                    await vm.SendFormToServerAsync(vm.SentFormValues);
                    _tvValidations.Visibility = ViewStates.Visible;
                    _tvValidations.Text = vm.ErrorMessage;
                };
        }
    }
}
