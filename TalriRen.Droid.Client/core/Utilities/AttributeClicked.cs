namespace TalriRen.Utilities
{
    /// <summary>
    /// The attribute tabs under a task being edited; the tab views carry the kind as their tag.
    /// </summary>
    public class AttributeClicked
    {
        public enum AttributeFragmentKind
        {
            DateTime = 0,
            Share = 1,
            Label = 2,
            Note = 3
        }
    }
}
