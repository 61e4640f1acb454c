#pragma warning disable 1591

namespace TalriRen.Droid.Client {
    
    
    public partial class Resource {
        
        public partial class String {
            
            // aapt resource value: 2131230804
            public const int ApplicationName = 2131230804;
            
            // aapt resource value: 2131230808
            public const int Done = 2131230808;
            
            // aapt resource value: 2131230861
            public const int Errand = 2131230861;
            
            // aapt resource value: 2131230959
            public const int Event = 2131230959;
            
            // aapt resource value: 2131230803
            public const int Hello = 2131230803;
            
            // aapt resource value: 2131230879
            public const int LockScreen_PasscodeStepI = 2131230879;
            
            // aapt resource value: 2131230880
            public const int LockScreen_PasscodeStepII = 2131230880;
            
            // aapt resource value: 2131230860
            public const int Task = 2131230860;
            
            // aapt resource value: 2131230961
            public const int Vernacular_P0_1230125day40s41 = 2131230961;
            
            // aapt resource value: 2131230962
            public const int Vernacular_P0_1230125daysago = 2131230962;
            
            // aapt resource value: 2131230963
            public const int Vernacular_P0_1230125hour40s41 = 2131230963;
            
            // aapt resource value: 2131230964
            public const int Vernacular_P0_1230125hoursago = 2131230964;
            
            // aapt resource value: 2131230965
            public const int Vernacular_P0_1230125minute40s41 = 2131230965;
            
            // aapt resource value: 2131230966
            public const int Vernacular_P0_1230125minutesago = 2131230966;
            
            // aapt resource value: 2131230967
            public const int Vernacular_P0_1230125taskshavebeensharedwithyou = 2131230967;
            
            // aapt resource value: 2131230969
            public const int Vernacular_P0_15Minutes = 2131230969;
            
            // aapt resource value: 2131230970
            public const int Vernacular_P0_15minutesbefore = 2131230970;
            
            // aapt resource value: 2131230971
            public const int Vernacular_P0_176C = 2131230971;
            
            // aapt resource value: 2131230972
            public const int Vernacular_P0_176F = 2131230972;
            
            // aapt resource value: 2131230973
            public const int Vernacular_P0_1Day = 2131230973;
            
            // aapt resource value: 2131230977
            public const int Vernacular_P0_1Hour = 2131230977;
            
            // aapt resource value: 2131230974
            public const int Vernacular_P0_1daybefore = 2131230974;
            
            // aapt resource value: 2131230975
            public const int Vernacular_P0_1event = 2131230975;
            
            // aapt resource value: 2131230978
            public const int Vernacular_P0_1hourbefore = 2131230978;
            
            // aapt resource value: 2131230979
            public const int Vernacular_P0_1task = 2131230979;
            
            // aapt resource value: 2131230981
            public const int Vernacular_P0_24me45Updatingtasks = 2131230981;
            
            // aapt resource value: 2131230982
            public const int Vernacular_P0_24meaddsa39Do39buttonnexttospecifictasksidentifiedaserrands46Clickonthatbuttontohireaprofessionaltorunyourerrand = 2131230982;
            
            // aapt resource value: 2131230983
            public const int Vernacular_P0_24mecurrentlydoesn39tsupportopeningphotossharedfromanotherdevice = 2131230983;
            
            // aapt resource value: 2131230984
            public const int Vernacular_P0_24meusesMintBillstopoweritsProvidersandFinancialslinks46Onceyoulinkyouraccounts4424memakessuretosendupdatesaboutthestatusofrelatedbills46SomeoftheseupdatesaresentdirectlyfromMintBills46 = 2131230984;
            
            // aapt resource value: 2131230985
            public const int Vernacular_P0_2Days = 2131230985;
            
            // aapt resource value: 2131230987
            public const int Vernacular_P0_2Hours = 2131230987;
            
            // aapt resource value: 2131230986
            public const int Vernacular_P0_2daysbefore = 2131230986;
            
            // aapt resource value: 2131230988
            public const int Vernacular_P0_2hoursbefore = 2131230988;
            
            // aapt resource value: 2131230989
            public const int Vernacular_P0_30Minutes = 2131230989;
            
            // aapt resource value: 2131230990
            public const int Vernacular_P0_30minutesbefore = 2131230990;
            
            // aapt resource value: 2131230991
            public const int Vernacular_P0_5Minutes = 2131230991;
            
            // aapt resource value: 2131230992
            public const int Vernacular_P0_5minutesbefore = 2131230992;
            
            // aapt resource value: 2131230993
            public const int Vernacular_P0_AboutLinkingAccounts = 2131230993;
            
            // aapt resource value: 2131230994
            public const int Vernacular_P0_Accepted = 2131230994;
            
            // aapt resource value: 2131230995
            public const int Vernacular_P0_AccountAlreadyExists = 2131230995;
            
            // aapt resource value: 2131230996
            public const int Vernacular_P0_AccountName = 2131230996;
            
            // aapt resource value: 2131230997
            public const int Vernacular_P0_Accountstatus = 2131230997;
            
            // aapt resource value: 2131230998
            public const int Vernacular_P0_Add = 2131230998;
            
            // aapt resource value: 2131231004
            public const int Vernacular_P0_AddNew = 2131231004;
            
            // aapt resource value: 2131231005
            public const int Vernacular_P0_AddNewFinancials = 2131231005;
            
            // aapt resource value: 2131231006
            public const int Vernacular_P0_AddNewServiceProviders = 2131231006;
            
            // aapt resource value: 2131230999
            public const int Vernacular_P0_Addanewlabel = 2131230999;
            
            // aapt resource value: 2131231000
            public const int Vernacular_P0_Addanewnote = 2131231000;
            
            // aapt resource value: 2131231001
            public const int Vernacular_P0_Addanewtask = 2131231001;
            
            // aapt resource value: 2131231002
            public const int Vernacular_P0_Additionalverificationrequired58 = 2131231002;
            
            // aapt resource value: 2131231003
            public const int Vernacular_P0_Addlink = 2131231003;
            
            // aapt resource value: 2131231007
            public const int Vernacular_P0_Addtask = 2131231007;
            
            // aapt resource value: 2131231008
            public const int Vernacular_P0_Addtaskautomatically = 2131231008;
            
            // aapt resource value: 2131231009
            public const int Vernacular_P0_AllDay = 2131231009;
            
            // aapt resource value: 2131231010
            public const int Vernacular_P0_Allevents = 2131231010;
            
            // aapt resource value: 2131231012
            public const int Vernacular_P0_Anunexpectederrorhasoccurred46Pleasetryagain46 = 2131231012;
            
            // aapt resource value: 2131231013
            public const int Vernacular_P0_Apples = 2131231013;
            
            // aapt resource value: 2131231014
            public const int Vernacular_P0_Appversion58 = 2131231014;
            
            // aapt resource value: 2131231015
            public const int Vernacular_P0_AreYouSure63 = 2131231015;
            
            // aapt resource value: 2131231016
            public const int Vernacular_P0_Areyousureyouwanttologoutfrom1230125 = 2131231016;
            
            // aapt resource value: 2131231017
            public const int Vernacular_P0_Attention33 = 2131231017;
            
            // aapt resource value: 2131231018
            public const int Vernacular_P0_Awesome = 2131231018;
            
            // aapt resource value: 2131231019
            public const int Vernacular_P0_BacktoLogIn = 2131231019;
            
            // aapt resource value: 2131231020
            public const int Vernacular_P0_Bananas = 2131231020;
            
            // aapt resource value: 2131231022
            public const int Vernacular_P0_Bill = 2131231022;
            
            // aapt resource value: 2131231023
            public const int Vernacular_P0_Bill39sdueday40145284158 = 2131231023;
            
            // aapt resource value: 2131231024
            public const int Vernacular_P0_Birthday = 2131231024;
            
            // aapt resource value: 2131231025
            public const int Vernacular_P0_Birthdays = 2131231025;
            
            // aapt resource value: 2131231026
            public const int Vernacular_P0_Byclickingthebuttonabove44youagreetoourTermsofServiceandPrivacyPolicy = 2131231026;
            
            // aapt resource value: 2131231027
            public const int Vernacular_P0_Calendars = 2131231027;
            
            // aapt resource value: 2131231028
            public const int Vernacular_P0_Call = 2131231028;
            
            // aapt resource value: 2131231029
            public const int Vernacular_P0_Call1230125 = 2131231029;
            
            // aapt resource value: 2131231030
            public const int Vernacular_P0_Cancel = 2131231030;
            
            // aapt resource value: 2131231031
            public const int Vernacular_P0_CannotPostMessage = 2131231031;
            
