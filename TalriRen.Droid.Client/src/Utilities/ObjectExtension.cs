namespace TalriRen.Droid.Client.Utilities
{
    /// <summary>
    /// Carries .NET objects through Android APIs that take Java objects, such as adapter items.
    /// </summary>
    public static class ObjectExtension
    {
        private class JavaHolder : Java.Lang.Object
        {
            public readonly object Instance;

            public JavaHolder(object instance)
            {
                Instance = instance;
            }
        }

        public static Java.Lang.Object ToJavaObject<T>(this T value)
        {
            return new JavaHolder(value);
        }

        /// <summary>
        /// The object that ToJavaObject wrapped; a null or foreign Java object gives the default.
        /// </summary>
        public static T ToNetObject<T>(this Java.Lang.Object value)
        {
            var holder = value as JavaHolder;
            return holder == null ? default(T) : (T)holder.Instance;
        }
    }
}
