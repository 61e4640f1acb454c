namespace TalriRen.ViewModels
{
    /// <summary>
    /// View model of the post-on-wall screen; the screen resolves it but posts through its own
    /// Facebook and Google+ helpers, so it holds nothing yet.
    /// </summary>
    public class PostOnWallViewModel
    {
    }
}
