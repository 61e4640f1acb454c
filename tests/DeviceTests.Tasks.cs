using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Droid.Client;
using TalriRen.Utilities;
using Xunit;

namespace TalriRen.Tests
{
    /// <summary>
    /// Device jobs of Main's list, calendar switch, drawer, editor, reminders and widget.
    /// </summary>
    public partial class DeviceTests
    {
        [Fact]
        public void TheCalendarPageIsShownAgainAfterARestartAndTasksGoesBackToTheList()
        {
            // The calendar page is left open here, so the first screen of the new Device shows
            // whether that choice was kept.
            Run(SkippedToMain(), "tap calendar", "back");

            // The second Device reuses the same data folder, which makes its Start behave like a
            // restart of the same phone.
            var phone = new StandIn.Device(typeof(OBVANEXApp).Assembly, folder);
            Assert.Contains("RadCalendarView calendar", phone.Start());
            string list = phone.Execute("tap tasks");
            Assert.Contains("DragSortListView lv_Tasks", list);
            Assert.DoesNotContain("RadCalendarView calendar", list);
        }

        [Fact]
        public void TheDrawerHeaderShowsTheSignedUpAccount()
        {
            using (new ServerScope())
            {
                string drawer = SignedUpToMain().Execute("tap menu");
                // The drawer header must show the name and address of the account the device
                // signed up with.
                Assert.Contains("menu_account_name \"Ann Lee\"", drawer);
                Assert.Contains("menu_account_email \"ann@example.com\"", drawer);
            }
        }

        [Fact]
        public void AMissedCallReminderIconInTheCenterDialsItsNumber()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                // The reminder is set an hour before now, so it is already past when the
                // notification center is opened.
                SyncIn(device, new OBVANEX_Task { Text = "Call Joe", TaskType = (int)ETaskType.Call, Contact = new OBVANEX_ContactDetails { PhoneNumber = "5551234" }, Reminder = new OBVANEX_Reminder(DateTime.Now.AddHours(-1), 0) });

