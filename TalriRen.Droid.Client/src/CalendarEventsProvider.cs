/*
 * Reads and writes events in the Android calendar content provider and converts them to and from
 * the app's event-instance objects. Reads query the Instances table for a time window and hand
 * each row to ExtractEventFromCursor, which builds the event from that row and then runs two more
 * queries for the event's reminders and attendees. Writes build ContentValues through
 * CreateEventValues, CreateReminderValues and CreateAttendeeValues. AddEvent inserts the event
 * first, because the reminder and attendee rows carry the event id that the insert returns. A
 * recurring series is ended early by adding UNTIL to its rule, and a single occurrence is removed
 * by inserting a cancelled exception row.
 */
namespace TalriRen.Droid.Client {
	public class CalendarEventsProvider : TalriRen.Core.ICalendarEventsProvider {
		/// <summary>
		/// Serves both as the marker searched for when a rule is parsed in ExtractEventFromCursor
		/// and as the prefix of every rule written by CreateEventValues.
		/// </summary>
		private const string FreqConst = "FREQ=";
		private readonly Android.Content.Context context;

		public CalendarEventsProvider(Android.Content.Context context) {
			this.context = context;
		}

		/// <summary>
		///     Gets the calendar event by Instance id.
		/// </summary>
		/// <param name="date">A date that belongs to the instance of the event</param>
		/// <param name="eventId">Id of the event</param>
		/// <returns>
		///     The calendar entry corresponding to the event instance with id <paramref name="eventId" /> or
		///     <code>null</code> if not found
		/// </returns>
		public TalriRen.Core.OBVANEX_EventInstance GetEventInstance(System.DateTime date, long eventId) {
			// Returns null when no instance of the event overlaps the day of date; otherwise
			// returns the first matching instance, with its reminders and attendees filled in.
			Android.Content.ContentResolver cr = this.context.ContentResolver;
			string[] projection = new string[] {
				"event_id",
				"calendar_id",
				"title",
				"begin",
				"end",
				"rrule",
				"allDay",
				"dtstart",
				"dtend",
				"eventLocation",
				"description",
				"eventLocation",
				"calendar_color",
				"calendar_access_level"
			};
			// The Instances URI takes the window start and end in milliseconds as two appended
			// path segments; the provider expands recurring series into one row per occurrence
			// inside that window.
			Android.Net.Uri.Builder builder = Android.Provider.CalendarContract.Instances.ContentUri.BuildUpon();
			string where = "event_id=" + eventId;
			// The window runs from midnight of date to midnight of the next day, so for a date at
			// 14:30 any instance overlapping that whole day matches, not only one running at
			// 14:30.
			Android.Content.ContentUris.AppendId(builder, TalriRen.Droid.Client.DateUtilities.ToUnixTimeInMillis(date.Date));
			Android.Content.ContentUris.AppendId(builder,
				TalriRen.Droid.Client.DateUtilities.ToUnixTimeInMillis(date.Date.AddDays(1)));

			Android.Database.ICursor cursorInstances = cr.Query(builder.Build(), projection, where, null, null);

			// An empty result closes the cursor before returning null, so no cursor is left open
			// on this path.
			if (cursorInstances.Count == 0) {
				cursorInstances.Close();
				return null;
			}

			// Only the first row is used; if the same series occurs twice within the day, the
			// later occurrence is ignored.
			cursorInstances.MoveToFirst();
			// The cursor must already sit on a row, because ExtractEventFromCursor reads the
			// current row without moving it.
			TalriRen.Core.OBVANEX_EventInstance obvanexEvent = ExtractEventFromCursor(cursorInstances, cr);
			cursorInstances.Close();
			return obvanexEvent;
		}

		/// <summary>
		///     Converst UNIX time as returned by calendar instances as local time
		/// </summary>
		/// <param name="unixTime">UNIX time in milliseconds to convert to local time</param>
		/// <returns>Datetime with localtime from UNIX timestamp</returns>
		public static System.DateTime FromUnixTimeAsLocal(long unixTime) {
			// The epoch is built as local midnight rather than UTC, so the UTC-midnight instants
			// that CreateEventValues writes for all-day events come back as the same calendar date
			// in any time zone. For example, 86,400,000 ms yields local midnight one day after the
			// epoch, whatever the device offset.
			var date = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Local);
			return date.AddMilliseconds(unixTime);
		}