            // aapt resource value: 2131231032
            public const int Vernacular_P0_Chanceof1230125tomorrow = 2131231032;
            
            // aapt resource value: 2131231033
            public const int Vernacular_P0_Clear = 2131231033;
            
            // aapt resource value: 2131231034
            public const int Vernacular_P0_ClearAllRemovedTasks63 = 2131231034;
            
            // aapt resource value: 2131231036
            public const int Vernacular_P0_Clicktoset = 2131231036;
            
            // aapt resource value: 2131231037
            public const int Vernacular_P0_Close = 2131231037;
            
            // aapt resource value: 2131231038
            public const int Vernacular_P0_CloseContactsList = 2131231038;
            
            // aapt resource value: 2131231039
            public const int Vernacular_P0_Complete = 2131231039;
            
            // aapt resource value: 2131231040
            public const int Vernacular_P0_ConfirmLogout = 2131231040;
            
            // aapt resource value: 2131231041
            public const int Vernacular_P0_Confirmyourpasscode = 2131231041;
            
            // aapt resource value: 2131231042
            public const int Vernacular_P0_Connect = 2131231042;
            
            // aapt resource value: 2131231043
            public const int Vernacular_P0_ConnectingtoGoogle4346PleaseWait = 2131231043;
            
            // aapt resource value: 2131231044
            public const int Vernacular_P0_Continue = 2131231044;
            
            // aapt resource value: 2131231045
            public const int Vernacular_P0_Couldn39tproceed46PleaseConnecttoaNetworkandtryagain = 2131231045;
            
            // aapt resource value: 2131231046
            public const int Vernacular_P0_CouldnotconnecttoGoogle43 = 2131231046;
            
            // aapt resource value: 2131231047
            public const int Vernacular_P0_CouldnotconnecttoMintBills = 2131231047;
            
            // aapt resource value: 2131231048
            public const int Vernacular_P0_CouldnotlinkyouraccounttoGoogle43 = 2131231048;
            
            // aapt resource value: 2131231049
            public const int Vernacular_P0_CreateNew = 2131231049;
            
            // aapt resource value: 2131231050
            public const int Vernacular_P0_Createtask63 = 2131231050;
            
            // aapt resource value: 2131231051
            public const int Vernacular_P0_Daily = 2131231051;
            
            // aapt resource value: 2131231052
            public const int Vernacular_P0_Dailyagenda = 2131231052;
            
            // aapt resource value: 2131231053
            public const int Vernacular_P0_Date58 = 2131231053;
            
            // aapt resource value: 2131231054
            public const int Vernacular_P0_DateRequired = 2131231054;
            
            // aapt resource value: 2131231055
            public const int Vernacular_P0_Day = 2131231055;
            
            // aapt resource value: 2131231056
            public const int Vernacular_P0_Days = 2131231056;
            
            // aapt resource value: 2131231057
            public const int Vernacular_P0_Declined = 2131231057;
            
            // aapt resource value: 2131231058
            public const int Vernacular_P0_Default = 2131231058;
            
            // aapt resource value: 2131231059
            public const int Vernacular_P0_DefaultReminder58 = 2131231059;
            
            // aapt resource value: 2131231060
            public const int Vernacular_P0_DefaultReminderSound = 2131231060;
            
            // aapt resource value: 2131231062
            public const int Vernacular_P0_DeleteRecurringEvent63 = 2131231062;
            
            // aapt resource value: 2131231061
            public const int Vernacular_P0_Deleted = 2131231061;
            
            // aapt resource value: 2131231063
            public const int Vernacular_P0_Describetheproblemyouhaveexperienced58 = 2131231063;
            
            // aapt resource value: 2131231064
            public const int Vernacular_P0_Dismiss = 2131231064;
            
            // aapt resource value: 2131231065
            public const int Vernacular_P0_Do = 2131231065;
            
            // aapt resource value: 2131231066
            public const int Vernacular_P0_Done = 2131231066;
            
            // aapt resource value: 2131231067
            public const int Vernacular_P0_Done33Wehavesentinstructionstoyouremailaddressonhowtoresetyour24mepassword46 = 2131231067;
            
            // aapt resource value: 2131231068
            public const int Vernacular_P0_Donothing = 2131231068;
            
            // aapt resource value: 2131231069
            public const int Vernacular_P0_Draggingisnotyetsupportedinlabelview = 2131231069;
            
            // aapt resource value: 2131231070
            public const int Vernacular_P0_DueDateRequired = 2131231070;
            
            // aapt resource value: 2131231071
            public const int Vernacular_P0_Duedaymustbebetween14528 = 2131231071;
            
            // aapt resource value: 2131231082
            public const int Vernacular_P0_ENTERYOURACCOUNTINFORMATION = 2131231082;
            
            // aapt resource value: 2131231072
            public const int Vernacular_P0_EditingRecurringTasks = 2131231072;
            
            // aapt resource value: 2131231073
            public const int Vernacular_P0_Editthenote = 2131231073;
            
            // aapt resource value: 2131231074
            public const int Vernacular_P0_Email = 2131231074;
            
            // aapt resource value: 2131231075
            public const int Vernacular_P0_Email58 = 2131231075;
            
            // aapt resource value: 2131231076
            public const int Vernacular_P0_Ends = 2131231076;
            
            // aapt resource value: 2131231079
            public const int Vernacular_P0_EnterLocation = 2131231079;
            
            // aapt resource value: 2131231077
            public const int Vernacular_P0_Entercontactnameoremail8230 = 2131231077;
            
            // aapt resource value: 2131231078
            public const int Vernacular_P0_EnteremailfornewMintBillsaccount = 2131231078;
            
            // aapt resource value: 2131231080
            public const int Vernacular_P0_Enterpasswordforexistingaccount = 2131231080;
            
            // aapt resource value: 2131231081
            public const int Vernacular_P0_Entertheemailaddressusedonyour24meaccount46we39llsendyouanemailwithinstructionsaboutyourpassword46 = 2131231081;
            
            // aapt resource value: 2131231083
            public const int Vernacular_P0_Enteryourpasscode = 2131231083;
            
            // aapt resource value: 2131231084
            public const int Vernacular_P0_Errand = 2131231084;
            
            // aapt resource value: 2131231085
            public const int Vernacular_P0_Error = 2131231085;
            
            // aapt resource value: 2131231086
            public const int Vernacular_P0_ErrorListingAccounts = 2131231086;
            
            // aapt resource value: 2131231087
            public const int Vernacular_P0_Event = 2131231087;
            
            // aapt resource value: 2131231088
            public const int Vernacular_P0_EventReminders = 2131231088;
            
            // aapt resource value: 2131231089
            public const int Vernacular_P0_ExistingMintBillsAccount = 2131231089;
            
            // aapt resource value: 2131231090
            public const int Vernacular_P0_Facebook = 2131231090;
            
            // aapt resource value: 2131231091
            public const int Vernacular_P0_Facebookdidn8217tprovideyouremailaddresswhichisrequiredforsigningin46 = 2131231091;
            
            // aapt resource value: 2131231092
            public const int Vernacular_P0_Feedback = 2131231092;
            
            // aapt resource value: 2131231093
            public const int Vernacular_P0_FirstDayOfWeek = 2131231093;
            
            // aapt resource value: 2131231094
            public const int Vernacular_P0_FirstName58 = 2131231094;
            
            // aapt resource value: 2131231096
            public const int Vernacular_P0_Forgotyourpassword63 = 2131231096;
            
            // aapt resource value: 2131231097
            public const int Vernacular_P0_GetDirections = 2131231097;
            
            // aapt resource value: 2131231098
            public const int Vernacular_P0_Getreadyfortoday = 2131231098;
            
            // aapt resource value: 2131231099
            public const int Vernacular_P0_Gift = 2131231099;
            
            // aapt resource value: 2131231100
            public const int Vernacular_P0_Go = 2131231100;
            
            // aapt resource value: 2131231101
            public const int Vernacular_P0_Google43 = 2131231101;
            
            // aapt resource value: 2131231102
            public const int Vernacular_P0_Groceries46Tap38gotoNotes = 2131231102;
            
            // aapt resource value: 2131231103
            public const int Vernacular_P0_Groupby = 2131231103;
            
            // aapt resource value: 2131231104
            public const int Vernacular_P0_Guest = 2131231104;
            
            // aapt resource value: 2131231105
            public const int Vernacular_P0_HappyBirthday12301251231125Hopeyouhaveagoodone464646 = 2131231105;
            
            // aapt resource value: 2131231106
            public const int Vernacular_P0_Haveanaccount63 = 2131231106;
            
