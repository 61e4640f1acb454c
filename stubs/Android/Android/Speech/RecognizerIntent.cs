// Stand-in for Mono.Android's Android.Speech.RecognizerIntent: the intent action and extras of the
// speech recognizer (another app on a phone: the stand-in host prints such intents as EXTERNAL).
using Android.Runtime;

namespace Android.Speech
{
    [Register("android/speech/RecognizerIntent", DoNotGenerateAcw = true)]
    public class RecognizerIntent : Java.Lang.Object
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraPrompt = "android.speech.extra.PROMPT";
        public const string ExtraResults = "android.speech.extra.RESULTS";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string LanguageModelFreeForm = "free_form";
        public const string LanguageModelWebSearch = "web_search";

        RecognizerIntent()
        {
        }
    }
}