		/// <summary>
		/// Reads the current row of cursorInstances without advancing or closing it, and opens and
		/// closes its own reminder and attendee cursors. The row must contain the Instances columns
		/// requested by both callers.
		/// </summary>
		private static TalriRen.Core.OBVANEX_EventInstance ExtractEventFromCursor(Android.Database.ICursor cursorInstances,
			Android.Content.ContentResolver contentResolver) {
			TalriRen.Core.OBVANEX_EventInstance obvanexEvent = new TalriRen.Core.OBVANEX_EventInstance();

			obvanexEvent.EventId = cursorInstances.GetLong(cursorInstances.GetColumnIndex("event_id"));
			obvanexEvent.CalendarId = cursorInstances.GetLong(cursorInstances.GetColumnIndex("calendar_id"));
			// The allDay column holds an integer, and any non-zero value counts as true.
			obvanexEvent.AllDay = System.Convert.ToBoolean(cursorInstances.GetInt(cursorInstances.GetColumnIndex("allDay")));

			// One note is always added, holding the description exactly as read from the row.
			obvanexEvent.Notes.Add(new TalriRen.Data.OBVANEX_Note() {
				NoteText = cursorInstances.GetString(cursorInstances.GetColumnIndex("description"))
			});
			obvanexEvent.Location = cursorInstances.GetString(cursorInstances.GetColumnIndex("eventLocation"));

			obvanexEvent.CalendarColor = cursorInstances.GetInt(cursorInstances.GetColumnIndex("calendar_color"));

			Android.Provider.CalendarAccess accessLevel = (Android.Provider.CalendarAccess)cursorInstances.GetInt(cursorInstances.GetColumnIndex("calendar_access_level"));

			// Only these four access levels make the event read-only; any other level, such as
			// contributor, editor or owner, leaves it writable.
			obvanexEvent.IsReadOnly = accessLevel ==
				Android.Provider.CalendarAccess.AccessRead ||
			    accessLevel == Android.Provider.CalendarAccess.AccessNone ||
				accessLevel == Android.Provider.CalendarAccess.AccessFreebusy ||
				accessLevel ==
				Android
					.
					Provider.CalendarAccess.
					AccessRespond;

			// All-day instants are read as local wall-clock dates to undo the UTC storage used for
			// all-day rows; timed instants go through DateUtilities.FromUnixTime instead.
			if (obvanexEvent.AllDay) {
				obvanexEvent.StartDate = FromUnixTimeAsLocal(cursorInstances.GetLong(cursorInstances.GetColumnIndex("begin")));
				obvanexEvent.EndDate = FromUnixTimeAsLocal(cursorInstances.GetLong(cursorInstances.GetColumnIndex("end")));
			}
			else {
				obvanexEvent.StartDate = TalriRen.Droid.Client.DateUtilities.FromUnixTime(cursorInstances.GetLong(cursorInstances.GetColumnIndex("begin")));
				obvanexEvent.EndDate = TalriRen.Droid.Client.DateUtilities.FromUnixTime(cursorInstances.GetLong(cursorInstances.GetColumnIndex("end")));
			}

			obvanexEvent.Location = cursorInstances.GetString(cursorInstances.GetColumnIndex("eventLocation"));
			obvanexEvent.Text = cursorInstances.GetString(cursorInstances.GetColumnIndex("title"));

			// Only the FREQ value of the rule is kept. For "FREQ=WEEKLY;INTERVAL=2", index points
			// just past "FREQ=", the next ';' ends the value, and rrule becomes "WEEKLY". Without
			// a following ';', the rest of the string is taken. Without FREQ= at all, the whole
			// rule reaches the switch unchanged.
			string rrule = cursorInstances.GetString(cursorInstances.GetColumnIndex("rrule"));
			if (rrule != null) {
				int index = rrule.LastIndexOf(FreqConst, System.StringComparison.Ordinal);
				if (index != -1) {
					index += FreqConst.Length;
					int index2 = rrule.IndexOf(';', index);
					if (index2 != -1) {
						rrule = rrule.Substring(index, index2 - index);
					}
					else {
						rrule = rrule.Substring(index);
					}
				}


				// Only these four frequencies create a recurrence, and only its unit is set. Any
				// other value leaves Reccurence unset, so the event is handled as non-recurring.
				switch (rrule) {
					case "DAILY":
						obvanexEvent.Reccurence = new TalriRen.Data.OBVANEX_Recurrence();
						obvanexEvent.Reccurence.Unit = (int)TalriRen.Utilities.ETaskRecurrenceUnit.Day;
						break;
					case "WEEKLY":
						obvanexEvent.Reccurence = new TalriRen.Data.OBVANEX_Recurrence();
						obvanexEvent.Reccurence.Unit = (int)TalriRen.Utilities.ETaskRecurrenceUnit.Week;
						break;
					case "MONTHLY":
						obvanexEvent.Reccurence = new TalriRen.Data.OBVANEX_Recurrence();
						obvanexEvent.Reccurence.Unit = (int)TalriRen.Utilities.ETaskRecurrenceUnit.Month;
						break;
					case "YEARLY":
						obvanexEvent.Reccurence = new TalriRen.Data.OBVANEX_Recurrence();
						obvanexEvent.Reccurence.Unit = (int)TalriRen.Utilities.ETaskRecurrenceUnit.Year;
						break;
					default:
						break;
				}
			}

			string[] reminderProjection = new string[] {
				"_id",
				"method",
				"minutes"
			};

			// Add a set of reminders
			Android.Database.ICursor reminderCursor = Android.Provider.CalendarContract.Reminders.Query(contentResolver, obvanexEvent.EventId, reminderProjection);
			// Reminders are looked up by event id rather than by instance, so every occurrence of
			// a series gets the same reminders.
			while (reminderCursor.MoveToNext()) {
				// The minutes is the number of minutes before the event that the reminder should fire.
				Android.Provider.RemindersMethod method = (Android.Provider.RemindersMethod)reminderCursor.GetInt(reminderCursor.GetColumnIndex("method"));
				// Only alert and default-method reminders are kept; email, SMS and other methods
				// are skipped.
				if (method == Android.Provider.RemindersMethod.Alert || method == Android.Provider.RemindersMethod.Default) {
					int minutes = reminderCursor.GetInt(reminderCursor.GetColumnIndex("minutes"));
					var remId = reminderCursor.GetLong(reminderCursor.GetColumnIndex("_id"));
					// The provider's offset in minutes is passed on in seconds, so a 15-minute
					// reminder becomes 900.
					TalriRen.Data.CommonDataObjects.OBVANEX_Reminder foundReminder= new TalriRen.Data.CommonDataObjects.OBVANEX_Reminder(remId, obvanexEvent.StartDate, minutes * 60);
					// Reminders on all-day events are marked as not relative.
					if (obvanexEvent.AllDay) {
						foundReminder.IsRelativeReminder = false;
					}
					obvanexEvent.Reminders.Add(foundReminder);
				}
			}

			string[] attendeeProjection = new string[] {
				"_id",
				"attendeeName",
				"attendeeEmail",
				"attendeeRelationship",
				"attendeeStatus"
			};

			// Attendees are also looked up per event id, not per occurrence.
			Android.Database.ICursor attendeeCursor = Android.Provider.CalendarContract.Attendees.Query(contentResolver, obvanexEvent.EventId, attendeeProjection);
			while (attendeeCursor.MoveToNext()) {
				long attendeeId = attendeeCursor.GetLong(attendeeCursor.GetColumnIndex("_id"));
				TalriRen.Data.OBVANEX_Shared share = new TalriRen.Data.OBVANEX_Shared(attendeeId);
				share.Name = attendeeCursor.GetString(attendeeCursor.GetColumnIndex("attendeeName"));
				// The email address serves both as the share identifier and as the email.
				share.ShareID = share.Email = attendeeCursor.GetString(attendeeCursor.GetColumnIndex("attendeeEmail"));
				Android.Provider.CalendarAttendeesStatus status = (Android.Provider.CalendarAttendeesStatus)attendeeCursor.GetInt(attendeeCursor.GetColumnIndex("attendeeStatus"));
				// Provider statuses are stored as the decimal string of the app's status value.
				// Invited and None both become NotStartedYet, and any other status leaves Status
				// unset.
				switch (status) {
					case Android.Provider.CalendarAttendeesStatus.Accepted:
						share.Status = ((int)TalriRen.Utilities.ETaskSharedStatus.AcceptedByUs).ToString("D");
						break;
					case Android.Provider.CalendarAttendeesStatus.Declined:
						share.Status = ((int)TalriRen.Utilities.ETaskSharedStatus.DeclinedByUs).ToString("D");
						break;
					case Android.Provider.CalendarAttendeesStatus.Invited:
						share.Status = ((int)TalriRen.Utilities.ETaskSharedStatus.NotStartedYet).ToString("D");
						break;
					case Android.Provider.CalendarAttendeesStatus.None:
						share.Status = ((int)TalriRen.Utilities.ETaskSharedStatus.NotStartedYet).ToString("D");
						break;
					case Android.Provider.CalendarAttendeesStatus.Tentative:
						share.Status = ((int)TalriRen.Utilities.ETaskSharedStatus.Maybe).ToString("D");
						break;
				}
				obvanexEvent.ShareParticipants.Add(share);
			}

			// Both cursors stay open until both loops have finished and are closed together here.
			reminderCursor.Close();
			attendeeCursor.Close();
			return obvanexEvent;
		}