            // aapt resource value: 2131231107
            public const int Vernacular_P0_Headsupfortomorrow = 2131231107;
            
            // aapt resource value: 2131231108
            public const int Vernacular_P0_Hi44I39vestartedusingagreatappcalled24meonmyphone46Itautomatesmycalendarandtasks46Iwasthinkingaboutyouandthoughtyouwouldenjoyanappthathelpsautomaticallyorganizethedayandprepareforwhat8217snext461230125Checkitout45http584747bit46ly471fK8sxV12301251231125 = 2131231108;
            
            // aapt resource value: 2131231109
            public const int Vernacular_P0_High = 2131231109;
            
            // aapt resource value: 2131231110
            public const int Vernacular_P0_Hour = 2131231110;
            
            // aapt resource value: 2131231111
            public const int Vernacular_P0_Hours = 2131231111;
            
            // aapt resource value: 2131231112
            public const int Vernacular_P0_Household = 2131231112;
            
            // aapt resource value: 2131231113
            public const int Vernacular_P0_I39vedownloaded24meandit39sreallycool33Helpsmemanagemyday46Checkitout45www46valtebex46me = 2131231113;
            
            // aapt resource value: 2131231114
            public const int Vernacular_P0_Ihaveabugtoreport = 2131231114;
            
            // aapt resource value: 2131231115
            public const int Vernacular_P0_Ihaveagreatsuggestion = 2131231115;
            
            // aapt resource value: 2131231116
            public const int Vernacular_P0_Ihaveasuggestiontomake58 = 2131231116;
            
            // aapt resource value: 2131231117
            public const int Vernacular_P0_In1230125days = 2131231117;
            
            // aapt resource value: 2131231118
            public const int Vernacular_P0_In1230125hours = 2131231118;
            
            // aapt resource value: 2131231119
            public const int Vernacular_P0_In1230125minutes = 2131231119;
            
            // aapt resource value: 2131231120
            public const int Vernacular_P0_Instance = 2131231120;
            
            // aapt resource value: 2131231121
            public const int Vernacular_P0_Internetconnectionrequired = 2131231121;
            
            // aapt resource value: 2131231123
            public const int Vernacular_P0_InvalidFirstName = 2131231123;
            
            // aapt resource value: 2131231124
            public const int Vernacular_P0_InvalidLastName = 2131231124;
            
            // aapt resource value: 2131231125
            public const int Vernacular_P0_InvalidParticipantName = 2131231125;
            
            // aapt resource value: 2131231122
            public const int Vernacular_P0_Invalidemailaddress = 2131231122;
            
            // aapt resource value: 2131231126
            public const int Vernacular_P0_Invite = 2131231126;
            
            // aapt resource value: 2131231127
            public const int Vernacular_P0_Inviteusing464646 = 2131231127;
            
            // aapt resource value: 2131231133
            public const int Vernacular_P0_LATER = 2131231133;
            
            // aapt resource value: 2131231128
            public const int Vernacular_P0_Label = 2131231128;
            
            // aapt resource value: 2131231129
            public const int Vernacular_P0_Labels = 2131231129;
            
            // aapt resource value: 2131231130
            public const int Vernacular_P0_Languages = 2131231130;
            
            // aapt resource value: 2131231131
            public const int Vernacular_P0_LastName58 = 2131231131;
            
            // aapt resource value: 2131231132
            public const int Vernacular_P0_Later = 2131231132;
            
            // aapt resource value: 2131231134
            public const int Vernacular_P0_Link = 2131231134;
            
            // aapt resource value: 2131231135
            public const int Vernacular_P0_Link24metoprofessionalswhocanrunyourerrands46 = 2131231135;
            
            // aapt resource value: 2131231137
            public const int Vernacular_P0_LinkTaskRabbit = 2131231137;
            
            // aapt resource value: 2131231138
            public const int Vernacular_P0_LinkTaskRabbitandfindprofessionalstorunyourerrands = 2131231138;
            
            // aapt resource value: 2131231139
            public const int Vernacular_P0_LinkYourDailyLifeInto24me = 2131231139;
            
            // aapt resource value: 2131231136
            public const int Vernacular_P0_LinkingFacebookaccount = 2131231136;
            
            // aapt resource value: 2131231143
            public const int Vernacular_P0_LinkyourGoogle43accountto24me46 = 2131231143;
            
            // aapt resource value: 2131231140
            public const int Vernacular_P0_Linkyourfinancialstogetbettercontroloveryourmoney46 = 2131231140;
            
            // aapt resource value: 2131231141
            public const int Vernacular_P0_Linkyourfriendsandnevermisstheirbirthdayagain46 = 2131231141;
            
            // aapt resource value: 2131231142
            public const int Vernacular_P0_Linkyourfriendsinandnevermisstheirspecialevents46 = 2131231142;
            
            // aapt resource value: 2131231144
            public const int Vernacular_P0_Linkyourproviderstopaybillsandgetbetterplans46 = 2131231144;
            
            // aapt resource value: 2131231145
            public const int Vernacular_P0_Location = 2131231145;
            
            // aapt resource value: 2131231146
            public const int Vernacular_P0_Location58 = 2131231146;
            
            // aapt resource value: 2131231148
            public const int Vernacular_P0_LogIn = 2131231148;
            
            // aapt resource value: 2131231153
            public const int Vernacular_P0_LogOut = 2131231153;
            
            // aapt resource value: 2131231147
            public const int Vernacular_P0_Login = 2131231147;
            
            // aapt resource value: 2131231149
            public const int Vernacular_P0_LoginFailed = 2131231149;
            
            // aapt resource value: 2131231152
            public const int Vernacular_P0_LoginFailed46Pleasetryagain46 = 2131231152;
            
            // aapt resource value: 2131231151
            public const int Vernacular_P0_Loginfailed44Wrongusernameorpassword = 2131231151;
            
            // aapt resource value: 2131231150
            public const int Vernacular_P0_Loginfailed44pleasetryagain = 2131231150;
            
            // aapt resource value: 2131231154
            public const int Vernacular_P0_Longpresstodragup47down = 2131231154;
            
            // aapt resource value: 2131231155
            public const int Vernacular_P0_Longtapfordefaultcalendar = 2131231155;
            
            // aapt resource value: 2131231156
            public const int Vernacular_P0_Manually = 2131231156;
            
            // aapt resource value: 2131231157
            public const int Vernacular_P0_ManuallyAddingLinks = 2131231157;
            
            // aapt resource value: 2131231158
            public const int Vernacular_P0_Mayweaskyoutoreview24meonthePlayStore63Itonlytakes30secondsandmakesahugedifferenceforus46 = 2131231158;
            
            // aapt resource value: 2131231159
            public const int Vernacular_P0_Mayweaskyoutosendusfeedbackaboutyourexperience63 = 2131231159;
            
            // aapt resource value: 2131231161
            public const int Vernacular_P0_Meet = 2131231161;
            
            // aapt resource value: 2131231162
            public const int Vernacular_P0_Meeting = 2131231162;
            
            // aapt resource value: 2131231163
            public const int Vernacular_P0_Meh = 2131231163;
            
            // aapt resource value: 2131231164
            public const int Vernacular_P0_MintBillsaccountconnectedsuccessfully33 = 2131231164;
            
            // aapt resource value: 2131231165
            public const int Vernacular_P0_Minutes = 2131231165;
            
            // aapt resource value: 2131231167
            public const int Vernacular_P0_MissedCalls = 2131231167;
            
            // aapt resource value: 2131231166
            public const int Vernacular_P0_Missedcallfrom1230125 = 2131231166;
            
            // aapt resource value: 2131231168
            public const int Vernacular_P0_Missing1230125 = 2131231168;
            
            // aapt resource value: 2131231169
            public const int Vernacular_P0_Monday = 2131231169;
            
            // aapt resource value: 2131231170
            public const int Vernacular_P0_Monthly = 2131231170;
            
            // aapt resource value: 2131231171
            public const int Vernacular_P0_MyErrands = 2131231171;
            
            // aapt resource value: 2131231172
            public const int Vernacular_P0_MyErrandsSettings = 2131231172;
            
            // aapt resource value: 2131231173
            public const int Vernacular_P0_MyFinancials = 2131231173;
            
            // aapt resource value: 2131231174
            public const int Vernacular_P0_MyLinks = 2131231174;
            
            // aapt resource value: 2131231175
            public const int Vernacular_P0_MyProviders = 2131231175;
            
            // aapt resource value: 2131231179
            public const int Vernacular_P0_NEWUSER63CREATENEWACCOUNT = 2131231179;
            
