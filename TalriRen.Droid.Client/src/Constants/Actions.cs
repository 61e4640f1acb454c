/*
 * Defines intent action strings, each made of one shared prefix plus a name. Actions are matched
 * as whole strings, so editing a value breaks any sender or filter still using the old text.
 */
namespace TalriRen.Droid.Client.Constants
{
    static class Actions
    {
        public const string EditManualLink = "me.valtebex.www.EditManualLink";
        public const string SignInToApp = "me.valtebex.www.SignInToApp";
        public const string AddNewTask = "me.valtebex.www.AddNewTask";
        public const string ClearComplete = "me.valtebex.www.ClearComplete";
        public const string OpenApp = "me.valtebex.www.OpenApp";
        public const string WidgetCompleteTask = "me.valtebex.www.WidgetCompleteTask";
        public const string WidgetActionClicked = "me.valtebex.www.WidgetActionClicked";
        public const string WidgetRemoveTask = "me.valtebex.www.WidgetRemoveTask";
    }
}
