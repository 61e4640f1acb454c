/*
 * Collects shared constants: intent extra keys, font names, tag strings, animation times, and
 * activity request and result codes. Writers and readers of a value must use the same constant.
 * The string value, not the field name, is what has to match.
 */
using System;

namespace TalriRen.Droid.Client
{
    public enum AgendaType
    {
        /// <summary>
        /// Tomorrow takes the implicit next value, 1, so code that stores this enum as an int maps
        /// 0 and 1 back to these members.
        /// </summary>
        Today = 0,
        Tomorrow,
    }

    public static class Extras
    {
        /// <summary>
        /// Shared prefix for many keys below, while the rest are bare names. Changing it changes
        /// every prefixed key at once.
        /// </summary>
        const string PackageName = "me.valtebex.www.";

        /// <summary>
        /// Some identifiers differ from their values, for example RepeatUnit holds "RepeatInterval"
        /// and ShowToast ends in "ShowVideo". Search by value when tracing where a key is written
        /// or read.
        /// </summary>
        public const string
            Year = "year",
            ProviderType = "ProviderType",
            Logout = "Logout",
            Month = "month",
            Day = "day",
            SnoozeTime = "SnoozeTime",
            TaskId = "TaskId",
            ReminderId = "ReminderId",
            InitialExtras = "InitialExtras",
            TaskIndex = "TaskIndex",
            RepeatUnit = "RepeatInterval",
            AlarmDate = "AlarmDate",
            TaskObj = "TaskObj",
            RelativeTimeSpan = "RelativeTimeSpan",
            TaskInstanceEndDate = "TaskEndDate",
            RepeatSettings = "RepeatSettings",
            ThirdPartyId = "thirdPartyId",
            FirstUseDate = "isFirstInit",
            SubAccount = "SubAccount",
            DoNotOverrideTransition = "DoNotOverrideTransition",
            Title = "Title",
            Message = "Message",
            RelativeReminder = "RelativeReminder",
            AppUses = "AppUses",
            SignificantEventsCount = "SignificantEventsCount",
            WasRateDisplayed = "WasRateDisplayed",
            DateRateLaterPressed = "DateRateLaterPressed",
            Exit = PackageName + "Exit",
            UserInterfaceLanguage = "UserInterfaceLanguage",
            HitAction = PackageName + "Action",
            Attempts = PackageName + "Attempts",
            WidgetRowClickPos = PackageName + "WidgetRowClickPos",
            TaskType = PackageName + "TaskType",
            AddTaskClicked = "AddTaskClicked",
            MissedContactDetails = PackageName + "MissedContactDetails",
            MissedContactNumber = PackageName + "MissedContactNumber",
            MissedCallNoUI = PackageName + "MissedCallNoUI",
            PossibleMissedCallFlag = PackageName + "PossibleMissedCallFlag",
            WeatherAlertDate = PackageName + "WeatherAlertDate",
            AgendaType = PackageName + "AgendaType",
            ShareNotificationCount = PackageName + "ShareNotificationCount",
            ViewCoords = PackageName + "coords",
            ItemType = PackageName + "ItemType",
            Item = PackageName + "Item",
            HiddenCalendarsIds = "HiddenCalendarsIds",
            DefaultCalendarId = "DefaultCalendarId",
            MissedCallTimeStamp = PackageName + "MissedCallTimeStamp",
            SelectedDate = PackageName + "SelectedDate",
            ItemDateTime = PackageName + "EventDateTime",
            EventStartDate = PackageName + "EventStartDate",
            EventEndDate = PackageName + "EventEndDate",
            EventId = PackageName + "EventId",
            TaskLabel = PackageName + "TaskLabel",
            IsTask = PackageName + "IsTask",
            IsSettings = PackageName + "IsSettings",
            IsCalendarView = PackageName + "IsCalendarView",
            ShowToast = PackageName + "ShowVideo",
            Origin = "origin";
    }

    public static class Fonts
    {
        /// <summary>
        /// Values are font file names including extensions and spaces, and they must match the
        /// files exactly.
        /// </summary>
        public const string 
            VolkswagenRegular = "Volkswagen Regular.ttf",
            VolkswagenBold = "Volkswagen Bold.ttf",
            Calibri = "calibri.otf";
    }

    static class Tags
    {
        /// <summary>
        /// Each value equals its field name, so keeping field names distinct keeps the tags
        /// distinct.
        /// </summary>
        public const string NotesFragment = "NotesFragment";
        public const string LabelsFrag = "LabelsFrag";
        public const string BirthdaysFrag = "BirthdaysFrag";

        public const string TodayWeather = "TodayWeather";
        public const string TomorrowWeather = "TomorrowWeather";
        public const string TodayTemp = "TodayTemp";
        public const string TomorrowTemp = "TomorrowTemp";
    }

    static class Values
    {
        /// <summary>
        /// Both durations are 300, so the create and close animations run equally long.
        /// </summary>
        public const int CreateNewTaskAnimTime = 300;
        public const int CloseTaskEditAnimTime = 300;
        /// <summary>
        /// A string key kept among the timing values, and unlike them it is not a duration.
        /// </summary>
        public const string FirstTimeDelete = "FirstTimeDelete";
    }
}

namespace TalriRen.Droid.Client.Constants
{
    /// <summary>
    /// Codes run from 10001 to 10017 with no repeats, which lets a result handler tell the requests
    /// apart. New codes need an unused number at or below 65535, the limit the support library puts
    /// on requests started from fragments.
    /// </summary>
    static class RequestCodes
    {
        public const int SetTime = 10001;
        public const int SetDate = 10002;
        public const int SnoozeActivity = 10003;
        public const int ServerCodeResolution = 10004;
        public const int GooglePlusResolution = 10005;
        public const int MyLinksSocialNetworks = 10006;
        public const int ClientTokenResolution = 10007;
        public const int LogIn = 10008;
        public const int GetAccount = 10009;
        public const int ShareGooglePlus = 10010;
        public const int EnterPasscode = 10011;
        public const int StaticReminder = 10012;
        public const int RelativeReminder = 10013;
        public const int EditItem = 10014;
        public const int AddItem = 10015;
        public const int DefaultEventReminder = 10016;
        public const int Settings = 10017;
    }

    static class ResultCodes
    {
        /// <summary>
        /// These start at 2, above Android's built-in result codes (OK -1, cancelled 0, first user
        /// 1), so they are never mistaken for a plain OK or cancel.
        /// </summary>
        public const int ClearReminder = 2;
        public const int Clear = 3;
        public const int TaskRabbitConnected = 4;
        public const int Restart = 5;
    }
}