		/// <summary>
		/// Returns every instance overlapping the window from fromDate to toDate, leaving out
		/// calendars the user has hidden, each wrapped in a calendar item holder.
		/// </summary>
		public System.Collections.Generic.List<TalriRen.Core.OBVANEX_CalendarItemHolder> GetEvents(System.DateTime fromDate, System.DateTime toDate) {
			System.Collections.Generic.List<TalriRen.Core.OBVANEX_CalendarItemHolder> events =
				new System.Collections.Generic.List<TalriRen.Core.OBVANEX_CalendarItemHolder>();

			Android.Content.ContentResolver cr = this.context.ContentResolver;

			string[] projection = new string[] {
				"event_id",
				"calendar_id",
				"title",
				"begin",
				"end",
				"rrule",
				"allDay",
				"dtstart",
				"dtend",
				"eventLocation",
				"description",
				"eventLocation",
				"calendar_color",
				"calendar_access_level"
			};

			Android.Net.Uri.Builder builder =
				Android.Provider.CalendarContract.Instances.ContentUri.BuildUpon();

			// Hidden calendar ids are kept in shared preferences as a JSON list of longs. A saved
			// list of [3,7] produces the filter "calendar_id NOT IN (3,7)".
			var sp = this.context.GetSharedPreferences("Preferences", Android.Content.FileCreationMode.Private);
			var hiddenCalendars = sp.GetString("HiddenCalendarsIds", null);
			var hiddenCalendarsIds = new System.Collections.Generic.List<long>();
			if(hiddenCalendars != null) {
				hiddenCalendarsIds = Newtonsoft.Json.JsonConvert.DeserializeObject
					<System.Collections.Generic.List<long>>(hiddenCalendars);
			}
			// With no saved list, joined is empty and the filter reads "calendar_id NOT IN ()",
			// which SQLite accepts as matching every row.
			var joined = string.Join(",", hiddenCalendarsIds);
			string hiddenCalendarsFilter = string.Format("{0} NOT IN ({1})", "calendar_id", joined );

			Android.Content.ContentUris.AppendId(builder, TalriRen.Droid.Client.DateUtilities.ToUnixTimeInMillis(fromDate));
			Android.Content.ContentUris.AppendId(builder, TalriRen.Droid.Client.DateUtilities.ToUnixTimeInMillis(toDate));
			Android.Database.ICursor eventCursor = cr.Query(builder.Build(), projection, hiddenCalendarsFilter, null, null);

			// The null check is made on every pass, so a null cursor returns an empty list.
			while (eventCursor != null && eventCursor.MoveToNext()) {
				TalriRen.Core.OBVANEX_EventInstance obvanexEvent = ExtractEventFromCursor(eventCursor, cr);

				// All-day events are compared on the local dates they were read as. An all-day
				// event on the day before a window that starts at local midnight ends exactly at
				// fromDate and is dropped.
				if (obvanexEvent.AllDay) {
					if (obvanexEvent.EndDate <= fromDate ||
					    obvanexEvent.StartDate >= toDate) {
						obvanexEvent = null;
					}
				}

				// Any event that only touches the window at an edge, starting exactly at toDate or
				// ending exactly at fromDate, is dropped.
				if (obvanexEvent != null && (obvanexEvent.StartDate == toDate || obvanexEvent.EndDate == fromDate)) {
					obvanexEvent = null;
				}


				if (obvanexEvent != null) {
					events.Add(new TalriRen.Core.OBVANEX_CalendarItemHolder(obvanexEvent, false));
				}

			}

			if (eventCursor != null) {
				eventCursor.Close();
			}

			return events;
		}

