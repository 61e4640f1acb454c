/*
 * Checks the Android library bindings the app calls (analytics delivery, Facebook app events and
 * the Java type registrations) by reading what the Java side writes to StandIn.DeviceLog and by
 * switching StandIn.DeviceState. The log and the device state are shared by all tests. The
 * assembly attribute below turns off parallel runs for the whole test assembly, so the database
 * tests also run one at a time.
 */
using System;
using System.Linq;
using Com.Mixpanel.Mixpanelapi;
using Org.Json;
using Xamarin.Facebook;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalriRen.Tests
{
    public class BindingTests
    {
        [Fact]
        public void ClientDeliveryAcceptsAMessageBuilderEventAndRefusesAMalformedMessage()
        {
            var props = new JSONObject();
            props.Put("screen", "Main");
            // Event takes the distinct id, the event name and the properties, and nests them under
            // "message".
            var message = new MessageBuilder("token").Event("device-1", "AppLaunch", props);
            var delivery = new ClientDelivery();

            Assert.True(delivery.IsValidMessage(message));
            Assert.Equal("AppLaunch", message.GetJSONObject("message").GetString("event"));
            Assert.Equal("Main", message.GetJSONObject("message").GetJSONObject("properties").GetString("screen"));
            var malformed = new JSONObject();
            malformed.Put("event", "AppLaunch");
            // A bare top-level event without the nested message object is not a valid message.
            Assert.False(delivery.IsValidMessage(malformed));

            delivery.AddMessage(message);
            delivery.AddMessage(malformed);
            new MixpanelAPI().Deliver(delivery);
            // Both messages were added but only one is reported delivered. Contains is used
            // because the log also holds lines from other tests.
            Assert.Contains("Mixpanel: delivered 1 message(s)", StandIn.DeviceLog.Lines);
        }

        [Fact]
        public void MixpanelDeliveryWithoutNetworkThrowsIOException()
        {
            // The network flag is global device state, so finally turns it back on for the tests
            // that follow.
            StandIn.DeviceState.NetworkOn = false;
            try
            {
                Assert.Throws<Java.IO.IOException>(() => new MixpanelAPI().Deliver(new ClientDelivery()));
            }
            finally
            {
                StandIn.DeviceState.NetworkOn = true;
            }
        }

        [Fact]
        public void AppEventsLoggerCallsReachTheJavaSide()
        {
            var context = new Android.App.Activity();
            AppEventsLogger.ActivateApp(context);
            AppEventsLogger.NewLogger(context, "app-id").LogEvent("TaskAdded", 2.0);
            AppEventsLogger.DeactivateApp(context);

            var log = StandIn.DeviceLog.Lines;
            // The last activateApp line marks this test's run, since earlier tests may have
            // written the same lines.
            int activate = log.ToList().LastIndexOf("FacebookAppEvents: activateApp Activity");
            Assert.True(activate >= 0);
            // The 2.0 passed as valueToSum is written as 2.
            Assert.Contains("FacebookAppEvents: logEvent app-id Activity TaskAdded valueToSum=2", log.Skip(activate));
            Assert.Equal("FacebookAppEvents: deactivateApp Activity", log.Last());
        }

        [Fact]
        public void TypeRegistrationsMapAJavaClassToItsManagedType()
        {
            // The registrations type is looked up by name in the binding assembly; passing true
            // makes GetType throw if it is absent.
            var registrations = typeof(AppEventsLogger).Assembly.GetType("Java.Interop.__TypeRegistrations", true);
            registrations.GetMethod("RegisterPackages").Invoke(null, null);

            Assert.Equal(typeof(AppEventsLogger), Java.Interop.TypeManager.GetJavaToManagedType("com/facebook/AppEventsLogger"));
            Assert.Equal(typeof(FacebookOperationCanceledException), Java.Interop.TypeManager.GetJavaToManagedType("com/facebook/FacebookOperationCanceledException"));
            // A Java class with no registration maps to null rather than throwing.
            Assert.Null(Java.Interop.TypeManager.GetJavaToManagedType("com/facebook/NoSuchClass"));
        }

        [Fact]
        public void FacebookExceptionCarriesItsJavaSideMessage()
        {
            var error = new FacebookOperationCanceledException("login cancelled");
            Assert.Equal("login cancelled", error.Message);
        }
    }
}