            // aapt resource value: 2131231182
            public const int Vernacular_P0_NOEVENTSORTASKSFORTODAY = 2131231182;
            
            // aapt resource value: 2131231189
            public const int Vernacular_P0_NOTIFICATIONS = 2131231189;
            
            // aapt resource value: 2131231176
            public const int Vernacular_P0_NameMissing = 2131231176;
            
            // aapt resource value: 2131231177
            public const int Vernacular_P0_Needfurtherassistance63Contactusat = 2131231177;
            
            // aapt resource value: 2131231178
            public const int Vernacular_P0_Newtime581230125 = 2131231178;
            
            // aapt resource value: 2131231180
            public const int Vernacular_P0_No = 2131231180;
            
            // aapt resource value: 2131231181
            public const int Vernacular_P0_No44thanks = 2131231181;
            
            // aapt resource value: 2131231183
            public const int Vernacular_P0_None = 2131231183;
            
            // aapt resource value: 2131231184
            public const int Vernacular_P0_Noreminder = 2131231184;
            
            // aapt resource value: 2131231185
            public const int Vernacular_P0_Normal = 2131231185;
            
            // aapt resource value: 2131231190
            public const int Vernacular_P0_NotLabeled = 2131231190;
            
            // aapt resource value: 2131231187
            public const int Vernacular_P0_NoteFromCamera = 2131231187;
            
            // aapt resource value: 2131231186
            public const int Vernacular_P0_Notecannotbeempty = 2131231186;
            
            // aapt resource value: 2131231188
            public const int Vernacular_P0_Notes = 2131231188;
            
            // aapt resource value: 2131231191
            public const int Vernacular_P0_Now = 2131231191;
            
            // aapt resource value: 2131231194
            public const int Vernacular_P0_OK = 2131231194;
            
            // aapt resource value: 2131231200
            public const int Vernacular_P0_OSversion58 = 2131231200;
            
            // aapt resource value: 2131231192
            public const int Vernacular_P0_Off = 2131231192;
            
            // aapt resource value: 2131231193
            public const int Vernacular_P0_Ok = 2131231193;
            
            // aapt resource value: 2131231195
            public const int Vernacular_P0_On = 2131231195;
            
            // aapt resource value: 2131231196
            public const int Vernacular_P0_Onlythisevent = 2131231196;
            
            // aapt resource value: 2131231197
            public const int Vernacular_P0_Ontime = 2131231197;
            
            // aapt resource value: 2131231198
            public const int Vernacular_P0_Oops464646couldnotretrievethephoto = 2131231198;
            
            // aapt resource value: 2131231199
            public const int Vernacular_P0_Optional = 2131231199;
            
            // aapt resource value: 2131231204
            public const int Vernacular_P0_PASSWORDRECOVERY = 2131231204;
            
            // aapt resource value: 2131231201
            public const int Vernacular_P0_PasscodeLock = 2131231201;
            
            // aapt resource value: 2131231202
            public const int Vernacular_P0_Password58 = 2131231202;
            
            // aapt resource value: 2131231203
            public const int Vernacular_P0_Passwordmustbeatleast6characterslong = 2131231203;
            
            // aapt resource value: 2131231205
            public const int Vernacular_P0_Pay = 2131231205;
            
            // aapt resource value: 2131231206
            public const int Vernacular_P0_Paybill = 2131231206;
            
            // aapt resource value: 2131231207
            public const int Vernacular_P0_PaymentURL = 2131231207;
            
            // aapt resource value: 2131231208
            public const int Vernacular_P0_Personal = 2131231208;
            
            // aapt resource value: 2131231209
            public const int Vernacular_P0_Photonoteerror = 2131231209;
            
            // aapt resource value: 2131231211
            public const int Vernacular_P0_PleaseWait8230 = 2131231211;
            
            // aapt resource value: 2131231210
            public const int Vernacular_P0_Pleasetryagainlater = 2131231210;
            
            // aapt resource value: 2131231212
            public const int Vernacular_P0_PopularProviders = 2131231212;
            
            // aapt resource value: 2131231213
            public const int Vernacular_P0_Possiblemissedcallfrom1230125 = 2131231213;
            
            // aapt resource value: 2131231214
            public const int Vernacular_P0_Post = 2131231214;
            
            // aapt resource value: 2131231216
            public const int Vernacular_P0_PostOnWall = 2131231216;
            
            // aapt resource value: 2131231217
            public const int Vernacular_P0_PostSentSuccessfully33 = 2131231217;
            
            // aapt resource value: 2131231215
            public const int Vernacular_P0_Posted33 = 2131231215;
            
            // aapt resource value: 2131231218
            public const int Vernacular_P0_Priority = 2131231218;
            
            // aapt resource value: 2131231219
            public const int Vernacular_P0_PrivacyPolicy = 2131231219;
            
            // aapt resource value: 2131231220
            public const int Vernacular_P0_ProfessionalsareavailableintheU46Sonlybutcanservicevirtualtasksaroundtheworld = 2131231220;
            
            // aapt resource value: 2131231221
            public const int Vernacular_P0_ProviderAddedSuccessfully = 2131231221;
            
            // aapt resource value: 2131231222
            public const int Vernacular_P0_Providerwasremovedsuccessfully33 = 2131231222;
            
            // aapt resource value: 2131231239
            public const int Vernacular_P0_RESTOFNEXTWEEK = 2131231239;
            
            // aapt resource value: 2131231240
            public const int Vernacular_P0_RESTOFTHEWEEK = 2131231240;
            
            // aapt resource value: 2131231224
            public const int Vernacular_P0_Rate24me = 2131231224;
            
            // aapt resource value: 2131231225
            public const int Vernacular_P0_RateUs = 2131231225;
            
            // aapt resource value: 2131231226
            public const int Vernacular_P0_RegardingThisChange = 2131231226;
            
            // aapt resource value: 2131231227
            public const int Vernacular_P0_Reminder = 2131231227;
            
            // aapt resource value: 2131231228
            public const int Vernacular_P0_Reminder58 = 2131231228;
            
            // aapt resource value: 2131231230
            public const int Vernacular_P0_ReminderSound = 2131231230;
            
            // aapt resource value: 2131231229
            public const int Vernacular_P0_ReminderandRepeatareremoved = 2131231229;
            
            // aapt resource value: 2131231231
            public const int Vernacular_P0_Remindmeagainin58 = 2131231231;
            
            // aapt resource value: 2131231232
            public const int Vernacular_P0_Remove = 2131231232;
            
            // aapt resource value: 2131231233
            public const int Vernacular_P0_RemovedTasks = 2131231233;
            
            // aapt resource value: 2131231234
            public const int Vernacular_P0_RemovingaTask = 2131231234;
            
            // aapt resource value: 2131231235
            public const int Vernacular_P0_Repeat = 2131231235;
            
            // aapt resource value: 2131231236
            public const int Vernacular_P0_Repeatedinstancesofthistaskwillnotbelistedonmonthsthathavelessthan1230125days46 = 2131231236;
            
            // aapt resource value: 2131231237
            public const int Vernacular_P0_Repeatedtaskscan39tbedragged = 2131231237;
            
            // aapt resource value: 2131231238
            public const int Vernacular_P0_ResetPassword = 2131231238;
            
            // aapt resource value: 2131231241
            public const int Vernacular_P0_Review = 2131231241;
            
            // aapt resource value: 2131231242
            public const int Vernacular_P0_Searchformorefinancials = 2131231242;
            
            // aapt resource value: 2131231243
            public const int Vernacular_P0_Searchformoreproviders = 2131231243;
            
            // aapt resource value: 2131231244
            public const int Vernacular_P0_SecurityPasscode = 2131231244;
            
            // aapt resource value: 2131231245
            public const int Vernacular_P0_Sent = 2131231245;
            
            // aapt resource value: 2131231246
            public const int Vernacular_P0_Series = 2131231246;
            
            // aapt resource value: 2131231247
            public const int Vernacular_P0_Set = 2131231247;
            
            // aapt resource value: 2131231250
            public const int Vernacular_P0_SetRepeat = 2131231250;
            
            // aapt resource value: 2131231248
            public const int Vernacular_P0_Setduedate = 2131231248;
            
            // aapt resource value: 2131231249
            public const int Vernacular_P0_Setduetime = 2131231249;
            
            // aapt resource value: 2131231251
            public const int Vernacular_P0_Settings = 2131231251;
            
            // aapt resource value: 2131231253
            public const int Vernacular_P0_Share = 2131231253;
            
            // aapt resource value: 2131231254
            public const int Vernacular_P0_Shownotification = 2131231254;
            
            // aapt resource value: 2131231255
            public const int Vernacular_P0_SignIn = 2131231255;
            
