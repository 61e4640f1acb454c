namespace TalriRen.Core.Dtos
{
    /// <summary>
    /// A badge the user earned, cached by id in the badges adapter.
    /// </summary>
    public class Badge
    {
    }
}