		/// <summary>
		/// Builds the Events row written by AddEvent and UpdateEvent. DeleteFutureEventInstances
		/// also calls it, only to obtain the rule string. EndDate must be set, because both
		/// branches below read EndDate.Value.
		/// </summary>
		private static Android.Content.ContentValues CreateEventValues(TalriRen.Core.OBVANEX_EventInstance obvanexEvent) {
			Android.Content.ContentValues event_values = new Android.Content.ContentValues();
			event_values.Put(Android.Provider.CalendarContract.Events.InterfaceConsts.Title, obvanexEvent.Text);
			event_values.Put("calendar_id", obvanexEvent.CalendarId);
			// All-day rows use the UTC zone and timed rows use the device's current zone, which
			// matches how ExtractEventFromCursor reads them back.
			event_values.Put("eventTimezone", obvanexEvent.AllDay ? "UTC" : Android.Text.Format.Time.CurrentTimezone);
			// The flag is stored as 0 or 1.
			event_values.Put("allDay", System.Convert.ToInt16(obvanexEvent.AllDay));
			event_values.Put("eventLocation", obvanexEvent.Location);

			if (obvanexEvent.AllDay) {
				// For all-day events the local date is relabelled as UTC midnight before
				// conversion, so a start at 15:00 local on some day is stored as 00:00 UTC on that
				// same day.
				event_values.Put("dtstart", DateUtilities.ToUnixTimeInMillis(new System.DateTime(obvanexEvent.StartDate.Date.Ticks, System.DateTimeKind.Utc)));
			}
			else {
				event_values.Put("dtstart", DateUtilities.ToUnixTimeInMillis(obvanexEvent.StartDate));
			}

			event_values.Put("eventLocation", obvanexEvent.Location);
			event_values.Put("hasAttendeeData", true);

			// A non-recurring row carries dtend with a null duration and rule; a recurring row
			// carries duration and rrule instead of dtend.
			if (obvanexEvent.Reccurence == null) {
				event_values.PutNull("duration");
				event_values.PutNull("rrule");
				if (obvanexEvent.AllDay) {
					// An all-day end already at midnight is kept as is, while any later time is
					// rounded up to the next midnight, so an end at 10:00 on some day is stored as
					// 00:00 UTC on the following day.
					if(obvanexEvent.EndDate == obvanexEvent.EndDate.Value.Date) {
						event_values.Put("dtend", DateUtilities.ToUnixTimeInMillis(new System.DateTime(obvanexEvent.EndDate.Value.Ticks, System.DateTimeKind.Utc)));
					}
					else {
						event_values.Put("dtend", DateUtilities.ToUnixTimeInMillis(new System.DateTime(obvanexEvent.EndDate.Value.Date.AddDays(1).Ticks, System.DateTimeKind.Utc)));
					}
					
				} else {
					event_values.Put("dtend", DateUtilities.ToUnixTimeInMillis(obvanexEvent.EndDate.Value));
				}
			}
			else {
				event_values.PutNull("dtend");
				// Builds "P" followed by each non-zero day, hour, minute and second part. For
				// example, 1 day 2 hours 30 minutes gives "P1D2H30M", and a zero interval gives
				// just "P".
				var timeSpan = new System.Text.StringBuilder("P");
				var interval = obvanexEvent.EndDate.Value - obvanexEvent.StartDate;
				if (interval.Days > 0) {
					timeSpan.Append(interval.Days + "D");
				}

				if (interval.Hours > 0) {
					timeSpan.Append(interval.Hours + "H");
				}

				if (interval.Minutes > 0) {
					timeSpan.Append(interval.Minutes + "M");
				}

				if (interval.Seconds > 0) {
					timeSpan.Append(interval.Seconds + "S");
				}
				event_values.Put("duration", timeSpan.ToString());

				// Only the frequency is written, so Week gives "FREQ=WEEKLY"; an unknown unit
				// leaves just "FREQ=".
				string rule = FreqConst;
				switch ((TalriRen.Utilities.ETaskRecurrenceUnit)obvanexEvent.Reccurence.Unit) {
					case TalriRen.Utilities.ETaskRecurrenceUnit.Day:
						rule += "DAILY";
						break;
					case TalriRen.Utilities.ETaskRecurrenceUnit.Week:
						rule += "WEEKLY";
						break;
					case TalriRen.Utilities.ETaskRecurrenceUnit.Month:
						rule += "MONTHLY";
						break;
					case TalriRen.Utilities.ETaskRecurrenceUnit.Year:
						rule += "YEARLY";
						break;
					default:
						break;
				}
				event_values.Put("rrule", rule);
			}

			// Only the first note is written as the description; when there are no notes, no
			// description is put.
			if (obvanexEvent.Notes.Count > 0) {
				event_values.Put("description", obvanexEvent.Notes[0].NoteText);
			}

			return event_values;
		}

