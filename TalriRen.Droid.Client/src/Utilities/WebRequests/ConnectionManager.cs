/*
 * Reports whether the device currently has an active network that is connected.
 */
namespace TalriRen.Droid.Client.Utilities.WebRequests
{
   

    using Android.Content;
    using Android.Net;
   
   
    public class ConnectionManager
    {            //This method checks internet connection   
        public static bool IsConnection(Context context)
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);

            // This is null when there is no default network, and that case returns false just like
            // a network that is not connected.
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            if (activeNetworkInfo != null && activeNetworkInfo.IsConnected)
            {
                return true;
            }
            return false;
        }
      
    }
}
