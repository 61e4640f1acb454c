/*
 * Exposes the constant Share, 1000, so callers reuse one value.
 */
namespace TalriRen.Droid.Client
{
    public static class Notifications
    {
        public const int Share = 1000;
    }
}