		private static Android.Content.ContentValues CreateReminderValues(TalriRen.Core.OBVANEX_EventInstance obvanexEvent, TalriRen.Data.CommonDataObjects.OBVANEX_Reminder reminder) {
			var reminder_values = new
				Android.Content.ContentValues();
			reminder_values.Put("event_id", obvanexEvent.EventId);
			// The offset is the event start minus the alert time, so a start at 10:00 with an
			// alert at 09:45 gives 15. The result is rounded to a 16-bit integer, and more than
			// 32,767 minutes throws OverflowException. AlertTime must convert to a non-null date.
			var minutes = System.Convert.ToInt16((obvanexEvent.StartDate - DateUtilities.FromUnixTime(reminder.AlertTime).Value).TotalMinutes);
			reminder_values.Put("minutes", minutes);

			// Method 1 is the provider's alert method, which ExtractEventFromCursor reads back as
			// a kept reminder.
			reminder_values.Put("method", 1);
			return reminder_values;
		}

		/// <summary>
		/// Status must be a decimal integer string such as the ones ExtractEventFromCursor writes;
		/// int.Parse throws on anything else. Its values map onto the provider's none, accepted,
		/// declined and tentative codes, and other statuses leave attendeeStatus unset.
		/// </summary>
		private static Android.Content.ContentValues CreateAttendeeValues(TalriRen.Core.OBVANEX_EventInstance obvanexEvent, TalriRen.Data.OBVANEX_Shared attendee) {
			Android.Content.ContentValues attendee_values = new Android.Content.ContentValues();
			attendee_values.Put("event_id", obvanexEvent.EventId);
			attendee_values.Put("attendeeName", attendee.Name);
			attendee_values.Put("attendeeEmail", attendee.Email);
			attendee_values.Put("attendeeRelationship", 0);
			attendee_values.Put("attendeeType", 0);
			switch ((TalriRen.Utilities.ETaskSharedStatus)System.Int32.Parse(attendee.Status)) {
				case TalriRen.Utilities.ETaskSharedStatus.NotStartedYet:
					attendee_values.Put("attendeeStatus", 0);
					break;
				case TalriRen.Utilities.ETaskSharedStatus.AcceptedByUs:
					attendee_values.Put("attendeeStatus", 1);
					break;
				case TalriRen.Utilities.ETaskSharedStatus.DeclinedByUs:
					attendee_values.Put("attendeeStatus", 2);
					break;
				case TalriRen.Utilities.ETaskSharedStatus.Maybe:
					attendee_values.Put("attendeeStatus", 4);
					break;
				default:
					break;
			}

			return attendee_values;
		}

