using Android.App;
using Android.Media;
using TalriRen.Data;

namespace TalriRen.Droid.Client.Utilities
{
    /// <summary>
    /// The app's short sound effects. Each plays only while the sound effects setting is on.
    /// </summary>
    public static class Sound_Utility
    {
        public static void Swoosh()
        {
            Play(Resource.Raw.swoosh);
        }

        public static void Pop()
        {
            Play(Resource.Raw.pop);
        }

        public static void Delete()
        {
            Play(Resource.Raw.delete);
        }

        private static void Play(int soundResource)
        {
            if (TFMDBManager.GetSettings().SoundEffects != 1)
                return;

            // Each sound gets its own player, released once it has played.
            var player = MediaPlayer.Create(Application.Context, soundResource);
            if (player == null)
                return;
            player.SetOnCompletionListener(new ReleaseOnCompletion());
            player.Start();
        }

        private class ReleaseOnCompletion : Java.Lang.Object, MediaPlayer.IOnCompletionListener
        {
            public void OnCompletion(MediaPlayer mp)
            {
                mp.Release();
            }
        }
    }
}
