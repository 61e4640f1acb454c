namespace TalriRen.Utilities
{
    /// <summary>
    /// What the post-on-wall screen posts ("post_type" extra).
    /// </summary>
    public enum EPostType
    {
        BirthdayPersonal = 0,
        BirthdayFacebook = 1,
        ScheduleTask = 2,
        GoogleShare = 3
    }
}
