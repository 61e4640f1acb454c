using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using TalriRen.Data;
using TalriRen.Droid.Client.Activities;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;
using Uri = Android.Net.Uri;

namespace TalriRen.Droid.Client.Utilities
{
    /// <summary>
    /// Runs a task's smart action: calls, texts and e-mails go to the phone's own apps, gifts,
    /// errands and bills open their web pages, wall posts and invitations open PostOnWall. A
    /// context that is no activity (widget, receiver) starts them in a new task.
    /// </summary>
    public class ActionManager
    {
        const string GiftsPath = "mobile/Gifts/";
        const string TaskRabbitPath = "taskrabbit/";
        readonly Context context;

        public ActionManager(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// The action of a row's or a reminder's quick-action icon, chosen by the task's type.
        /// </summary>
        public static void ActionClicked(Context context, OBVANEX_Task task)
        {
            var manager = new ActionManager(context);
            switch ((ETaskType)task.TaskType)
            {
                case ETaskType.Call:
                case ETaskType.PhoneCall:
                case ETaskType.PhoneNumber:
                case ETaskType.TelephoneCalleSoon:
                case ETaskType.Smart:
                    manager.Call(task);
                    break;
                case ETaskType.SMS:
                case ETaskType.SendText:
                case ETaskType.TextMessage:
                case ETaskType.Text:
                    manager.Text(task);
                    break;
                case ETaskType.Email:
                case ETaskType.SendEmail:
                    manager.Email(task);
                    break;
                case ETaskType.Contact:
                    if (task.Contact != null && string.IsNullOrEmpty(task.Contact.PhoneNumber) && !string.IsNullOrEmpty(task.Contact.Email))
                        manager.Email(task);
                    else
                        manager.Call(task);
                    break;
                case ETaskType.Map:
                case ETaskType.GPS:
                case ETaskType.Location:
                    manager.Start(new Intent(Intent.ActionView, Uri.Parse("geo:0,0?q=" + Uri.Encode(task.Text ?? string.Empty))));
                    break;
                case ETaskType.Birthday:
                case ETaskType.FaceBookFriend:
                case ETaskType.Facebook:
                    manager.Post(task.ID);
                    break;
                case ETaskType.Gift:
                    manager.Gift(task);
                    break;
                case ETaskType.Errand:
                case ETaskType.Recipes:
                    manager.Errand(task.ID, task._Id, task.Text);
                    break;
                case ETaskType.Pay:
                case ETaskType.OnlinePayment:
                case ETaskType.SubAccount:
                case ETaskType.VideoCall:
                case ETaskType.Wall:
                case ETaskType.Web:
                case ETaskType.Website:
                case ETaskType.Links:
                    manager.Pay(task.ID, task.ThirdPartyId, task.Text);
                    break;
                default:
                    // Lists, notes and the rest have no outside action: the app opens on them.
                    manager.Start(new Intent(context, typeof(PreAppActivity)));
                    break;
            }
        }

        /// <summary>
        /// Opens the dialer on the task contact's number (an empty dialer when it has none).
        /// </summary>
        public void Call(OBVANEX_Task task)
        {
            Start(new Intent(Intent.ActionDial, Uri.Parse("tel:" + Uri.Encode(Phone(task)))));
        }

        /// <summary>
        /// Opens the messaging app on a text to the task contact's number.
        /// </summary>
        public void Text(OBVANEX_Task task)
        {
            Start(new Intent(Intent.ActionSendto, Uri.Parse("smsto:" + Uri.Encode(Phone(task)))));
        }

        /// <summary>
        /// Opens an e-mail to the task contact, with the task's text as the subject.
        /// </summary>
        public void Email(OBVANEX_Task task)
        {
            string address = task.Contact != null ? task.Contact.Email : null;
            var intent = new Intent(Intent.ActionSendto, Uri.FromParts("mailto", address ?? string.Empty, null));
            intent.PutExtra(Intent.ExtraSubject, task.Text ?? string.Empty);
            Start(Intent.CreateChooser(intent, Catalog.GetString("Send e-mail")));
        }

        /// <summary>
        /// Opens the gift shop page of the server, for the task's person when a task is given.
        /// </summary>
        public void Gift(OBVANEX_Task task = null)
        {
            string name = task == null ? null : (task.Contact != null && !string.IsNullOrEmpty(task.Contact.Name) ? task.Contact.Name : task.Text);
            string url = ServerUrl(GiftsPath) + (string.IsNullOrEmpty(name) ? string.Empty : "?name=" + Uri.Encode(name));
            Start(new Intent(Intent.ActionView, Uri.Parse(url)));
        }

        /// <summary>
        /// The birthday wish on the Facebook wall of the task being edited.
        /// </summary>
        public void Post()
        {
            PostOnWallOf(ServiceContainer.Resolve<TasksViewModel>().SelectedItem);
        }

        /// <summary>
        /// The birthday wish on the Facebook wall of the friend of a stored task.
        /// </summary>
        public void Post(int taskId)
        {
            PostOnWallOf(ServiceContainer.Resolve<TasksViewModel>().GetTaskByLocalID(taskId));
        }

        /// <summary>
        /// Hands the errand to TaskRabbit's page; without a linked TaskRabbit account the linking
        /// screen opens instead.
        /// </summary>
        public void Errand(int taskId, string serverId, string text)
        {
            if (!ServiceContainer.Resolve<MyLinksViewModel>().IsTrLinked)
            {
                Start(new Intent(context, typeof(MyLinksTR)));
                return;
            }
            string url = ServerUrl(TaskRabbitPath) + "?task=" + Uri.Encode(string.IsNullOrEmpty(serverId) ? taskId.ToString() : serverId)
                + "&title=" + Uri.Encode(text ?? string.Empty);
            Start(new Intent(Intent.ActionView, Uri.Parse(url)));
        }

        /// <summary>
        /// Opens the payment page of the task's linked account, else a web address written in the
        /// task; with neither, My Links opens so that an account can be linked.
        /// </summary>
        public void Pay(int taskId, string thirdPartyId, string text)
        {
            var subAccount = string.IsNullOrEmpty(thirdPartyId) ? null : TasksViewModel.GetTaskSubAccount(thirdPartyId);
            string url = subAccount != null && !string.IsNullOrEmpty(subAccount.SubAccountURL) ? subAccount.SubAccountURL : null;
            if (url == null && text != null)
            {
                var match = Regex.Match(text, @"(https?://|www\.)\S+", RegexOptions.IgnoreCase);
                url = match.Success ? match.Value : null;
            }
            if (url == null)
            {
                Start(new Intent(context, typeof(MyLinks)));
                return;
            }
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                url = "http://" + url;
            }
            Start(new Intent(Intent.ActionView, Uri.Parse(url)));
        }