                Assert.Contains("EXTERNAL android.intent.action.DIAL tel:5551234", Run(device, "tap notification_center", "tap neutralBtn", "tap ivActionIcon"));
            }
        }

        [Fact]
        public void SwipingATaskCompletesItAndSwipingAgainReopensIt()
        {
            var device = MainWithTask("Buy milk");

            // The trash button in the returned screen is how the row shows as completed. Each
            // swipe is also checked against the stored status, because the list and the database
            // could disagree.
            Assert.Contains("imgBtnTrash", device.Execute("swipe tvTaskName right"));
            Assert.Equal((int)EItemStatus.Completed, TFMDBManager.GetTasks().Single().Status);
            Assert.DoesNotContain("imgBtnTrash", device.Execute("swipe tvTaskName right"));
            Assert.Equal((int)EItemStatus.Active, TFMDBManager.GetTasks().Single().Status);
        }

        [Fact]
        public void AWeeklyTaskWithoutAReminderCompletedAsASeriesIsReopenedBySwipe()
        {
            var device = MainWithTask("Water plants");
            // The task gets today's due date, no reminder and item 2 of the repeat list. It is
            // completed through the dialog's positiveBtn and then swiped once more, so the final
            // neutralBtn answers that second dialog.
            Run(device, "tap tvTaskName", "tap tasktime_due_date", "type datePicker1 " + DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), "tap dateBtnDone",
                "tap tv_ReminderText", "tap DT_CancelButton", "tap repeater_tv", "item lvPopupSoundReminder 2", "tap btnSetRepeatedUnit", "tap btnDoneOnSlider",
                "swipe tvTaskName right", "tap positiveBtn", "swipe tvTaskName right");

            Assert.DoesNotContain("imgBtnTrash", device.Execute("tap neutralBtn"));
            Assert.Equal((int)EItemStatus.Active, TFMDBManager.GetTasks().Single().Status);
        }

        [Fact]
        public void ATaskDraggedUnderTomorrowIsDueTomorrow()
        {
            MainWithTask("Buy milk").Execute("drag lv_Tasks 2 3");

            // Only the date is compared, so a time of day kept on EndDate does not matter.
            Assert.Equal(DateTime.Today.AddDays(1), TFMDBManager.GetTasks().Single().EndDate.Value.Date);
        }

        [Fact]
        public void ATaskRenamedInTheEditorIsListedAndKeptByItsNewName()
        {
            var device = MainWithTask("Buy milk");

            Assert.Contains("tvTaskName \"Buy oat milk\"", Run(device, "item lv_Tasks 1", "tap ivPencil", "type etTitleEdit Buy oat milk", "key etTitleEdit done"));
            Assert.Equal("Buy oat milk", TFMDBManager.GetTasks().Single().Text);
        }

        [Fact]
        public void ATaskSharedInTheEditorReachesTheOtherUsersPhone()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                AddTask(device, "Buy milk");
                // The task is shared by typing the other user's address into et_shared and
                // confirming on the slider.
                Run(device, "item lv_Tasks 1", "type et_shared bob@example.com", "tap btnDoneOnSlider");

                // Bob's phone keeps its own data in a subfolder, while the still-open ServerScope
                // gives both phones the same in-memory server.
                var bob = new StandIn.Device(typeof(OBVANEXApp).Assembly, Path.Combine(folder, "bob"));
                bob.Start();
                // Bob signs up with the address the task was shared to, and his task list must
                // then show it.
                Assert.Contains("tvTaskName \"Buy milk\"", Run(bob, "tap btnSignup", "result cancel", "type etFirstName Bob", "type etLastName Roe",
                    "type etEmail bob@example.com", "type etPassword secret12", "tap btnSignUp"));
            }
        }

        [Fact]
        public void ATextTasksRowIconOpensATextToItsNumber()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                SyncIn(device, new OBVANEX_Task { Text = "Text Joe", TaskType = (int)ETaskType.SendText, Contact = new OBVANEX_ContactDetails { PhoneNumber = "5551234" } });

                // A SendText task's row action opens an SMS intent with the contact's number, not
                // a dial intent.
                Assert.Contains("EXTERNAL android.intent.action.SENDTO smsto:5551234", device.Execute("tap imgBtnAction"));
            }
        }

        [Fact]
        public void AnEventsGoButtonAsksForDirectionsToItsLocation()
        {
            var device = SkippedToMain();
            Run(device, "tap btnAddItem", "type taskInput Meet Joe", "tap eventBtn", "tap Location", "type etLocation 1 Main Street", "tap btnDone", "item events 0");

            // Spaces in the location become plus signs in the geo query, so "1 Main Street" gives
            // q=1+Main+Street.
            Assert.Contains("EXTERNAL android.intent.action.VIEW geo:0,0?q=1+Main+Street", device.Execute("tap gotoLocationBtn"));
        }

        [Fact]
        public void ACalendarRowRebuiltForAnotherItemKeepsNoButtonOrMarkerOfTheLastOne()
        {
            var device = SkippedToMain();
            var tomorrow = DateTime.Today.AddDays(1);
            // The all-day event is saved through CalendarManager directly, not through the UI, and
            // it spans from tomorrow to the day after.
            new TalriRen.Core.CalendarManager(new CalendarEventsProvider(new Android.App.Activity())).SaveEvent(
                new TalriRen.Core.OBVANEX_EventInstance { Text = "Holiday", AllDay = true, StartDate = tomorrow, EndDate = tomorrow.AddDays(1), CalendarId = 1 });
            // The high-priority task is completed, reopened and completed again, switching views
            // in between so that calendar rows are drawn for it in more than one state.
            Run(device, "tap btnAddItem", "type taskInput Buy milk", "tap taskBtn", "tap priority", "tap btnDone",
                "swipe tvTaskName right", "tap calendar", "tap tasks", "swipe tvTaskName right", "tap calendar");

            // Completed, the row got the delete button; reopened, its blank button deletes nothing.
            Assert.Contains("tvTaskName \"Buy milk\"", Run(device, "tap ActionButton", "back", "tap tasks"));

            // The completed high task's row shows tomorrow's event.
            string holiday = Run(device, "swipe tvTaskName right", "tap calendar", "type calendar " + tomorrow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Assert.Contains("ItemTitle \"Holiday\"", holiday);
            // The event is drawn in the row the high task used before, so that row must have
            // dropped its Priority image.
            Assert.DoesNotContain("ImageView Priority", holiday);
            // Tapping the event row's ActionButton must leave the task in place.
            Assert.Contains("tvTaskName \"Buy milk\"", Run(device, "tap ActionButton", "back", "tap tasks"));
        }

        [Fact]
        public void TheWidgetsActionButtonDialsAContactTaskAndItsRemoveButtonRemovesItOnceCompleted()
        {
            using (new ServerScope())
            {
                var device = SignedUpToMain();
                SyncIn(device, new OBVANEX_Task { Text = "Joe", TaskType = (int)ETaskType.Contact, Contact = new OBVANEX_ContactDetails { PhoneNumber = "5551234" } });

                // The widget's red action button on a contact task opens a dial intent with the
                // contact's number.
                Assert.Contains("EXTERNAL android.intent.action.DIAL tel:5551234", device.Execute("widget tap ButtonRedView"));
                // The task is completed and removed through the widget, after which the widget
                // listing must no longer show it.
                Assert.DoesNotContain("RemoubderText \"Joe\"", Run(device, "widget tap EmptyBtnView 2", "widget tap CompleteBtnView", "widget tap RemoveBtn", "widget"));
                // The removed task stays listed under menu_removed, so removing it from the widget
                // moves it there instead of deleting it.
                Assert.Contains("removedTaskTitle \"Joe\"", device.Execute("menu menu_removed"));
            }
        }
    }
}