            // aapt resource value: 2131231257
            public const int Vernacular_P0_SignInto24me = 2131231257;
            
            // aapt resource value: 2131231259
            public const int Vernacular_P0_SignUp = 2131231259;
            
            // aapt resource value: 2131231256
            public const int Vernacular_P0_Signingyouin = 2131231256;
            
            // aapt resource value: 2131231258
            public const int Vernacular_P0_Signup = 2131231258;
            
            // aapt resource value: 2131231260
            public const int Vernacular_P0_SignupFailed46Pleasetryagain46 = 2131231260;
            
            // aapt resource value: 2131231261
            public const int Vernacular_P0_Skip = 2131231261;
            
            // aapt resource value: 2131231262
            public const int Vernacular_P0_Skip62 = 2131231262;
            
            // aapt resource value: 2131231263
            public const int Vernacular_P0_SmartAlerts = 2131231263;
            
            // aapt resource value: 2131231264
            public const int Vernacular_P0_Snooze = 2131231264;
            
            // aapt resource value: 2131231266
            public const int Vernacular_P0_SocialNetworks = 2131231266;
            
            // aapt resource value: 2131231267
            public const int Vernacular_P0_SoundEffects = 2131231267;
            
            // aapt resource value: 2131231268
            public const int Vernacular_P0_SpreadTheLove = 2131231268;
            
            // aapt resource value: 2131231271
            public const int Vernacular_P0_Starts = 2131231271;
            
            // aapt resource value: 2131231272
            public const int Vernacular_P0_Success33 = 2131231272;
            
            // aapt resource value: 2131231273
            public const int Vernacular_P0_Sunday = 2131231273;
            
            // aapt resource value: 2131231274
            public const int Vernacular_P0_Support = 2131231274;
            
            // aapt resource value: 2131231275
            public const int Vernacular_P0_Swipeontaskstocomplete = 2131231275;
            
            // aapt resource value: 2131231276
            public const int Vernacular_P0_Swipetocomplete = 2131231276;
            
            // aapt resource value: 2131231291
            public const int Vernacular_P0_THECOMINGWEEK = 2131231291;
            
            // aapt resource value: 2131231308
            public const int Vernacular_P0_TODAY = 2131231308;
            
            // aapt resource value: 2131231312
            public const int Vernacular_P0_TOMORROW = 2131231312;
            
            // aapt resource value: 2131231277
            public const int Vernacular_P0_Tapandholdtodragtasks = 2131231277;
            
            // aapt resource value: 2131231278
            public const int Vernacular_P0_Tapon394339abovetoaddatask = 2131231278;
            
            // aapt resource value: 2131231279
            public const int Vernacular_P0_Taptoenteranote = 2131231279;
            
            // aapt resource value: 2131231280
            public const int Vernacular_P0_Task = 2131231280;
            
            // aapt resource value: 2131231281
            public const int Vernacular_P0_TaskFromCamera = 2131231281;
            
            // aapt resource value: 2131231282
            public const int Vernacular_P0_TaskRabbitLinked = 2131231282;
            
            // aapt resource value: 2131231283
            public const int Vernacular_P0_TaskReminders = 2131231283;
            
            // aapt resource value: 2131231284
            public const int Vernacular_P0_Tasksharedwithparticipants = 2131231284;
            
            // aapt resource value: 2131231285
            public const int Vernacular_P0_Technicalinfoforthisreport58 = 2131231285;
            
            // aapt resource value: 2131231286
            public const int Vernacular_P0_TemperatureUnits = 2131231286;
            
            // aapt resource value: 2131231287
            public const int Vernacular_P0_Temporaryservererror44pleasetryagainlater = 2131231287;
            
            // aapt resource value: 2131231288
            public const int Vernacular_P0_Tentative = 2131231288;
            
            // aapt resource value: 2131231289
            public const int Vernacular_P0_TermsOfUse = 2131231289;
            
            // aapt resource value: 2131231290
            public const int Vernacular_P0_Text = 2131231290;
            
            // aapt resource value: 2131231292
            public const int Vernacular_P0_TheemailaddressyouenteredalreadyhasaMintBillsaccountassociatedwith46Pleaseenteradifferentemailaddress46 = 2131231292;
            
            // aapt resource value: 2131231293
            public const int Vernacular_P0_Theemailaddressyouprovidedisnotvalid = 2131231293;
            
            // aapt resource value: 2131231294
            public const int Vernacular_P0_Thenameoremailaddressofaparticipantonthesharescreenisinvalid46 = 2131231294;
            
            // aapt resource value: 2131231295
            public const int Vernacular_P0_Thereminderandrepeatrulessetonthetaskareremoved46 = 2131231295;
            
            // aapt resource value: 2131231296
            public const int Vernacular_P0_Therewasaproblemcompletingtherequest44pleasetryagainlater = 2131231296;
            
            // aapt resource value: 2131231297
            public const int Vernacular_P0_Thisactioncannotbecompleted44pleasetryagainlater = 2131231297;
            
            // aapt resource value: 2131231298
            public const int Vernacular_P0_Thisandfutureevents = 2131231298;
            
            // aapt resource value: 2131231299
            public const int Vernacular_P0_Thisbuttonopensthe24menotificationcenterwhereremindersandalertsarelisted46Thenotificationiconpopsaredbadgeonceanewnotificationarrives46 = 2131231299;
            
            // aapt resource value: 2131231300
            public const int Vernacular_P0_Thischangewillaffectallinstancesoftherepeatedtask46 = 2131231300;
            
            // aapt resource value: 2131231301
            public const int Vernacular_P0_Thistaskisrecurring46wouldyoulikethisedittoapplytotheentireseriesoronlytothatspecificinstance63 = 2131231301;
            
            // aapt resource value: 2131231302
            public const int Vernacular_P0_Thiswillpermanentlydeleteallremovedtasksandyouwillnotbeabletorestorethem46 = 2131231302;
            
            // aapt resource value: 2131231304
            public const int Vernacular_P0_Time = 2131231304;
            
            // aapt resource value: 2131231305
            public const int Vernacular_P0_Time58 = 2131231305;
            
            // aapt resource value: 2131231306
            public const int Vernacular_P0_Toaddabilltaskforthislink44addthedayofthemonthforthebill46 = 2131231306;
            
            // aapt resource value: 2131231307
            public const int Vernacular_P0_Today = 2131231307;
            
            // aapt resource value: 2131231309
            public const int Vernacular_P0_Today39sagenda = 2131231309;
            
            // aapt resource value: 2131231310
            public const int Vernacular_P0_Tomakethistaskrepeated44setaduedatefirstandthentryagain46 = 2131231310;
            
            // aapt resource value: 2131231311
            public const int Vernacular_P0_Tomorrow = 2131231311;
            
            // aapt resource value: 2131231313
            public const int Vernacular_P0_Tomorrow39sagenda = 2131231313;
            
            // aapt resource value: 2131231314
            public const int Vernacular_P0_Tousethisfunctionality44youneedaninternetconnection46Connecttotheinternetandtryagain = 2131231314;
            
            // aapt resource value: 2131231315
            public const int Vernacular_P0_Tutorials = 2131231315;
            
            // aapt resource value: 2131231320
            public const int Vernacular_P0_URLnotvalid = 2131231320;
            
            // aapt resource value: 2131231318
            public const int Vernacular_P0_UnLinkTaskRabbit = 2131231318;
            
            // aapt resource value: 2131231316
            public const int Vernacular_P0_Unexpectederrorwhileretrievinglistofaccounts46Pleasetryagainlater46 = 2131231316;
            
            // aapt resource value: 2131231317
            public const int Vernacular_P0_Unlink = 2131231317;
            
            // aapt resource value: 2131231319
            public const int Vernacular_P0_Updating8230 = 2131231319;
            
            // aapt resource value: 2131231321
            public const int Vernacular_P0_UseExisting = 2131231321;
            
            // aapt resource value: 2131231322
            public const int Vernacular_P0_VIEWBY = 2131231322;
            
            // aapt resource value: 2131231323
            public const int Vernacular_P0_Visiblecalendars = 2131231323;
            
            // aapt resource value: 2131231324
            public const int Vernacular_P0_VoiceRecognitionUnavailable = 2131231324;
            
            // aapt resource value: 2131231325
            public const int Vernacular_P0_Wearehappytoseethatyouareusing24me461230125Howisitworkingforyou63 = 2131231325;
            
            // aapt resource value: 2131231326
            public const int Vernacular_P0_WeatherAlert = 2131231326;
            
            // aapt resource value: 2131231327
            public const int Vernacular_P0_Weatheralerts = 2131231327;
            
