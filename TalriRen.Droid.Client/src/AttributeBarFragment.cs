/*
 * An Android fragment that shows a bar of task attributes (priority, time, share, labels and
 * notes) for the task selected in TasksViewModel, each with a caption and a small summary text
 * beneath it. OnCreateView inflates the layout, looks up the views, tags the attribute layouts
 * with their kind numbers, hooks the clicks, fills the summaries through SetValues and then
 * subscribes to the view models' PropertyChanged events, which OnDestroyView removes again. Most
 * summary changes go through HandleBottom, which shows or hides the row of bottom texts and then
 * moves the view-pager layout to sit just below the attributes panel. Attribute taps move a
 * translucent floater over the tapped attribute and forward the tag to Main.AttributeClicked,
 * while priority taps switch the selected task between Normal and High.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using TalriRen.Core;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using TalriRen.Droid.Client.Activities;
using TalriRen.Droid.Client.CustomViews;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using Vernacular;
using Java.Lang;
using System.Collections.Generic;
using System.ComponentModel;

using Math = System.Math;
using System.Linq;
using Object = Java.Lang.Object;

namespace TalriRen.Droid.Client
{
    public class AttributeBarFragment : Fragment
    {
        ImageView _btnPriority;
        OBVANEX_HelveticaTV _tvPriority;
        OBVANEX_HelveticaTV _tvTime;
        OBVANEX_HelveticaTV _tvLabels;
        OBVANEX_HelveticaTV _tvShare;
        OBVANEX_HelveticaTV _tvNotes;
        OBVANEX_HelveticaTV _tvPriorityBottom;
        OBVANEX_HelveticaTV _tvTimeBottom;
        OBVANEX_HelveticaTV _tvShareBottom;
        OBVANEX_HelveticaTV _tvLabelsBottom;
        OBVANEX_HelveticaTV _tvNotesBottom;
        LinearLayout _llPriority;
        LinearLayout _llTime;
        LinearLayout _llShare;
        LinearLayout _llLabels;
        LinearLayout _llNotes;
        LinearLayout _llFloater;
        /// <summary>
        /// Cache for the top bar fragment, filled on first successful lookup by the TopBarFrag
        /// property.
        /// </summary>
        TopBarFragment topBarFrag;
        LinearLayout llAttributes;

        TasksViewModel _vmTasks;
        readonly AttributesViewModel _vmAttributes;
        readonly NotesViewModel _vmNotes;
        readonly SharedViewModel _vmShared;
        readonly LabelsViewModel _vmLabels;
        readonly TimeViewModel _vmTime;

        PropertyChangedEventHandler _tasksChanged;
        PropertyChangedEventHandler _attributesChanged;
        PropertyChangedEventHandler _notesChanged;
        PropertyChangedEventHandler _sharedChanged;
        PropertyChangedEventHandler _labelsChanged;

        /// <summary>
        /// Its height sizes the floater, so the floater covers one attribute column from top to
        /// bottom of the slider.
        /// </summary>
        RelativeLayout _attributesSlider;
        /// <summary>
        /// Bottom edge of _llTime in its parent's coordinates, rewritten on every global layout
        /// pass by the handler set up in Init.
        /// </summary>
        int height;
        /// <summary>
        /// Looks the fragment up only while the cache is null, so a failed lookup is simply retried
        /// on the next access.
        /// </summary>
        private TopBarFragment TopBarFrag
        {
            get
            {
                if (topBarFrag == null)
                {
                    topBarFrag = Activity.FragmentManager.FindFragmentById<TopBarFragment>(Resource.Id.topBarFrag);
                }

                return topBarFrag;
            }
        }

        /// <summary>
        /// All view models come from ServiceContainer at construction; _vmTasks alone is not
        /// readonly because OnAttach resolves it again.
        /// </summary>
        public AttributeBarFragment() : base()
        {
            _vmTasks = ServiceContainer.Resolve<TasksViewModel>();
            _vmAttributes = ServiceContainer.Resolve<AttributesViewModel>();
            _vmNotes = ServiceContainer.Resolve<NotesViewModel>();
            _vmLabels = ServiceContainer.Resolve<LabelsViewModel>();
            _vmShared = ServiceContainer.Resolve<SharedViewModel>();
            _vmTime = ServiceContainer.Resolve<TimeViewModel>();
        }

        /// <summary>
        /// -1 means no attribute has been tapped yet; otherwise it holds the AttributeFragmentKind
        /// value of the last tapped attribute, which HandleAttributeClick compares against.
        /// </summary>
        int selectedFragmentIndex = -1;

        /// <summary>
        /// Only hides the floater; its size and position stay as they were for the next time it is
        /// shown.
        /// </summary>
        public void HideFloater()
        {
            _llFloater.Visibility = ViewStates.Gone;
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            _vmTasks = ServiceContainer.Resolve<TasksViewModel>();
        }

        /// <summary>
        /// Does nothing unless the fragment is added and has a view, since every step writes to
        /// views found in Init.
        /// </summary>
        public void SetValues(OBVANEX_Task task)
        {
            if (IsAdded)
            {
                if (View == null)
                    return;
                
                // Sets the priority text first so a null task still leaves it empty; the switch
                // below then adjusts colour, icon and visibility.
                _tvPriorityBottom.Text = task != null && task.Priority == (int)ETaskPriority.High ? Catalog.GetString("High", "Priority") : string.Empty;
                //set out task priority tool here
                if (task != null)
                {
                    // Priority values other than Normal and High fall to default and leave the
                    // icon and visibility as they were.
                    switch ((ETaskPriority)task.Priority)
                    {
                        case ETaskPriority.Normal:
                            _tvPriorityBottom.Text = string.Empty;
                            _btnPriority.SetBackgroundResource(Resource.Drawable.priority_normal);
                            _tvPriorityBottom.Visibility = ViewStates.Invisible;
                            break;
                        case ETaskPriority.High:
                            _tvPriorityBottom.SetTextColor(Resources.GetColor(Resource.Color.actionbar_yellow));
                            _btnPriority.SetBackgroundResource(Resource.Drawable.priority_high);
                            _tvPriorityBottom.Visibility = ViewStates.Visible;
                            break;
                        default:
                            break;
                    }
                }

                // A missing task or one with an ID of zero or less gets its summaries cleared
                // instead of looked up.
                if (task != null && task.ID > 0)
                {
                    int id = task.ID;

                    _tvNotesBottom.Text = _vmAttributes.GetNoteBottomText(id);
                    _tvLabelsBottom.Text = _vmAttributes.GetLabelBottomText(id);
                    _tvShareBottom.Text = _vmAttributes.GetSharedBottomText(id);
                    
                    // The formatter needs the Activity, which is present here because IsAdded was
                    // checked above.
                    var fmt = new DateTimeFormatter(Activity);
                    _tvTimeBottom.Text = EditItemViewModel.GetAttribute2Text(task, fmt.FormatDateNoYear);
                    // Has an effect only while the fragment is visible; otherwise the texts are
                    // set but the row is not shown or hidden.
                    HandleBottom();
                }

                
                else
                    ClearBottomData();
            }
        }

        /// <summary>
        /// Empties the four texts and hides all five bottom views, but does not call HandleBottom,
        /// so the view-pager position is not recalculated here.
        /// </summary>
        void ClearBottomData()
        {
            _tvNotesBottom.Text = string.Empty;
            _tvLabelsBottom.Text = string.Empty;
            _tvShareBottom.Text = string.Empty;
            _tvTimeBottom.Text = string.Empty;
            _tvPriorityBottom.Visibility = ViewStates.Gone;
            _tvNotesBottom.Visibility = ViewStates.Gone;
            _tvLabelsBottom.Visibility = ViewStates.Gone;
            _tvShareBottom.Visibility = ViewStates.Gone;
            _tvTimeBottom.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Subscribes handlers that are removed again in OnDestroyView;
        /// OnCreateView is the only caller.
        /// </summary>
        void SetPropertyChanges()
        {            
            
            // Each handler is stored in a field as well as subscribed, because a lambda can only
            // be removed later through the same delegate instance.
            _vmTasks.PropertyChanged += _tasksChanged = (sender, e) =>
            {
                if (e.PropertyName == "DueTime")
                {
                    // Reads the selected item as an OBVANEX_Task, so this handler relies on a task
                    // being selected when DueTime changes.
                    DateTime? dtEndTime = (_vmTasks.SelectedItem as OBVANEX_Task).EndDate;

                    if (dtEndTime != null && !(_vmTasks.SelectedItem as OBVANEX_Task).AllDay)
                    {
                        DateTime temp = (DateTime)dtEndTime;
                        // The short-time pattern depends on the current culture; for an end time
                        // of 14:30, en-US gives "2:30 PM".
                        _tvTimeBottom.Text = temp.ToString("t");
                        if (temp.ToString("t").Length > 0)
                            HandleBottom();

                        // Resources needs an attached activity, hence the IsAdded guard around the
                        // colour change.
                        if (IsAdded) _tvTimeBottom.SetTextColor(Resources.GetColor(Resource.Color.actionbar_gray));
                    }
                    
                    else
                        _tvTimeBottom.Visibility = ViewStates.Gone;
                }
            };
            _vmAttributes.PropertyChanged += _attributesChanged = (sender, e) =>
            {
                // "Reset" empties every summary and restores the normal priority icon; with all
                // texts empty, HandleBottom hides the row.
                if (e.PropertyName == "Reset")
                {
                    _tvTimeBottom.Text = string.Empty;
                    _tvLabelsBottom.Text = string.Empty;
                    _tvNotesBottom.Text = string.Empty;
                    _tvShareBottom.Text = string.Empty;
                    _tvPriorityBottom.Text = string.Empty;
                    _btnPriority.SetBackgroundResource(Resource.Drawable.priority_normal);
                    HandleBottom();
                }
                
                
            };
            // Only reacts when the selected task has a Notes list; a null list leaves the notes
            // text unchanged.
            _vmNotes.PropertyChanged += _notesChanged = (sender, e) =>
                {
                    // A positive note count shows the count; dropping to zero clears the text.
                    if (e.PropertyName == "Notes" && (_vmTasks.SelectedItem as OBVANEX_Task).Notes != null)
                    {
                        int notes = (_vmTasks.SelectedItem as OBVANEX_Task).Notes.Count; 

                        if (notes > 0)
                        {
                            _tvNotesBottom.Text = notes.ToString();
                            HandleBottom();
                        }
                        else
                        {
                            _tvNotesBottom.Text = string.Empty;
                            HandleBottom();
                        }
                    }
                };
            // A count of zero shows BlankString without calling HandleBottom, so the row's
            // visibility waits for the next change that does.
            _vmShared.PropertyChanged += _sharedChanged = (sender, e) =>
                {
                    if (e.PropertyName == "Shared")
                    {
                        int count = (_vmTasks.SelectedItem as OBVANEX_Task).ShareParticipants.Count;

                        if (count == 0)
                            _tvShareBottom.Text = _vmAttributes.BlankString;
                        else
                        {
                            _tvShareBottom.Text = count.ToString();
                            HandleBottom();
                        }
                        
                    }
                };

            _vmLabels.PropertyChanged += _labelsChanged = (sender, e) =>
                {
                    // One label shows its name, found in MasterLabels by MasterLabelID, and First
                    // throws when none matches; two or more show the count, e.g. three labels show
                    // "3".
                    if (e.PropertyName == "LabelsOfTask")
                    {
                        int count = (_vmTasks.SelectedItem as OBVANEX_Task).Labels.Count;

                        if (count == 0)
                            _tvLabelsBottom.Text = _vmAttributes.BlankString;
                        else if (count == 1)
                        {
                            _tvLabelsBottom.Text = _vmLabels.MasterLabels.First(l => l.ID == (_vmTasks.SelectedItem as OBVANEX_Task).Labels[0].MasterLabelID).LabelText;
                            HandleBottom();
                        }
                        else
                        {
                            _tvLabelsBottom.Text = (_vmTasks.SelectedItem as OBVANEX_Task).Labels.Count.ToString();
                            HandleBottom();
                        }                            
                    }
                };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflating with a null root means the root's layout parameters from the XML are not
            // applied; the fragment manager attaches the returned view.
            var v = inflater.Inflate(Resource.Layout.AttributeBarFragment, null);

            // Init must run before the other steps, as they all use the view fields it fills.
            Init(v);
            SetTags();
            SetClicks();

            // Values are filled before subscribing, so the handlers only see changes that come
            // after the view exists.
            SetValues(_vmTasks.SelectedItem);
            SetPropertyChanges();


            return v;
        }

        /// <summary>
        /// Removing the handlers here keeps the view models from updating views of a destroyed
        /// layout and stops a recreated view from receiving every event twice.
        /// </summary>
        public override void OnDestroyView()
        {
            _vmTasks.PropertyChanged -= _tasksChanged;
            _vmAttributes.PropertyChanged -= _attributesChanged;
            _vmNotes.PropertyChanged -= _notesChanged;
            _vmShared.PropertyChanged -= _sharedChanged;
            _vmLabels.PropertyChanged -= _labelsChanged;
            base.OnDestroyView();
        }

        void Init(View v)
        {
            _btnPriority = v.FindViewById<ImageView>(Resource.Id.btnPriority);
            _tvPriority = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPriority);
            _tvTime = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvTime);
            _tvShare = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvShare);
            _tvLabels = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvLabels);
            _tvNotes = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvNotes);
            _tvPriorityBottom = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvPriorityBottom);
            _tvTimeBottom = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvTimeBottom);
            _tvShareBottom = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvShareBottom);
            _tvLabelsBottom = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvLabelsBottom);
            _tvNotesBottom = v.FindViewById<OBVANEX_HelveticaTV>(Resource.Id.tvNotesBottom);
            _llFloater = v.FindViewById<LinearLayout>(Resource.Id.llFloater);
            _llPriority = v.FindViewById<LinearLayout>(Resource.Id.llPriority);
            _llTime = v.FindViewById<LinearLayout>(Resource.Id.llTime);
            _llShare = v.FindViewById<LinearLayout>(Resource.Id.llShare);
            _llLabels = v.FindViewById<LinearLayout>(Resource.Id.llLabels);
            _llNotes = v.FindViewById<LinearLayout>(Resource.Id.llNotes);

            llAttributes = v.FindViewById<LinearLayout>(Resource.Id.llAtrributes);

            // This handler is never removed, so it runs on every layout pass and keeps height and
            // the shared bottom-text height in ClientConstants current.
            _llTime.ViewTreeObserver.GlobalLayout += (sender, e) =>
            {
                height = (int)_llTime.GetY() + _llTime.Height;

                ClientConstants.HEIGHTOFATTRIBUTEBARS_BOTTOM_TEXT_HEIGHT = _tvNotesBottom.Height;
            };

            _tvPriority.Text = Catalog.GetString("Priority");
            _tvTime.Text = Catalog.GetString("Time");
            _tvShare.Text = Catalog.GetString("Share");
            _tvLabels.Text = Catalog.GetString("Labels");
            _tvNotes.Text = Catalog.GetString("Notes");

            _attributesSlider = v.FindViewById<RelativeLayout>(Resource.Id.attributesSlider);
        }

        /// <summary>
        /// Tags are boxed Java ints that HandleAttributeClick casts back to get the kind; priority
        /// has no tag because it has its own click handler.
        /// </summary>
        void SetTags()
        {
            _llTime.Tag = (Object)(int)AttributeClicked.AttributeFragmentKind.DateTime;
            _llShare.Tag = (Object)(int)AttributeClicked.AttributeFragmentKind.Share;
            _llLabels.Tag = (Object)(int)AttributeClicked.AttributeFragmentKind.Label;
            _llNotes.Tag = (Object)(int)AttributeClicked.AttributeFragmentKind.Note;
        }

        void SetClicks()
        {
            _llPriority.Click += HandlePriorityClick;
            _llTime.Click += HandleAttributeClick;
            _llShare.Click += HandleAttributeClick;
            _llLabels.Click += HandleAttributeClick;
            _llNotes.Click += HandleAttributeClick;
        }

        /// <summary>
        /// Shows all five bottom texts together, then resizes the floater to one label column wide
        /// and the slider's height so it matches the taller bar.
        /// </summary>
        void ShowBottomText()
        {
            _tvPriorityBottom.Visibility = ViewStates.Visible;
            _tvTimeBottom.Visibility = ViewStates.Visible;
            _tvShareBottom.Visibility = ViewStates.Visible;
            _tvLabelsBottom.Visibility = ViewStates.Visible;
            _tvNotesBottom.Visibility = ViewStates.Visible;

            _llFloater.LayoutParameters = new RelativeLayout.LayoutParams(_llLabels.Width, _attributesSlider.Height);
            _llFloater.Invalidate();
            _attributesSlider.Invalidate();
        }

        /// <summary>
        /// Sets each view to Gone, so hidden views take no space and the bar shrinks.
        /// </summary>
        static void HideViews(List<OBVANEX_HelveticaTV> views)
        {
            foreach (var item in views)
            {
                item.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Hides the bottom texts, asks the labels column to lay out again and resizes the floater,
        /// then also hides the floater.
        /// </summary>
        public void HideBottomText()
        {
            List<OBVANEX_HelveticaTV> views = new List<OBVANEX_HelveticaTV>
            {
                _tvPriorityBottom,
                _tvTimeBottom,
                _tvShareBottom,
                _tvLabelsBottom,
                _tvNotesBottom,
            };

            HideViews(views);
            _llLabels.RequestLayout();

            _llFloater.LayoutParameters = new RelativeLayout.LayoutParams(_llLabels.Width, _attributesSlider.Height);

            HideFloater();
        }

        /// <summary>
        /// Any non-empty bottom text shows the whole row; only when all five are empty is it
        /// hidden. Nothing happens while the fragment is not visible.
        /// </summary>
        public void HandleBottom()
        {
            if (IsVisible)
            {
                if (_tvPriorityBottom.Text != string.Empty
                    || _tvTimeBottom.Text != string.Empty
                    || _tvShareBottom.Text != string.Empty
                    || _tvLabelsBottom.Text != string.Empty
                    || _tvNotesBottom.Text != string.Empty)
                {
                    ShowBottomText();
                }
                else
                {
                    HideBottomText();
                }

                // Posting waits until after the next layout, so the panel's height already
                // reflects the shown or hidden row. For example, a panel at Y 120 that is 80 high
                // puts the view pager at Y 200.
                var attributesBar = Activity.FindViewById<RelativeLayout>(Resource.Id.attributesPanel);

                attributesBar.Post(delegate
                {
                    _llFloater.LayoutParameters = new RelativeLayout.LayoutParams(_llLabels.Width, _attributesSlider.Height);

                    var viewPager = Activity.FindViewById<LinearLayout>(Resource.Id.viewPagerLayout);
                    viewPager.SetY(attributesBar.GetY() + attributesBar.Height);
                });
            }
        }

        /// <summary>
        /// Sends the Done editor action to the top bar's task input and clears its focus, which
        /// closes the keyboard before an attribute panel opens.
        /// </summary>
        void CloseKeyboard()
        {
            if (TopBarFrag != null && TopBarFrag.TaskInputEditText != null)
            {
                TopBarFrag.TaskInputEditText.OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
                TopBarFrag.TaskInputEditText.ClearFocus();
            }
        }

        void HandlePriorityClick(object sender, EventArgs e)
        {
            // Without a selected task there is nothing to change, so the click is ignored.
            if (_vmTasks.SelectedItem == null) return;

            CloseKeyboard();
            
            // Toggles on the selected task's stored priority, so the first tap always switches
            // away from what SetValues showed.
            switch ((ETaskPriority)_vmTasks.SelectedItem.Priority)
            {
                case ETaskPriority.Normal:
                    _tvPriorityBottom.Text = Catalog.GetString("High");
                    _tvPriorityBottom.SetTextColor(Color.Red);
                    _btnPriority.SetBackgroundResource(Resource.Drawable.priority_high);
                    // The new priority is written straight into the selected task; RaisePriority
                    // below then announces it.
                    _vmTasks.SelectedItem.Priority = (int)ETaskPriority.High;
                    HandleBottom();
                    break;
                case ETaskPriority.High:
                    _tvPriorityBottom.Text = Catalog.GetString("Normal", "Priority");
                    _btnPriority.SetBackgroundResource(Resource.Drawable.priority_normal);
                    _tvPriorityBottom.SetTextColor(Resources.GetColor(Resource.Color.dark));
                    _vmTasks.SelectedItem.Priority = (int)ETaskPriority.Normal;
                    HandleBottom();
                    break;
                default:
                    break;
            }
            //raises an event to cascade up to the Node
            _vmTasks.RaisePriority();
        }

        // Put the floater in the correct position based on which attributebar was clicked
        public void HandleFloaterLocationAndVisibility(int tag)
        {
            //re-position the attribute floater from the previous tag
            _llFloater.Visibility = ViewStates.Visible;
            // The floater is shown and resized before it moves; an unknown tag leaves it at its
            // previous position.
            _llFloater.LayoutParameters = new RelativeLayout.LayoutParams(_llLabels.Width, _attributesSlider.Height);
            _llFloater.SetBackgroundColor(Resources.GetColor(Resource.Color.translucentGrayBackground));

            switch (tag)
            {
                case (int)AttributeClicked.AttributeFragmentKind.DateTime:
                    _llFloater.SetX(_llTime.GetX());
                    _llFloater.SetY(_llTime.GetY());
                    break;
                case (int)AttributeClicked.AttributeFragmentKind.Share:
                    _llFloater.SetX(_llShare.GetX());
                    _llFloater.SetY(_llShare.GetY());
                    break;
                case (int)AttributeClicked.AttributeFragmentKind.Label:
                    _llFloater.SetX(_llLabels.GetX());
                    _llFloater.SetY(_llLabels.GetY());
                    break;
                case (int)AttributeClicked.AttributeFragmentKind.Note:
                    _llFloater.SetX(_llNotes.GetX());
                    _llFloater.SetY(_llNotes.GetY());
                    break;
                default:
                    break;
            }
        }

        void HandleAttributeClick(object sender, EventArgs e)
        {
            CloseKeyboard();
            // Unboxes the kind stored by SetTags, so only the four tagged layouts can use this
            // handler.
            int tag = (int)(sender as LinearLayout).Tag;

            // On the first tap the floater snaps into place without animation, because there is no
            // earlier position to animate from.
            if(selectedFragmentIndex == -1)
            {
                selectedFragmentIndex = tag;
                HandleFloaterLocationAndVisibility(tag);

                ((Main)Activity).AttributeClicked(tag);

                return;
            }

            // Only a zero result is tested, meaning the same attribute was tapped again; e.g. last
            // tag 2 and tag 2 gives 0.
            int sub = (int)Math.Abs(selectedFragmentIndex - tag);

            //runs when the fragment view is open, and the attribute clicked is the active one.
            if (((Main)Activity).isSliderOpen
                && sub == 0)
            {
                // isSliderOpen is read before AttributeClicked runs, so it reflects the state
                // before this tap.
                _llFloater.Visibility = ViewStates.Gone;
            }

            //Either switching attributebars or closing slider after switching
            else if (sub == 0)
            {
                _llFloater.Visibility = ViewStates.Visible;
            }

            //Else we're animating, runs when switching attribute view
            else
            {
                // Only X is animated, so the floater keeps its current Y; its visibility is set
                // when the animation ends.
                _llFloater
                .Animate()
                .X(((View)sender).GetX())
                .SetListener(new AnimationEndListener(() =>
                {
                    _llFloater.Visibility = ViewStates.Visible;
                }));
            }

            ((Main)Activity).AttributeClicked(tag);
            // Stored after AttributeClicked, so the next tap is compared with this one.
            selectedFragmentIndex = tag;
        }
    }
}