		/// <summary>
		/// The event is inserted first, and its new id, taken from the last segment of the returned
		/// URI, is stored on the object before CreateReminderValues and CreateAttendeeValues read
		/// it.
		/// </summary>
		public void AddEvent(TalriRen.Core.OBVANEX_EventInstance obvanexEvent) {
			Android.Content.ContentResolver cr = this.context.ContentResolver;
			// Save the event so that it gets an id
			Android.Content.ContentValues event_values = CreateEventValues(obvanexEvent);
			Android.Net.Uri uri = cr.Insert(Android.Provider.CalendarContract.Events.ContentUri, event_values);
			obvanexEvent.EventId = System.Int64.Parse(uri.LastPathSegment);

			if(obvanexEvent.Reminders != null && obvanexEvent.Reminders.Count > 0) {
				foreach(TalriRen.Data.CommonDataObjects.OBVANEX_Reminder reminder in obvanexEvent.Reminders) {
					// Only reminders that are on are written, and each one gets its new row id
					// back in LongId.
					if(reminder.IsOn) {
						Android.Content.ContentValues reminder_values = CreateReminderValues(obvanexEvent, reminder);
						Android.Net.Uri reminder_uri = cr.Insert(Android.Provider.CalendarContract.Reminders.ContentUri, reminder_values);
						reminder.LongId = (long.Parse(reminder_uri.LastPathSegment));
					}
				}
			}

			if (obvanexEvent.ShareParticipants != null && obvanexEvent.ShareParticipants.Count > 0) {
				foreach(var attendee in obvanexEvent.ShareParticipants) {
					var attendee_values = CreateAttendeeValues(obvanexEvent, attendee);
					Android.Net.Uri attendee_uri = cr.Insert(Android.Provider.CalendarContract.Attendees.ContentUri, attendee_values);
					attendee.LongId = (long.Parse(attendee_uri.LastPathSegment));
				}
			}
		}