            // aapt resource value: 2131231328
            public const int Vernacular_P0_Weekly = 2131231328;
            
            // aapt resource value: 2131231329
            public const int Vernacular_P0_WeneverposttoFacebookwithoutyourpermission = 2131231329;
            
            // aapt resource value: 2131231330
            public const int Vernacular_P0_Whatisthis63 = 2131231330;
            
            // aapt resource value: 2131231331
            public const int Vernacular_P0_Whatwouldyouliketodo63 = 2131231331;
            
            // aapt resource value: 2131231332
            public const int Vernacular_P0_Whenyouremoveatask44itissenttotheRemovedItemsscreenwhichisaccessiblethroughtheMenu46 = 2131231332;
            
            // aapt resource value: 2131231333
            public const int Vernacular_P0_Work = 2131231333;
            
            // aapt resource value: 2131231334
            public const int Vernacular_P0_Wrongpasscode46Tryagain = 2131231334;
            
            // aapt resource value: 2131231336
            public const int Vernacular_P0_Yearly = 2131231336;
            
            // aapt resource value: 2131231337
            public const int Vernacular_P0_Yes = 2131231337;
            
            // aapt resource value: 2131231338
            public const int Vernacular_P0_Yesterday = 2131231338;
            
            // aapt resource value: 2131231339
            public const int Vernacular_P0_Youhave = 2131231339;
            
            // aapt resource value: 2131231340
            public const int Vernacular_P0_Youmustenteranemailandapassword = 2131231340;
            
            // aapt resource value: 2131231342
            public const int Vernacular_P0_YourEmail58 = 2131231342;
            
            // aapt resource value: 2131231341
            public const int Vernacular_P0_Youremail = 2131231341;
            
            // aapt resource value: 2131231343
            public const int Vernacular_P0_Youremailaddress45123012545alreadyhasaMintBillsaccountassociatedwith46WouldyouliketouseyourexistingMintBillsaccountorcreateanewone63 = 2131231343;
            
            // aapt resource value: 2131231344
            public const int Vernacular_P0_Youremailaddressisalreadyinuse46 = 2131231344;
            
            // aapt resource value: 2131231345
            public const int Vernacular_P0_Yourname58 = 2131231345;
            
            // aapt resource value: 2131231011
            public const int Vernacular_P0_and = 2131231011;
            
            // aapt resource value: 2131231021
            public const int Vernacular_P0_before = 2131231021;
            
            // aapt resource value: 2131231035
            public const int Vernacular_P0_clickDonetosharewiththiscontact = 2131231035;
            
            // aapt resource value: 2131231095
            public const int Vernacular_P0_fog = 2131231095;
            
            // aapt resource value: 2131231160
            public const int Vernacular_P0_me46valtebex46www46SelectedDate = 2131231160;
            
            // aapt resource value: 2131231223
            public const int Vernacular_P0_rain = 2131231223;
            
            // aapt resource value: 2131231252
            public const int Vernacular_P0_severesnow = 2131231252;
            
            // aapt resource value: 2131231265
            public const int Vernacular_P0_snow = 2131231265;
            
            // aapt resource value: 2131231269
            public const int Vernacular_P0_startingat581230125 = 2131231269;
            
            // aapt resource value: 2131231303
            public const int Vernacular_P0_thunderstorms = 2131231303;
            
            // aapt resource value: 2131231335
            public const int Vernacular_P0_www46website46com40optional41 = 2131231335;
            
            // aapt resource value: 2131230968
            public const int Vernacular_P1_1230125taskshavebeensharedwithyou = 2131230968;
            
            // aapt resource value: 2131230976
            public const int Vernacular_P1_1event = 2131230976;
            
            // aapt resource value: 2131230980
            public const int Vernacular_P1_1task = 2131230980;
            
            // aapt resource value: 2131231270
            public const int Vernacular_P1_startingat581230125 = 2131231270;
            
            // aapt resource value: 2131231346
            public const int Vernacular_P2_1230125taskshavebeensharedwithyou = 2131231346;
            
            // aapt resource value: 2131231347
            public const int Vernacular_P2_1event = 2131231347;
            
            // aapt resource value: 2131231348
            public const int Vernacular_P2_1task = 2131231348;
            
            // aapt resource value: 2131231349
            public const int Vernacular_P2_startingat581230125 = 2131231349;
            
            // aapt resource value: 2131230730
            public const int abc_action_bar_home_description = 2131230730;
            
            // aapt resource value: 2131230743
            public const int abc_action_bar_home_description_format = 2131230743;
            
            // aapt resource value: 2131230744
            public const int abc_action_bar_home_subtitle_description_format = 2131230744;
            
            // aapt resource value: 2131230731
            public const int abc_action_bar_up_description = 2131230731;
            
            // aapt resource value: 2131230732
            public const int abc_action_menu_overflow_description = 2131230732;
            
            // aapt resource value: 2131230733
            public const int abc_action_mode_done = 2131230733;
            
            // aapt resource value: 2131230734
            public const int abc_activity_chooser_view_see_all = 2131230734;
            
            // aapt resource value: 2131230735
            public const int abc_activitychooserview_choose_application = 2131230735;
            
            // aapt resource value: 2131230745
            public const int abc_search_hint = 2131230745;
            
            // aapt resource value: 2131230736
            public const int abc_searchview_description_clear = 2131230736;
            
            // aapt resource value: 2131230737
            public const int abc_searchview_description_query = 2131230737;
            
            // aapt resource value: 2131230738
            public const int abc_searchview_description_search = 2131230738;
            
            // aapt resource value: 2131230739
            public const int abc_searchview_description_submit = 2131230739;
            
            // aapt resource value: 2131230740
            public const int abc_searchview_description_voice = 2131230740;
            
            // aapt resource value: 2131230741
            public const int abc_shareactionprovider_share_with = 2131230741;
            
            // aapt resource value: 2131230742
            public const int abc_shareactionprovider_share_with_application = 2131230742;
            
            // aapt resource value: 2131230746
            public const int abc_toolbar_collapse_description = 2131230746;
            
            // aapt resource value: 2131230751
            public const int accept = 2131230751;
            
            // aapt resource value: 2131230902
            public const int accountName = 2131230902;
            
            // aapt resource value: 2131230935
            public const int addNew = 2131230935;
            
            // aapt resource value: 2131230943
            public const int addTask = 2131230943;
            
            // aapt resource value: 2131230913
            public const int additionalVerificationRequired = 2131230913;
            
            // aapt resource value: 2131230748
            public const int appbar_scrolling_view_behavior = 2131230748;
            
            // aapt resource value: 2131230937
            public const int awesome = 2131230937;
            
            // aapt resource value: 2131230903
            public const int billDate = 2131230903;
            
            // aapt resource value: 2131230887
            public const int birthdays = 2131230887;
            
            // aapt resource value: 2131230953
            public const int calendars = 2131230953;
            
            // aapt resource value: 2131230857
            public const int call = 2131230857;
            
            // aapt resource value: 2131230855
            public const int cancel = 2131230855;
            
            // aapt resource value: 2131230927
            public const int clear = 2131230927;
            
            // aapt resource value: 2131230921
            public const int close = 2131230921;
            
            // aapt resource value: 2131230784
            public const int com_facebook_image_download_unknown_error = 2131230784;
            
            // aapt resource value: 2131230785
            public const int com_facebook_internet_permission_error_message = 2131230785;
            
            // aapt resource value: 2131230786
            public const int com_facebook_internet_permission_error_title = 2131230786;
            
            // aapt resource value: 2131230787
            public const int com_facebook_like_button_liked = 2131230787;
            
            // aapt resource value: 2131230788
            public const int com_facebook_like_button_not_liked = 2131230788;
            
            // aapt resource value: 2131230789
            public const int com_facebook_loading = 2131230789;
            
            // aapt resource value: 2131230790
            public const int com_facebook_loginview_cancel_action = 2131230790;
            
            // aapt resource value: 2131230791
            public const int com_facebook_loginview_log_in_button = 2131230791;
            
            // aapt resource value: 2131230792
            public const int com_facebook_loginview_log_in_button_long = 2131230792;
            
            // aapt resource value: 2131230793
            public const int com_facebook_loginview_log_out_action = 2131230793;
            
            // aapt resource value: 2131230794
            public const int com_facebook_loginview_log_out_button = 2131230794;
            
            // aapt resource value: 2131230795
            public const int com_facebook_loginview_logged_in_as = 2131230795;
            
            // aapt resource value: 2131230796
            public const int com_facebook_loginview_logged_in_using_facebook = 2131230796;
            
