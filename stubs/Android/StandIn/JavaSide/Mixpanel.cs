// Stand-in "Java side" of the Mixpanel Java library (com.mixpanel.mixpanelapi): messages are built
// and batched as the library does; a delivery prints the batch to the device log and fails with
// java.io.IOException while the device has no network.
using System;
using System.Collections.Generic;
using Org.Json;

namespace StandIn.JavaSide
{
    [JavaClass("com/mixpanel/mixpanelapi/MessageBuilder")]
    public class MessageBuilder
    {
        readonly string token;

        public MessageBuilder(string token)
        {
            this.token = token;
        }

        /// <summary>An event message: {"envelope_version":1,"message_type":"event","message":{"event":name,"properties":{...}}}.</summary>
        public JSONObject @event(string distinctId, string eventName, JSONObject properties)
        {
            var props = new JSONObject();
            props.Put("token", token);
            props.Put("time", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            props.Put("mp_lib", "jdk");
            if (distinctId != null)
                props.Put("distinct_id", distinctId);
            if (properties != null)
                foreach (var name in properties.NameList())
                    props.Put(name, properties.Opt(name));
            var message = new JSONObject();
            message.Put("event", eventName);
            message.Put("properties", props);
            var envelope = new JSONObject();
            envelope.Put("envelope_version", 1);
            envelope.Put("message_type", "event");
            envelope.Put("message", message);
            return envelope;
        }
    }

    [JavaClass("com/mixpanel/mixpanelapi/ClientDelivery")]
    public class ClientDelivery
    {
        internal readonly List<JSONObject> Messages = new List<JSONObject>();

        public ClientDelivery()
        {
        }

        /// <summary>A message has envelope version 1, a known type and a message object.</summary>
        public bool isValidMessage(JSONObject message)
        {
            if (message == null || !message.Has("envelope_version") || !message.Has("message_type") || !message.Has("message"))
                return false;
            if (message.Opt("envelope_version") is not Java.Lang.Number version || version.IntValue() != 1)
                return false;
            string type = message.GetString("message_type");
            if (type != "event" && type != "people")
                return false;
            return message.Opt("message") is JSONObject;
        }

        public void addMessage(JSONObject message)
        {
            // An invalid message is dropped silently here, while the Mixpanel library's addMessage
            // throws MixpanelMessageException for it.
            if (isValidMessage(message))
                Messages.Add(message);
        }
    }

    [JavaClass("com/mixpanel/mixpanelapi/MixpanelAPI")]
    public class MixpanelAPI
    {
        public MixpanelAPI()
        {
        }

        /// <summary>
        /// Nothing is sent in this stub: deliver only writes each message to the device log, or
        /// throws IOException while DeviceState.NetworkOn is false, whereas the Mixpanel library
        /// posts the messages to its servers over HTTP.
        /// </summary>
        public void deliver(ClientDelivery toSend)
        {
            if (!DeviceState.NetworkOn)
                throw new Java.IO.IOException("Unable to reach the Mixpanel servers: no network");
            foreach (var message in toSend.Messages)
                DeviceLog.Print("Mixpanel", "deliver " + message);
            DeviceLog.Print("Mixpanel", "delivered " + toSend.Messages.Count + " message(s)");
        }
    }
}