		/// <summary>
		/// Overwrites the event row by id. Reminders and attendees with a LongId of 0 are treated
		/// as new and inserted, and the rest are updated in place.
		/// </summary>
		public void UpdateEvent(TalriRen.Core.OBVANEX_EventInstance eventInstance) {
			Android.Content.ContentResolver cr = this.context.ContentResolver;
			Android.Net.Uri event_uri = Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Events.ContentUri, eventInstance.EventId);
			Android.Content.ContentValues event_values = CreateEventValues(eventInstance);
			cr.Update(event_uri, event_values, null, null);

			if (eventInstance.Reminders != null && eventInstance.Reminders.Count > 0) {
					eventInstance.Reminders.ForEach((reminder) => {
						// A reminder that was turned off has its provider row deleted by its
						// stored id.
						if(!reminder.IsOn) {
							cr.Delete(Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Reminders.ContentUri, reminder.LongId), null, null);
						} else {
							Android.Net.Uri reminder_uri =
								Android.Content.ContentUris.WithAppendedId(
									Android.Provider.CalendarContract.Reminders.ContentUri,
									reminder.LongId);
							Android.Content.ContentValues reminder_values =
								TalriRen.Droid.Client.CalendarEventsProvider.CreateReminderValues(
									eventInstance, reminder);
							if (reminder.LongId != 0) {
								cr.Update(reminder_uri, reminder_values, null, null);
							}
							else {
								Android.Net.Uri newUri = cr.Insert(Android.Provider.CalendarContract.Reminders.ContentUri, reminder_values);
								reminder.LongId = (long.Parse(newUri.LastPathSegment));
							}
						}
					});
			}

			if (eventInstance.ShareParticipants != null && eventInstance.ShareParticipants.Count > 0) {
				foreach(var attendee in eventInstance.ShareParticipants) {
					Android.Net.Uri attendee_uri = Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Attendees.ContentUri, attendee.ID);
					var attendee_values = CreateAttendeeValues(eventInstance, attendee);
					if (attendee.LongId != 0) {
						cr.Update(attendee_uri, attendee_values, null, null);
					}
					else {
						Android.Net.Uri newAttendee = cr.Insert(Android.Provider.CalendarContract.Attendees.ContentUri, attendee_values);
						attendee.LongId = (long.Parse(newAttendee.LastPathSegment));
					}
				}
			}
		}

		/// <summary>
		/// Accepts only recurring events and rewrites just the rule, so occurrences from date
		/// onward disappear while earlier ones stay.
		/// </summary>
		public void DeleteFutureEventInstances(TalriRen.Core.OBVANEX_EventInstance eventInstance, System.DateTime date) {
			if (eventInstance.Reccurence == null) {
				throw new System.ArgumentException("event is not recurring");
			}

			Android.Content.ContentResolver cr = this.context.ContentResolver;
			Android.Net.Uri event_uri = Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Events.ContentUri, eventInstance.EventId);
			var event_values = CreateEventValues(eventInstance);
			var updatedValues = new Android.Content.ContentValues();

			// Update the rule for the instance
			string rrule = event_values.GetAsString("rrule");
			// UNTIL is inclusive, so it is the UTC instant one second before the chosen occurrence;
			// an all-day series, whose occurrences lie at 00:00 UTC, ends on the day before.
			var until = eventInstance.AllDay ? date.Date.AddSeconds(-1) : date.ToUniversalTime().AddSeconds(-1);
			// Appends the limit to a rule rebuilt from the recurrence unit. For a timed event at
			// 10:00 local in UTC+2, until becomes 07:59:59 UTC and the rule ends with ";UNTIL="
			// and the date followed by "T075959Z".
			rrule += ";UNTIL=" + until.ToString("yyyyMMdd'T'HHmmss'Z'", System.Globalization.CultureInfo.InvariantCulture);
			updatedValues.Put("rrule", rrule);
			cr.Update(event_uri, updatedValues, null, null);
		}

		/// <summary>
		/// Hides one occurrence by inserting an exception row for the series, keyed by the
		/// occurrence's original start in milliseconds, with status 2, the provider's cancelled
		/// status.
		/// </summary>
		public void DeleteEventInstance(TalriRen.Core.OBVANEX_EventInstance obvanexEventInstance) {
			if (obvanexEventInstance.Reccurence == null) {
				throw new System.ArgumentException("Event must be recurring", "obvanexEventInstance");
			}

			Android.Content.ContentResolver cr = this.context.ContentResolver;
			Android.Net.Uri uri = Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Events.ContentExceptionUri, obvanexEventInstance.EventId);
			var values = new Android.Content.ContentValues();
			values.Put("originalInstanceTime", DateUtilities.ToUnixTimeInMillis(obvanexEventInstance.StartDate));
			values.Put("eventStatus", 2);
			var updated = cr.Insert(uri, values);
			System.Console.WriteLine(updated);
		}

		/// <summary>
		/// Deleting the event row by id removes the whole event, including every occurrence of a
		/// series.
		/// </summary>
		public void DeleteEvent(TalriRen.Core.OBVANEX_EventInstance eventInstance) {
			Android.Content.ContentResolver cr = this.context.ContentResolver;
			Android.Net.Uri eventUri = Android.Content.ContentUris.WithAppendedId(Android.Provider.CalendarContract.Events.ContentUri, eventInstance.EventId);
			cr.Delete(eventUri, null, null);
		}

		/// <summary>
		///     Gets the list of calendars available on android
		/// </summary>
		/// <returns>The list of calendars available on android</returns>
		public System.Collections.Generic.List<TalriRen.Core.CalendarEntity> GetCalendars() {
			System.Collections.Generic.List<TalriRen.Core.CalendarEntity> calendars = new
				System.Collections.Generic.List<TalriRen.Core.CalendarEntity>();
			Android.Content.ContentResolver cr = this.context.ContentResolver;
			string[] projection = new string[] {
				"_id",
				"calendar_displayName",
				"account_name",
				"account_type",
				"calendar_color",
				"calendar_access_level",
				"visible"
			};

			// With no selection, every calendar is returned, hidden ones included; the visible
			// flag is read from its 0 or 1 value.
			Android.Database.ICursor cursorCalendars = cr.Query(Android.Provider.CalendarContract.Calendars.ContentUri, projection, null, null, null);
			while (cursorCalendars.MoveToNext()) {
				TalriRen.Core.CalendarEntity calendarEntity =
					new TalriRen.Core.CalendarEntity() {
						ID = cursorCalendars.GetLong(cursorCalendars.GetColumnIndex("_id")),
						DisplayName = cursorCalendars.GetString(cursorCalendars.GetColumnIndex("calendar_displayName")),
						AccountName = cursorCalendars.GetString(cursorCalendars.GetColumnIndex("account_name")),
						AccountType = cursorCalendars.GetString(cursorCalendars.GetColumnIndex("account_type")),
						Color = new Android.Graphics.Color(cursorCalendars.GetInt(cursorCalendars.GetColumnIndex("calendar_color"))),
						AccessLevel = cursorCalendars.GetInt(cursorCalendars.GetColumnIndex("calendar_access_level")),
						IsVisible = System.Convert.ToBoolean(cursorCalendars.GetInt(cursorCalendars.GetColumnIndex("visible")))
					};
				calendars.Add(calendarEntity);
			}

			return calendars;
		}
	}
}