            // aapt resource value: 2131230797
            public const int com_facebook_send_button_text = 2131230797;
            
            // aapt resource value: 2131230798
            public const int com_facebook_share_button_text = 2131230798;
            
            // aapt resource value: 2131230799
            public const int com_facebook_tooltip_default = 2131230799;
            
            // aapt resource value: 2131230758
            public const int common_android_wear_notification_needs_update_text = 2131230758;
            
            // aapt resource value: 2131230771
            public const int common_android_wear_update_text = 2131230771;
            
            // aapt resource value: 2131230769
            public const int common_android_wear_update_title = 2131230769;
            
            // aapt resource value: 2131230767
            public const int common_google_play_services_enable_button = 2131230767;
            
            // aapt resource value: 2131230766
            public const int common_google_play_services_enable_text = 2131230766;
            
            // aapt resource value: 2131230765
            public const int common_google_play_services_enable_title = 2131230765;
            
            // aapt resource value: 2131230760
            public const int common_google_play_services_error_notification_requested_by_msg = 2131230760;
            
            // aapt resource value: 2131230764
            public const int common_google_play_services_install_button = 2131230764;
            
            // aapt resource value: 2131230762
            public const int common_google_play_services_install_text_phone = 2131230762;
            
            // aapt resource value: 2131230763
            public const int common_google_play_services_install_text_tablet = 2131230763;
            
            // aapt resource value: 2131230761
            public const int common_google_play_services_install_title = 2131230761;
            
            // aapt resource value: 2131230775
            public const int common_google_play_services_invalid_account_text = 2131230775;
            
            // aapt resource value: 2131230774
            public const int common_google_play_services_invalid_account_title = 2131230774;
            
            // aapt resource value: 2131230759
            public const int common_google_play_services_needs_enabling_title = 2131230759;
            
            // aapt resource value: 2131230773
            public const int common_google_play_services_network_error_text = 2131230773;
            
            // aapt resource value: 2131230772
            public const int common_google_play_services_network_error_title = 2131230772;
            
            // aapt resource value: 2131230756
            public const int common_google_play_services_notification_needs_installation_title = 2131230756;
            
            // aapt resource value: 2131230757
            public const int common_google_play_services_notification_needs_update_title = 2131230757;
            
            // aapt resource value: 2131230755
            public const int common_google_play_services_notification_ticker = 2131230755;
            
            // aapt resource value: 2131230776
            public const int common_google_play_services_unknown_issue = 2131230776;
            
            // aapt resource value: 2131230778
            public const int common_google_play_services_unsupported_text = 2131230778;
            
            // aapt resource value: 2131230777
            public const int common_google_play_services_unsupported_title = 2131230777;
            
            // aapt resource value: 2131230779
            public const int common_google_play_services_update_button = 2131230779;
            
            // aapt resource value: 2131230770
            public const int common_google_play_services_update_text = 2131230770;
            
            // aapt resource value: 2131230768
            public const int common_google_play_services_update_title = 2131230768;
            
            // aapt resource value: 2131230782
            public const int common_open_on_phone = 2131230782;
            
            // aapt resource value: 2131230780
            public const int common_signin_button_text = 2131230780;
            
            // aapt resource value: 2131230781
            public const int common_signin_button_text_long = 2131230781;
            
            // aapt resource value: 2131230942
            public const int complete = 2131230942;
            
            // aapt resource value: 2131230898
            public const int connect = 2131230898;
            
            // aapt resource value: 2131230876
            public const int contact_bottom_placeholder = 2131230876;
            
            // aapt resource value: 2131230875
            public const int contact_top_placeholder = 2131230875;
            
            // aapt resource value: 2131230907
            public const int createTask = 2131230907;
            
            // aapt resource value: 2131230754
            public const int create_calendar_message = 2131230754;
            
            // aapt resource value: 2131230753
            public const int create_calendar_title = 2131230753;
            
            // aapt resource value: 2131230946
            public const int dailyAgenda = 2131230946;
            
            // aapt resource value: 2131230923
            public const int date = 2131230923;
            
            // aapt resource value: 2131230752
            public const int decline = 2131230752;
            
            // aapt resource value: 2131230918
            public const int dismiss = 2131230918;
            
            // aapt resource value: 2131230859
            public const int email = 2131230859;
            
            // aapt resource value: 2131230951
            public const int ends = 2131230951;
            
            // aapt resource value: 2131230909
            public const int facebook = 2131230909;
            
            // aapt resource value: 2131230807
            public const int facebookApplicationId = 2131230807;
            
            // aapt resource value: 2131230929
            public const int firstDayOfWeek = 2131230929;
            
            // aapt resource value: 2131230851
            public const int forgorpass_your_email = 2131230851;
            
            // aapt resource value: 2131230849
            public const int forgotpass_header = 2131230849;
            
            // aapt resource value: 2131230850
            public const int forgotpass_instructions = 2131230850;
            
            // aapt resource value: 2131230826
            public const int forgotpass_instructions_after_reset = 2131230826;
            
            // aapt resource value: 2131230827
            public const int forgotpass_instructions_after_reset_bottom = 2131230827;
            
            // aapt resource value: 2131230806
            public const int forgotpass_instructions_after_reset_bottom_link = 2131230806;
            
            // aapt resource value: 2131230863
            public const int gift = 2131230863;
            
            // aapt resource value: 2131230911
            public const int googlePlus = 2131230911;
            
            // aapt resource value: 2131230932
            public const int iHaveABugToReport = 2131230932;
            
            // aapt resource value: 2131230931
            public const int iHaveAGreatSuggestion = 2131230931;
            
            // aapt resource value: 2131230809
            public const int invalidPasscode = 2131230809;
            
            // aapt resource value: 2131230891
            public const int invite = 2131230891;
            
            // aapt resource value: 2131230870
            public const int label = 2131230870;
            
            // aapt resource value: 2131230866
            public const int label_hint_et = 2131230866;
            
            // aapt resource value: 2131230955
            public const int labels = 2131230955;
            
            // aapt resource value: 2131230939
            public const int later = 2131230939;
            
            // aapt resource value: 2131230805
            public const int library_name = 2131230805;
            
            // aapt resource value: 2131230914
            public const int link = 2131230914;
            
            // aapt resource value: 2131230912
            public const int linkGooglePlus = 2131230912;
            
            // aapt resource value: 2131230916
            public const int linkTaskRabbit = 2131230916;
            
            // aapt resource value: 2131230910
            public const int linkYourFriends = 2131230910;
            
            // aapt resource value: 2131230952
            public const int location = 2131230952;
            
            // aapt resource value: 2131230889
            public const int logIn = 2131230889;
            
            // aapt resource value: 2131230930
            public const int logOut = 2131230930;
            
            // aapt resource value: 2131230825
            public const int login_forgot_password = 2131230825;
            
            // aapt resource value: 2131230823
            public const int login_label_password = 2131230823;
            
            // aapt resource value: 2131230822
            public const int login_label_your_email = 2131230822;
            
            // aapt resource value: 2131230821
            public const int login_tv_login_txt = 2131230821;
            
            // aapt resource value: 2131230960
            public const int long_tap_for_default_calendar = 2131230960;
            
            // aapt resource value: 2131230820
            public const int main_topbar_add_task_hint_txt = 2131230820;
            
            // aapt resource value: 2131230901
            public const int manually = 2131230901;
            
            // aapt resource value: 2131230824
            public const int manuallyAddingLinks = 2131230824;
            
            // aapt resource value: 2131230956
            public const int meeting = 2131230956;
            
            // aapt resource value: 2131230936
            public const int meh = 2131230936;
            
            // aapt resource value: 2131230800
            public const int messenger_send_button_text = 2131230800;
            
            // aapt resource value: 2131230944
            public const int missedCallsAction = 2131230944;
            
            // aapt resource value: 2131230720
            public const int mr_media_route_button_content_description = 2131230720;
            
            // aapt resource value: 2131230721
            public const int mr_media_route_chooser_searching = 2131230721;
            
            // aapt resource value: 2131230722
            public const int mr_media_route_chooser_title = 2131230722;
            
            // aapt resource value: 2131230723
            public const int mr_media_route_controller_disconnect = 2131230723;
            
            // aapt resource value: 2131230724
            public const int mr_media_route_controller_pause = 2131230724;
            
            // aapt resource value: 2131230725
            public const int mr_media_route_controller_play = 2131230725;
            
            // aapt resource value: 2131230726
            public const int mr_media_route_controller_settings_description = 2131230726;
            
            // aapt resource value: 2131230727
            public const int mr_media_route_controller_stop = 2131230727;
            
