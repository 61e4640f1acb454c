/*
 * Builds a custom popup. Callers set its message, up to three buttons, an optional text input and
 * an optional choice list through setters, and OnCreate reads those fields to show only the parts
 * that were set. The setters must be called before the dialog is first shown, because OnCreate
 * reads them once. Each button dismisses the dialog and then runs its callback. List taps call the
 * item action and, by default, dismiss the dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using System;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
	public class PopupDialog : Dialog
	{
		// Private class members
		private Button posBtn;
		private Button neutBtn;
		private Button negBtn;
		private TextView content;
		private TextView title;
		private string posText;
		private string negText;
		private string neutText;
		private Action posCallback;
		private Action negCallback;
		private Action neutCallback;
		private string message;
		private string inputMessage;
		private string[] items;
		private bool isItemClickDismisses;
		private int? selectedItemIndex;
		private Action<int> itemClickedAction;

		/// <summary>
		/// Set by SetUserInput and read only in OnCreate to show the input field and keyboard.
		/// </summary>
		public bool UserInputable { get; set; }

		public PopupDialog(Context context) : base(context, Resource.Style.DialogSlideAnimation)
		{

		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			SetContentView(Resource.Layout.custom_popup);

			posBtn = FindViewById<Button>(Resource.Id.positiveBtn);
			neutBtn = FindViewById<Button>(Resource.Id.neutralBtn);
			negBtn = FindViewById<Button>(Resource.Id.negativeBtn);
			content = FindViewById<TextView>(Resource.Id.messageText);
			// The platform title view may not be present, hence the null check below.
			title = FindViewById<TextView>(Android.Resource.Id.Title);
			var inputET = FindViewById<EditText>(Resource.Id.inputET);

			if (UserInputable)
			{
				Window.SetSoftInputMode(SoftInput.StateVisible);
				inputET.Visibility = ViewStates.Visible;
				inputET.Text = inputMessage;
				// Places the cursor after the prefilled text.
				inputET.SetSelection(inputET.Text.Length);
				inputET.ShowKeyboard(ShowFlags.Implicit);
			}
			else
			{
				inputET.Visibility = ViewStates.Gone;
			}

			posBtn.Typeface = neutBtn.Typeface = negBtn.Typeface = TypeFaceProvider.VolkswagenBold(Context);
			content.Typeface = TypeFaceProvider.Helvetica(Context, TypefaceStyle.Normal);

			if (title != null)
			{
				title.SetSingleLine(false);
				FindViewById(Resource.Id.titleFrame).Visibility = ViewStates.Visible;
				title.Typeface = TypeFaceProvider.VolkswagenNormal(Context);
				title.Gravity = GravityFlags.Center;

				// Resolves the platform title divider's id by name at run time, and the divider is
				// hidden only if a view with that id is found.
				int titleDividerId = Context.Resources.GetIdentifier("android:id/titleDivider", null, null);

				View titleDivider = FindViewById(titleDividerId);
				if (null != titleDivider)
				{
					titleDivider.Visibility = ViewStates.Gone;
				}
			}

			// These Dismiss handlers are attached before the callbacks below, so a button tap
			// dismisses first and then runs its callback.
			negBtn.Click += Dismiss;
			posBtn.Click += Dismiss;
			neutBtn.Click += Dismiss;

			if (!string.IsNullOrEmpty(message))
			{
				content.Text = message;
				content.Visibility = ViewStates.Visible;
			}

			if (items != null)
			{
				var list = FindViewById<ListView>(Resource.Id.list);
				list.Visibility = ViewStates.Visible;
				// The adapter applies the provider's normal typeface to the rows it creates.
				list.Adapter = new ActivatedArrayAdapter<string>(Context, Resource.Layout.single_row_list_activated, items);
				if (selectedItemIndex != null)
				{
					// Shows selectedItemIndex as the checked row.
					list.SetItemChecked(selectedItemIndex.Value, true);
				}
				list.ItemClick += (sender, e) =>
				{
					// Called with the tapped row's index, so itemClickedAction must be set
					// whenever items are.
					itemClickedAction(e.Position);
					if (isItemClickDismisses)
					{
						this.Dismiss();
					}
				};
			}

			// A button is made visible only when its callback is set, so text passed with a null
			// callback does not show it.
			if (posCallback != null)
			{
				posBtn.Visibility = ViewStates.Visible;
				posBtn.Click += (sender, e) => posCallback();
				posBtn.Text = posText;
			}

			if (negCallback != null)
			{
				negBtn.Visibility = ViewStates.Visible;
				negBtn.Click += (sender, e) => negCallback();
				negBtn.Text = negText;
			}

			if (neutCallback != null)
			{
				neutBtn.Visibility = ViewStates.Visible;
				neutBtn.Click += (sender, e) => neutCallback();
				neutBtn.Text = neutText;
			}
		}

		protected override void OnStop()
		{
			// Resets the soft input mode that input dialogs set, so the keyboard is no longer
			// forced visible after the dialog stops.
			Window.SetSoftInputMode(SoftInput.StateUnspecified);
			base.OnStop();
		}

		public void SetMessage(string text)
		{
			this.message = text;
		}

		private void Dismiss(object sender, EventArgs e)
		{
			this.Dismiss();
		}

		public void SetPositiveBtn(string text, Action callback)
		{
			this.posText = text;
			this.posCallback = callback;
		}

		public void SetNegativeBtn(string text, Action callback)
		{
			this.negText = text;
			this.negCallback = callback;
		}

		public void SetNeutralBtn(string text, Action callback)
		{
			this.neutText = text;
			this.neutCallback = callback;
		}

		public void SetUserInput(string message)
		{
			this.UserInputable = true;
			this.inputMessage = message;
		}

		/// <summary>
		/// A null selectedItemIndex leaves no row checked, and doesItemClickDismisses false keeps
		/// the dialog open after a tap.
		/// </summary>
		public void SetItems(string[] items, int? selectedItemIndex, Action<int> itemClickedAction, bool doesItemClickDismisses = true)
		{
			this.items = items;
			this.isItemClickDismisses = doesItemClickDismisses;
			this.selectedItemIndex = selectedItemIndex;
			this.itemClickedAction = itemClickedAction;
		}

		private class ActivatedArrayAdapter<T> : ArrayAdapter<T>
		{
			public ActivatedArrayAdapter(Context context, int textViewResourceId, T[] items) : base(context, textViewResourceId, items)
			{
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				var view = base.GetView(position, convertView, parent);
				// A recycled convertView got the typeface when it was first created, so only new
				// rows need it set.
				if (convertView == null)
				{
					((TextView)view).Typeface = TypeFaceProvider.Helvetica(parent.Context, TypefaceStyle.Normal);
				}
				return view;
			}
		}
	}
}
