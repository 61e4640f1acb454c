/*
 * Holds the views of one task row and the OBVANEX_Task it displays; deriving from Java.Lang.Object
 * lets an instance be stored as an Android View's Tag.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TalriRen.Utilities;
using TalriRen.Droid.Client.Activities;
using TalriRen.Data;
using Java.Lang;
using System;
using Android.App;
using TalriRen.Droid.Client.CustomViews;

namespace TalriRen.Droid.Client
{
    internal class ViewHolderTask : Java.Lang.Object
    {
        #region Task's View

        public OBVANEX_HelveticaTV Title { get; set; }
        public ImageView PassedFlag { get; set; }
        public ImageView PriorityFlag { get; set; }
        public ImageView RepeatFlag { get; set; }
        public ImageView NoteFlag { get; set; }

        public ImageView SharedFlag { get; set; }
        public ImageView Action { get; set; }


        #endregion Task's View

        #region Birthday View

        /// <summary>
        /// Controls grouped for birthday entries: an action layout, a row of buttons, and the gift,
        /// call, trash and post buttons.
        /// </summary>
        public RelativeLayout ActionLayout { get; set; }
        public RelativeLayout BirthdayBtnArray { get; set; }
        public ImageView BtnGift { get; set; }
        public Button BtnCall { get; set; }
        public ImageView BtnTrash { get; set; }
        public ImageView BtnPost { get; set; }

        #endregion Birthday View

        /// <summary>
        /// These two text views belong to neither the task-view nor the birthday region.
        /// </summary>
        public OBVANEX_HelveticaTV TvDropped { get; set; }
        public TextView TvTaskDate { get; set; }

        #region Task

        /// <summary>
        /// The task this row currently displays, kept alongside its views.
        /// </summary>
        public OBVANEX_Task Task { get; set; }

        #endregion Task
    }
}