            // aapt resource value: 2131230728
            public const int mr_system_route_name = 2131230728;
            
            // aapt resource value: 2131230729
            public const int mr_user_route_category_name = 2131230729;
            
            // aapt resource value: 2131230915
            public const int myErrandsSettings = 2131230915;
            
            // aapt resource value: 2131230896
            public const int myLinks = 2131230896;
            
            // aapt resource value: 2131230877
            public const int my_links_add = 2131230877;
            
            // aapt resource value: 2131230853
            public const int my_links_ll_my_friends_add_link = 2131230853;
            
            // aapt resource value: 2131230852
            public const int my_links_ll_my_friends_bottom_text = 2131230852;
            
            // aapt resource value: 2131230856
            public const int new_task = 2131230856;
            
            // aapt resource value: 2131230940
            public const int noThanks = 2131230940;
            
            // aapt resource value: 2131230957
            public const int no_events_or_tasks = 2131230957;
            
            // aapt resource value: 2131230871
            public const int notes = 2131230871;
            
            // aapt resource value: 2131230867
            public const int notes_hint_et = 2131230867;
            
            // aapt resource value: 2131230881
            public const int notification_day = 2131230881;
            
            // aapt resource value: 2131230882
            public const int notification_days = 2131230882;
            
            // aapt resource value: 2131230884
            public const int notification_hour = 2131230884;
            
            // aapt resource value: 2131230885
            public const int notification_hours = 2131230885;
            
            // aapt resource value: 2131230883
            public const int notification_minutes = 2131230883;
            
            // aapt resource value: 2131230920
            public const int notifications = 2131230920;
            
            // aapt resource value: 2131230837
            public const int off = 2131230837;
            
            // aapt resource value: 2131230836
            public const int on = 2131230836;
            
            // aapt resource value: 2131230904
            public const int optional = 2131230904;
            
            // aapt resource value: 2131230906
            public const int optionalWebsite = 2131230906;
            
            // aapt resource value: 2131230878
            public const int passcode_header = 2131230878;
            
            // aapt resource value: 2131230818
            public const int password = 2131230818;
            
            // aapt resource value: 2131230862
            public const int pay = 2131230862;
            
            // aapt resource value: 2131230905
            public const int paymentURL = 2131230905;
            
            // aapt resource value: 2131230926
            public const int pleaseWait = 2131230926;
            
            // aapt resource value: 2131230900
            public const int popularProviders = 2131230900;
            
            // aapt resource value: 2131230922
            public const int post = 2131230922;
            
            // aapt resource value: 2131230925
            public const int postOnWall = 2131230925;
            
            // aapt resource value: 2131230864
            public const int priority = 2131230864;
            
            // aapt resource value: 2131230938
            public const int rate24me = 2131230938;
            
            // aapt resource value: 2131230892
            public const int rateUs = 2131230892;
            
            // aapt resource value: 2131230872
            public const int reminder = 2131230872;
            
            // aapt resource value: 2131230890
            public const int removedTasks = 2131230890;
            
            // aapt resource value: 2131230873
            public const int repeat = 2131230873;
            
            // aapt resource value: 2131230888
            public const int resetPassword = 2131230888;
            
            // aapt resource value: 2131230919
            public const int review = 2131230919;
            
            // aapt resource value: 2131230899
            public const int searchForMoreProviders = 2131230899;
            
            // aapt resource value: 2131230928
            public const int @set = 2131230928;
            
            // aapt resource value: 2131230934
            public const int setDueDate = 2131230934;
            
            // aapt resource value: 2131230933
            public const int setDueTime = 2131230933;
            
            // aapt resource value: 2131230895
            public const int settings = 2131230895;
            
            // aapt resource value: 2131230958
            public const int settings_advanced_default_event_reminder = 2131230958;
            
            // aapt resource value: 2131230841
            public const int settings_advanced_default_reminder = 2131230841;
            
            // aapt resource value: 2131230842
            public const int settings_advanced_languages = 2131230842;
            
            // aapt resource value: 2131230848
            public const int settings_advanced_languages_header = 2131230848;
            
            // aapt resource value: 2131230843
            public const int settings_advanced_log_out = 2131230843;
            
            // aapt resource value: 2131230839
            public const int settings_advanced_sound_effects = 2131230839;
            
            // aapt resource value: 2131230844
            public const int settings_advanced_tv_default_reminder_on_time = 2131230844;
            
            // aapt resource value: 2131230838
            public const int settings_advanced_tv_passcode_lock = 2131230838;
            
            // aapt resource value: 2131230886
            public const int settings_feedback = 2131230886;
            
            // aapt resource value: 2131230835
            public const int settings_feedback_header = 2131230835;
            
            // aapt resource value: 2131230847
            public const int settings_feedback_suggestion = 2131230847;
            
            // aapt resource value: 2131230834
            public const int settings_header = 2131230834;
            
            // aapt resource value: 2131230833
            public const int settings_text_feedback = 2131230833;
            
            // aapt resource value: 2131230832
            public const int settings_text_group_by = 2131230832;
            
            // aapt resource value: 2131230846
            public const int settings_text_group_by_label = 2131230846;
            
            // aapt resource value: 2131230845
            public const int settings_text_group_by_time = 2131230845;
            
            // aapt resource value: 2131230869
            public const int share = 2131230869;
            
            // aapt resource value: 2131230865
            public const int shared_hint_et = 2131230865;
            
            // aapt resource value: 2131230829
            public const int signin_fb_remark = 2131230829;
            
            // aapt resource value: 2131230830
            public const int signin_have_an_account_txt = 2131230830;
            
            // aapt resource value: 2131230831
            public const int signin_tv_login_txt = 2131230831;
            
            // aapt resource value: 2131230828
            public const int signin_tv_signin_txt = 2131230828;
            
            // aapt resource value: 2131230817
            public const int signup_label_email_address = 2131230817;
            
            // aapt resource value: 2131230815
            public const int signup_label_first_name = 2131230815;
            
            // aapt resource value: 2131230816
            public const int signup_label_last_name = 2131230816;
            
            // aapt resource value: 2131230814
            public const int signup_label_your_name = 2131230814;
            
            // aapt resource value: 2131230813
            public const int signup_tv_create_new_account_txt = 2131230813;
            
            // aapt resource value: 2131230949
            public const int smartAlerts = 2131230949;
            
            // aapt resource value: 2131230917
            public const int snooze = 2131230917;
            
            // aapt resource value: 2131230908
            public const int socialNetworks = 2131230908;
            
            // aapt resource value: 2131230950
            public const int starts = 2131230950;
            
            // aapt resource value: 2131230747
            public const int status_bar_notification_info_overflow = 2131230747;
            
            // aapt resource value: 2131230750
            public const int store_picture_message = 2131230750;
            
            // aapt resource value: 2131230749
            public const int store_picture_title = 2131230749;
            
            // aapt resource value: 2131230893
            public const int support = 2131230893;
            
            // aapt resource value: 2131230819
            public const int terms_and_conditions = 2131230819;
            
            // aapt resource value: 2131230858
            public const int text = 2131230858;
            
            // aapt resource value: 2131230868
            public const int time = 2131230868;
            
            // aapt resource value: 2131230924
            public const int time_ = 2131230924;
            
            // aapt resource value: 2131230854
            public const int today = 2131230854;
            
            // aapt resource value: 2131230947
            public const int todayAgenda = 2131230947;
            
            // aapt resource value: 2131230948
            public const int tomorrowAgenda = 2131230948;
            
            // aapt resource value: 2131230801
            public const int trial_message = 2131230801;
            
            // aapt resource value: 2131230802
            public const int trial_message_caption = 2131230802;
            
            // aapt resource value: 2131230894
            public const int tutorials = 2131230894;
            
            // aapt resource value: 2131230874
            public const int tv_close_list = 2131230874;
            
            // aapt resource value: 2131230811
            public const int txt_btn_login = 2131230811;
            
            // aapt resource value: 2131230810
            public const int txt_btn_signup = 2131230810;
            
            // aapt resource value: 2131230812
            public const int txt_btn_skip = 2131230812;
            
            // aapt resource value: 2131230941
            public const int updating = 2131230941;
            
            // aapt resource value: 2131230897
            public const int vIEWBY = 2131230897;
            
            // aapt resource value: 2131230954
            public const int visible_calendars = 2131230954;
            
            // aapt resource value: 2131230783
            public const int wallet_buy_button_place_holder = 2131230783;
            
            // aapt resource value: 2131230945
            public const int weatherAlerts = 2131230945;
            
            // aapt resource value: 2131230840
            public const int weather_temp_units = 2131230840;
        }
    }
}
#pragma warning restore 1591
