/*
 * Holds one sound choice: a title, its URI kept as a string, and a selected flag; the
 * parameterless constructor leaves them null and false.
 */
using System;
using Android.Net;

namespace TalriRen.Droid.Client
{
    public class OBVANEX_SoundModel
    {
        public OBVANEX_SoundModel(string title, string uri, bool selected)
        {
            Title = title;
            Uri = uri;
            Selected = selected;
        }

        public OBVANEX_SoundModel()
        {

        }
        public string Title { get; set; }
        public string Uri { get; set; }
        public bool Selected { get; set; }
    }
}
