/*
 * Handles a tap on a notification row's action icon. The notifications adapter builds one listener
 * per row with that row's task, and a click passes the tapped view's Context and that task to
 * ActionManager.ActionClicked.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Object = System.Object;
using TalriRen.Data;
using TalriRen.Utilities;
using TalriRen.ViewModels;
using View = Android.Views.View;
using Java.Lang;

namespace TalriRen.Droid.Client.Adapters
{
  class ActionClickListener : Java.Lang.Object, View.IOnClickListener
  {
    private readonly ETaskType taskType;
    private readonly OBVANEX_Task task;
    private readonly TasksViewModel vmTask;

    public ActionClickListener(ETaskType taskType, OBVANEX_Task task)
    {
      this.taskType = taskType;
      this.task = task;
      vmTask = ServiceContainer.Resolve<TasksViewModel>();
    }

 
    public  void OnClick (View v)
    {
      try 
      {
        Utilities.ActionManager.ActionClicked(v.Context, task);

      }
      catch (NullReferenceException e)
      {
        // A NullReferenceException, whether from a null v or from inside ActionClicked, is logged
        // along with v's state instead of crashing the tap.
        OBVANEXApp.LogException(e, false, extraData: new Dictionary<string, string>{ {"v", v==null? "is null":v.ToString()}});
      }
    }
  }
}
