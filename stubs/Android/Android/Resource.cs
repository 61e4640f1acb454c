// Stand-in for Mono.Android's root Android namespace: the framework resource ids (android.R) the app and the
// stand-in use, with the values real Android gives them, and Android.Manifest's permission names.
namespace Android
{
    /// <summary>
    /// Only the framework ids listed here exist. Mono.Android's Android.Resource has a constant for
    /// every android.R resource, so code that names any other id will not build against this stub.
    /// </summary>
    public sealed class Resource
    {
        Resource()
        {
        }

        public sealed class Animation
        {
            public const int FadeIn = 17432576;
            public const int FadeOut = 17432577;
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }

        public sealed class Attribute
        {
            public const int SelectableItemBackground = 16843534;
        }

        public sealed class Color
        {
            public const int Black = 17170444;
            public const int Transparent = 17170445;
            public const int White = 17170443;
            public const int DarkerGray = 17170432;
        }

        public sealed class Drawable
        {
            public const int IcDialogAlert = 17301543;
            public const int IcDialogInfo = 17301659;
            public const int IcMenuAdd = 17301555;
            public const int IcMenuDelete = 17301564;
        }

        public sealed class Id
        {
            public const int Background = 16908288;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Checkbox = 16908289;
            public const int Content = 16908290;
            public const int Edit = 16908291;
            public const int Empty = 16908292;
            public const int Home = 16908332;
            public const int Icon = 16908294;
            public const int List = 16908298;
            public const int Message = 16908299;
            public const int Progress = 16908301;
            public const int Summary = 16908304;
            public const int TabHost = 16908306;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int Title = 16908310;
        }

        public sealed class Integer
        {
            public const int ConfigShortAnimTime = 17694720;
            public const int ConfigMediumAnimTime = 17694721;
            public const int ConfigLongAnimTime = 17694722;
        }

        public sealed class Layout
        {
            public const int ActivityListItem = 17367040;
            public const int SimpleExpandableListItem1 = 17367046;
            public const int SimpleExpandableListItem2 = 17367047;
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleListItemChecked = 17367045;
            public const int SimpleListItemMultipleChoice = 17367056;
            public const int SimpleListItemSingleChoice = 17367055;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleDropDownItem1Line = 17367050;
            public const int SelectDialogItem = 17367057;
        }

        public sealed class String
        {
            public const int Cancel = 17039360;
            public const int Copy = 17039361;
            public const int No = 17039369;
            public const int Ok = 17039370;
            public const int Yes = 17039379;
        }

        public sealed class Style
        {
            public const int Theme = 16973829;
            public const int ThemeDialog = 16973835;
            public const int ThemeHoloLight = 16973934;
            public const int ThemeHoloLightDialog = 16973935;
            public const int ThemeTranslucentNoTitleBar = 16973841;
        }
    }

    public sealed class Manifest
    {
        Manifest()
        {
        }

        /// <summary>
        /// Only these permission names are defined. Mono.Android's Android.Manifest.Permission has
        /// a constant for every platform permission.
        /// </summary>
        public sealed class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string GetAccounts = "android.permission.GET_ACCOUNTS";
            public const string Internet = "android.permission.INTERNET";
            public const string ReadCalendar = "android.permission.READ_CALENDAR";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string Vibrate = "android.permission.VIBRATE";
            public const string WakeLock = "android.permission.WAKE_LOCK";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
