/*
 * Lists the stored master labels for one task and lets the user edit, delete and drag-reorder
 * them, writing each change back through LabelsViewModel. swipedItems holds the IDs of labels that
 * SetSwipedAt has put in the swiped state. A swiped row is grayed and shows the grab icon, whose
 * click deletes the label; it also hides the icon that opens the edit dialog. The in-memory
 * _masterLabels list gives the order shown, and it is the list saved on edit and drop.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Mobeta.Android.Dslv;
using TalriRen.Data;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using View = Android.Views.View;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Widget;
using Object = Java.Lang.Object;
using Android.Graphics;
using TalriRen.Droid.Client.Utilities;
using TalriRen.Data.CommonDataObjects.CommonAccountModules;
using TalriRen.Utilities;
using TalriRen.ViewModels;

namespace TalriRen.Droid.Client.Adapters
{
  public class OBVANEX_LabelsAdapter : BaseAdapter, DragSortListView.IDropListener
  {
    const int LABEL_ITEM_RESOURCE = Resource.Layout.LabelsListItem;
    readonly Activity _context;
    private readonly List<OBVANEX_MasterLabel> _masterLabels;
    readonly LayoutInflater inflater;
    private readonly TasksViewModel _vmTask;
    private readonly LabelsViewModel _vmLabel;

    private readonly OBVANEX_Task task;
    /// <summary>
    /// A label ID being present means its row is in the swiped state.
    /// </summary>
    private Dictionary<double, bool> swipedItems;

    public List<OBVANEX_MasterLabel> MasterLabels
    {
      get { return _masterLabels; }
    }

    public OBVANEX_LabelsAdapter(Activity ctx, OBVANEX_Task task)
    {
      this.task = task;
      _context = ctx;
      _masterLabels = TFMDBManager.GetLabels();

      swipedItems = new Dictionary<double, bool>(_masterLabels.Count);
      this._vmLabel = ServiceContainer.Resolve<LabelsViewModel>();
      this._vmTask = ServiceContainer.Resolve<TasksViewModel>();

      this.inflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
    }

    public override int Count
    {
      get { return this._masterLabels.Count; }  // return number of items in your list
    }

    public override Java.Lang.Object GetItem(int position)
    {
      return this._masterLabels[position].ToJavaObject();
    }

    public override long GetItemId(int position)
    {
      return position;
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      // A fresh row is inflated on every call, so the click handlers added below attach to a new
      // view each time rather than piling up on recycled rows.
      View view = this.inflater.Inflate(LABEL_ITEM_RESOURCE, parent, false);
      if (true)
      {
        TextView MLabelText = view.FindViewById<TextView>(Resource.Id.tvLabelsListItem);
        MLabelText.Text = _masterLabels[position].LabelText;
        MLabelText.Typeface = TypeFaceProvider.Helvetica(_context);

        var MIvSwiped = view.FindViewById<ImageView>(Resource.Id.ivLabelDone);
        var MIvGrab = view.FindViewById<ImageView>(Resource.Id.ivLabelMove);
        var ivLabelCheckOff = view.FindViewById<ImageView>(Resource.Id.ivLabelOff);

        // The check icon shows whether the label is currently assigned to this adapter's task.
        ivLabelCheckOff.SetImageResource(_vmLabel.IsLabelForTask(_masterLabels[position], this.task) ? Resource.Drawable.check_off_accept : Resource.Drawable.check_off);

        MIvSwiped.Visibility = this.swipedItems.ContainsKey(_masterLabels[position].ID) ? ViewStates.Gone : ViewStates.Visible;
        MIvGrab.Visibility = !this.swipedItems.ContainsKey(_masterLabels[position].ID) ? ViewStates.Gone : ViewStates.Visible;

        MLabelText.SetTextColor(swipedItems.ContainsKey(_masterLabels[position].ID) ? Color.LightGray : Color.Black);
        // position is captured when the row is built. The NotifyDataSetChanged after removal
        // rebuilds every row, so later clicks see the shifted positions.
        MIvGrab.Click += (sender, e) =>
        {
          _vmLabel.DeleteMasterLabel(_masterLabels[position]);
          _vmLabel.RemoveLabelForTask(_masterLabels[position], task);

          swipedItems.Remove(_masterLabels[position].ID);
          _masterLabels.RemoveAt(position);
          NotifyDataSetChanged();
        };
        MIvSwiped.Click += (sender, e) =>
                             {
                               EditText input = new EditText(_context) { Text = MLabelText.Text };
                               // OK writes the edited text into the in-memory label and saves the
                               // whole list; dismissing the dialog without OK changes nothing.
                               AlertDialog ad = new AlertDialog.Builder(_context, Resource.Style.AlertDialogTheme)
                                             .SetPositiveButton(Resource.String.ok, (dialogSender, dialogEvent) =>
                                             {
                                               this._masterLabels[position].LabelText = input.Text;
                                               _vmLabel.EditMasterLabels(_masterLabels);
                                               NotifyDataSetChanged();
                                             })
                                             .SetView(input)
                                             .Create();
                               ad.Window.Attributes.Gravity = GravityFlags.Center;
                               // -1 and -2 are MATCH_PARENT width and WRAP_CONTENT height, so the
                               // dialog spans the screen width.
                               ad.Window.SetLayout(-1, -2);
                               ad.Window.Attributes.DimAmount = 0.7f;
                               ad.Show();
                             };
      }
      return view;
    }

    /// <summary>
    /// Toggles the swiped state of the label at pos. Entering the state also unassigns the label
    /// from the view model's SelectedItem task rather than the adapter's task field; leaving it
    /// reassigns nothing.
    /// </summary>
    public void SetSwipedAt(int pos)
    {
      if (this.swipedItems.ContainsKey(_masterLabels[pos].ID))
      {
        this.swipedItems.Remove(_masterLabels[pos].ID);
      }
      else
      {
        this.swipedItems.Add(_masterLabels[pos].ID, true);
        _vmLabel.RemoveLabelForTask(_masterLabels[pos], _vmTask.SelectedItem);

      }

      NotifyDataSetChanged();
    }

    public bool GetSwipedAt(int pos)
    {
      return this.swipedItems.ContainsKey(this._masterLabels[pos].ID);
    }
    /// <summary>
    /// Called by DragSortListView on drop: the label is moved, then the new order is saved. Moving
    /// from 0 to 2 in [A,B,C,D] removes A to give [B,C,D], then inserts it at 2 to give [B,C,A,D].
    /// </summary>
    public void Drop(int from, int to)
    {
      OBVANEX_MasterLabel label = this._masterLabels[@from];

      this._masterLabels.RemoveAt(@from);
      this._masterLabels.Insert(to, label);

      _vmLabel.EditMasterLabels(_masterLabels);
      NotifyDataSetChanged();
    }

  }
}
