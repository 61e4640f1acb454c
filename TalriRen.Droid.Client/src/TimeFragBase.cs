/*
 * Shared reminder and repeat logic for item attribute pages. Click handlers open a picker activity
 * under a request code, and OnActivityResult uses that code to write the result into the item and
 * refresh the matching label. The item is the same object the edit screen holds, so changes show
 * up there directly. Subclasses assign ReminderTV and repeatTV before results arrive.
 */
namespace TalriRen.Droid.Client
{
	using Android.App;
	using Android.Content;
	using System.Linq;
	using Android.Views;
	using System;
	using Android.Widget;
	using Java.Net;
	using TalriRen.Core;
	using Mindscape.Raygun4Net;
	using TalriRen.Droid.Client.Adapters;
	using TalriRen.Data;
	using TalriRen.Data.CommonDataObjects;
	using TalriRen.Utilities;
	using TalriRen.Droid.Client.Activities;

	public abstract class TimeFragBase : Fragment
	{
		/// <summary>
		/// Request codes only need to differ so OnActivityResult can tell the three pickers apart.
		/// </summary>
		private const int SetReminderUpdateTimeRequest = 10012;
		private const int SetReminderEventRequest = 10013;
		private const int SetRepeatedUnitRequest = 543;

		protected readonly EditItemViewModel vm;
		protected TextView ReminderTV;
		protected TextView repeatTV;
		protected UnifiedItem Item;

		protected TimeFragBase(UnifiedItem Item)
		{
			this.Item = Item;
		}

		/// <summary>
		/// Android needs a public parameterless constructor to re-create fragments; built this way,
		/// Item and vm are both null.
		/// </summary>
		public TimeFragBase()
		{
		}

		/// <summary>
		/// Sets only vm, so Item stays null unless a subclass assigns it.
		/// </summary>
		protected TimeFragBase(EditItemViewModel vm)
		{
			this.vm = vm;
		}

		protected virtual void OnReminderClick(object sender, EventArgs e)
		{
			// Tasks carry one reminder; events have a list, of which the first one, or null, is
			// edited.
			var reminder = (this.Item is OBVANEX_Task) 
				? ((OBVANEX_Task)this.Item).Reminder 
				: ((OBVANEX_EventInstance)this.Item).Reminders.FirstOrDefault();

			// Undated or all-day items get a date-time picker, prefilled from the reminder's Unix
			// alert time when one exists; others get a list of default reminder choices.
			if (this.Item.EndDate == null || this.Item.AllDay)
			{
				var intent = new Intent();
				intent.SetClass(this.Activity, typeof(SetDateTime));
				// populates if it has a reminder else its empty
				if (reminder != null)
				{
					var setTime = DateUtilities.FromUnixTime(reminder.AlertTime);
					if (setTime != null)
					{
						intent.PutExtra("year", setTime.Value.Year);
						intent.PutExtra("month", setTime.Value.Month);
						intent.PutExtra("day", setTime.Value.Day);
						intent.PutExtra("hour", setTime.Value.Hour);
						intent.PutExtra("minutes", setTime.Value.Minute);
					}
				}
				this.StartActivityForResult(intent, SetReminderUpdateTimeRequest);
				return;
			}

			// For scheduled tasks
			var reminderIntent = new Intent(this.Activity, typeof(OBVANEXPopupSetDefaultReminder));
			reminderIntent.PutExtra("Title", true);
			this.StartActivityForResult(reminderIntent, SetReminderEventRequest);
		}

		protected virtual void OnRepeatClick(object sender, EventArgs e)
		{
			var intent = new Intent();
			intent.SetClass(this.Activity, typeof(OBVANEX_Popup_Set_Repeated_Unit));
			intent.PutExtra("unit", this.Item.Reccurence != null ? this.Item.Reccurence.Unit : (int)ETaskRecurrenceUnit.None);
			this.StartActivityForResult(intent, SetRepeatedUnitRequest);
		}

		public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			ETaskRecurrenceUnit unit;
			switch (requestCode)
			{
				case SetReminderUpdateTimeRequest:
					if (resultCode == Result.Ok)
					{
						EditItemViewModel.SetReminder(this.Item, data.GetStringExtra("AlertTime"));
					}
					else if (resultCode == Result.FirstUser + 1) // Delete
					{
						if (this.vm != null)
						{
							EditItemViewModel.RemoveReminder(this.vm.Item);
						}
						else
						{
							EditItemViewModel.RemoveReminder(this.Item);
						}
					}
					this.ReminderTV.Text = EditItemViewModel.ProduceReminderLabel(this.Item, new DateTimeFormatter(this.Activity).FormatDateTime);
					break;
				case SetReminderEventRequest:
					if (resultCode == Result.Ok)
					{
						EditItemViewModel.SetReminder(this.Item, data.GetIntExtra("choice", 0));
					}
					else if (resultCode == Result.FirstUser + 1)
					{
						if (this.vm != null)
						{
							EditItemViewModel.RemoveReminder(this.vm.Item);
						}
						else
						{
							EditItemViewModel.RemoveReminder(this.Item);
						}
					}
					this.ReminderTV.Text = EditItemViewModel.ProduceReminderLabel(this.Item, new DateTimeFormatter(this.Activity).FormatDateTime);
					break;
				case SetRepeatedUnitRequest:
					if (resultCode == Result.Ok)
					{
						// Missing "rec" is read as None, which clears the recurrence.
						unit = (ETaskRecurrenceUnit)data.GetIntExtra("rec", (int)ETaskRecurrenceUnit.None);
						this.SetRecurrence(unit);
						this.repeatTV.Text = this.ProduceRecurrenceLabel();
					}
					break;
			}
		}

		public string ProduceRecurrenceLabel()
		{
			if (this.Item.Reccurence == null)
			{
				return Vernacular.Catalog.GetString("Click to set");
			}
			return ((TaskRecurrenceUnit)this.Item.Reccurence.Unit).Value;
		}

		/// <summary>
		/// None removes the recurrence; otherwise an existing one is updated in place, or one is
		/// created with the chosen unit.
		/// </summary>
		public void SetRecurrence(ETaskRecurrenceUnit recurrenceUnit)
		{
			if (recurrenceUnit == ETaskRecurrenceUnit.None)
			{
				this.Item.Reccurence = null;
				return;
			}

			if (this.Item.Reccurence != null)
			{
				this.Item.Reccurence.Unit = (int)recurrenceUnit;
			}
			else
			{
				this.Item.Reccurence = new OBVANEX_Recurrence((int)recurrenceUnit);
			}
		}
	}
}
