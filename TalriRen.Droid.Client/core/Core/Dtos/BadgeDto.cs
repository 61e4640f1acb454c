namespace TalriRen.Core.Dtos
{
    /// <summary>
    /// A badge as shown in the badges grid: its image address and the catalog key of its name.
    /// </summary>
    public class BadgeDto
    {
        public string Icon { get; set; }

        public string Name { get; set; }
    }
}
