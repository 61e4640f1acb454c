using TalriRen.Data.CommonDataObjects;

namespace TalriRen.Core.Dtos
{
    /// <summary>
    /// Pixels per density-independent pixel of the screen, which sizes the badge cells.
    /// </summary>
    public static class GooglePixelsPerDipResolution
    {
        public static float ResolutionDivisor
        {
            get { return Helper.ScreenDensity; }
        }
    }
}