        /// <summary>
        /// The invitation post ("spread the love") on the user's own Facebook wall.
        /// </summary>
        public void StartSpreadActivity()
        {
            var account = TFMDBManager.TryGetAccount();
            var intent = new Intent(context, typeof(PostOnWall));
            intent.PutExtra("post_type", (int)EPostType.ScheduleTask);
            intent.PutExtra("header", Catalog.GetString("Spread The Love"));
            intent.PutExtra("post_header_text", account != null ? account.FullName : string.Empty);
            Start(intent);
        }

        void PostOnWallOf(OBVANEX_Task task)
        {
            if (task == null)
            {
                return;
            }
            string fullName = task.Contact != null && !string.IsNullOrEmpty(task.Contact.Name) ? task.Contact.Name : task.Text ?? string.Empty;
            var intent = new Intent(context, typeof(PostOnWall));
            intent.PutExtra("post_type", (int)EPostType.BirthdayFacebook);
            intent.PutExtra("header", Catalog.GetString("Birthday Wish"));
            intent.PutExtra("post_header_text", Catalog.GetString("Write on the wall of"));
            intent.PutExtra("full_name", fullName);
            intent.PutExtra("first_name", fullName.Split(' ')[0]);
            intent.PutExtra("fb_id", task.ThirdPartyId);
            intent.PutExtra("url", ServiceContainer.Resolve<TasksViewModel>().LoadFacebookPicURL(task));
            Start(intent);
        }

        static string Phone(OBVANEX_Task task)
        {
            return task.Contact != null && task.Contact.PhoneNumber != null ? task.Contact.PhoneNumber : string.Empty;
        }

        static string ServerUrl(string relative)
        {
            return new System.Uri(new System.Uri(TFMAPI.ServerAddress), relative).ToString();
        }

        void Start(Intent intent)
        {
            if (!(context is Activity))
            {
                intent.AddFlags(ActivityFlags.NewTask);
            }
            context.StartActivity(intent);
        }
    }
}
