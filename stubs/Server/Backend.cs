// Stand-in of the app's backend server (not the real one): its data, kept in memory, and the
// rules of each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace TalriRen.Server
{
    /// <summary>
    /// Users, their tasks and the forecasts. The Facebook and Google stand-ins give opaque
    /// tokens "fb-token:EMAIL", "google-token:EMAIL" and server codes "google-code:EMAIL"; only
    /// those shapes are accepted. A user's calls carry the user id (X-User-Id) and the device id
    /// (X-Device-Id). Every task change gets the next version number; get-changes answers a
    /// device the tasks changed since it last asked, except the changes it made itself.
    /// </summary>
    public sealed class Backend
    {
        public const int EmailInUse = -300;
        public const int WrongCredentials = -100;

        const string FacebookTokenPrefix = "fb-token:";
        const string GoogleTokenPrefix = "google-token:";
        const string GoogleCodePrefix = "google-code:";

        /// <summary>
        /// SigninMehtod values of the app.
        /// </summary>
        const int ByEmail = 0;
        const int ByFacebook = 1;
        const int ByGoogle = 2;

        public sealed class Reply
        {
            public Reply(int status, JsonObject body)
            {
                Status = status;
                Body = body;
            }

            public int Status { get; }

            public JsonObject Body { get; }
        }

        sealed class User
        {
            public string Id;
            public string Email;
            public string Password;
            public string FirstName;
            public string LastName;
            public string FacebookId;
            public string AccessToken;
            public string GoogleEmail;
            public int SigninMethod;
            public JsonObject Profile = new JsonObject();
        }

        sealed class StoredTask
        {
            public string Id;
            public string OwnerId;
            public JsonObject Document;
            public long Version;
            public string ChangedByUser;
            public string ChangedByDevice;
            public bool Deleted;
        }

        readonly object gate = new object();
        readonly Dictionary<string, User> usersById = new Dictionary<string, User>();
        readonly Dictionary<string, User> usersByEmail = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, StoredTask> tasks = new Dictionary<string, StoredTask>();
        readonly Dictionary<string, long> lastSyncOfDevice = new Dictionary<string, long>();
        readonly Dictionary<string, string> pushTokens = new Dictionary<string, string>();
        readonly Dictionary<string, JsonObject> forecasts = new Dictionary<string, JsonObject>();
        long version;

        #region users

        public Reply SignUp(JsonObject body)
        {
            var email = Text(body, "email");
            var password = Text(body, "password");
            if (!IsEmail(email) || string.IsNullOrEmpty(password))
            {
                return Error(400, "email and password are required");
            }
            lock (gate)
            {
                if (usersByEmail.ContainsKey(email.Trim()))
                {
                    return new Reply(200, new JsonObject { ["errorCode"] = EmailInUse });
                }
                var user = AddUser(email, Text(body, "firstName"), Text(body, "lastName"), ByEmail);
                user.Password = password;
                user.Profile["locale"] = Text(body, "locale");
                return new Reply(200, new JsonObject { ["userId"] = user.Id });
            }
        }

        public Reply LogIn(JsonObject body)
        {
            var email = (Text(body, "email") ?? string.Empty).Trim();
            var password = Text(body, "password");
            lock (gate)
            {
                User user;
                if (!usersByEmail.TryGetValue(email, out user) || user.Password == null || user.Password != password)
                {
                    return new Reply(401, new JsonObject { ["errorCode"] = WrongCredentials });
                }
                return SignedIn(user);
            }
        }

        /// <summary>
        /// A token of another shape is refused (401); "fb-token:" with no address answers
        /// EMAIL_MISSING; an address no user has answers NOT_REGISTERED.
        /// </summary>
        public Reply SignInWithFacebook(JsonObject body)
        {
            var token = Text(body, "token");
            if (token == null || !token.StartsWith(FacebookTokenPrefix, StringComparison.Ordinal))
            {
                return Error(401, "invalid Facebook token");
            }
            var email = token.Substring(FacebookTokenPrefix.Length).Trim();
            if (email.Length == 0)
            {
                return new Reply(200, new JsonObject { ["result"] = "EMAIL_MISSING" });
            }
            if (!IsEmail(email))
            {
                return Error(401, "invalid Facebook token");
            }
            lock (gate)
            {
                User user;
                if (!usersByEmail.TryGetValue(email, out user))
                {
                    return new Reply(200, new JsonObject { ["result"] = "NOT_REGISTERED" });
                }
                user.FacebookId = FacebookIdOf(email);
                user.AccessToken = token;
                user.Profile["facebookId"] = user.FacebookId;
                if (user.Password == null)
                {
                    user.SigninMethod = ByFacebook;
                }
                return SignedIn(user);
            }
        }

        /// <summary>
        /// The server code and the client token (either may be missing, not both) must have their
        /// stand-in shapes and name the same address. A new address makes the account.
        /// </summary>
        public Reply SignInWithGoogle(JsonObject body)
        {
            var fromCode = AddressOf(Text(body, "serverCode"), GoogleCodePrefix);
            var fromToken = AddressOf(Text(body, "clientToken"), GoogleTokenPrefix);
            if (fromCode == string.Empty || fromToken == string.Empty || (fromCode == null && fromToken == null)
                || (fromCode != null && fromToken != null && !string.Equals(fromCode, fromToken, StringComparison.OrdinalIgnoreCase)))
            {
                return Error(401, "invalid Google token or code");
            }
            var email = fromCode ?? fromToken;
            lock (gate)
            {
                User user;
                if (!usersByEmail.TryGetValue(email, out user))
                {
                    var name = email.Substring(0, email.IndexOf('@'));
                    user = AddUser(email, name, null, ByGoogle);
                    user.Profile["locale"] = Text(body, "locale");
                }
                user.GoogleEmail = email;
                return SignedIn(user);
            }
        }

        /// <summary>
        /// Links Google+ to a signed-in user: 201 with the account and profile.
        /// </summary>
        public Reply AuthorizeGoogle(string userId, JsonObject body)
        {
            var email = AddressOf(Text(body, "serverCode"), GoogleCodePrefix);
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                if (string.IsNullOrEmpty(email))
                {
                    return Error(401, "invalid Google code");
                }
                user.GoogleEmail = email;
                return new Reply(201, new JsonObject { ["account"] = AccountJson(user), ["profile"] = user.Profile.DeepClone() });
            }
        }

        public Reply EditAccount(string userId, JsonObject body)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                user.FirstName = TextOr(body, "firstName", user.FirstName);
                user.LastName = TextOr(body, "lastName", user.LastName);
                user.FacebookId = TextOr(body, "facebookId", user.FacebookId);
                user.AccessToken = TextOr(body, "accessToken", user.AccessToken);
                return new Reply(200, new JsonObject { ["account"] = AccountJson(user) });
            }
        }

        public Reply EditProfile(string userId, JsonObject body)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                foreach (var field in body)
                {
                    user.Profile[field.Key] = field.Value == null ? null : field.Value.DeepClone();
                }
                return new Reply(200, new JsonObject { ["profile"] = user.Profile.DeepClone() });
            }
        }

        public Reply SetPushToken(string userId, JsonObject body)
        {
            var uuid = Text(body, "uuid");
            var token = Text(body, "token");
            if (string.IsNullOrEmpty(uuid) || string.IsNullOrEmpty(token))
            {
                return Error(400, "uuid and token are required");
            }
            lock (gate)
            {
                pushTokens[(Find(userId) == null ? string.Empty : userId) + "\n" + uuid] = token;
                return new Reply(200, new JsonObject());
            }
        }

        #endregion

        #region tasks

        /// <summary>
        /// Stores the tasks: one with a known server id ("_id") replaces that task (a "deleted"
        /// one is marked removed), any other is new and gets a server id.
        /// </summary>
        public Reply UploadTasks(string userId, string deviceId, JsonObject body)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                var answer = new JsonArray();
                foreach (var item in (body["tasks"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    var document = (JsonObject)item.DeepClone();
                    var id = Text(document, "_id");
                    StoredTask task;
                    if (string.IsNullOrEmpty(id) || !tasks.TryGetValue(id, out task))
                    {
                        task = new StoredTask { Id = Guid.NewGuid().ToString("N"), OwnerId = user.Id };
                        tasks.Add(task.Id, task);
                    }
                    else if (!IsVisible(task, user))
                    {
                        return Error(403, "task " + id + " is not the user's");
                    }
                    if (string.IsNullOrEmpty(Text(document, "guid")))
                    {
                        document["guid"] = Guid.NewGuid().ToString();
                    }
                    document["_id"] = task.Id;
                    task.Deleted = Flag(document, "deleted");
                    document.Remove("deleted");
                    task.Document = document;
                    Touch(task, user.Id, deviceId);
                    answer.Add(new JsonObject { ["guid"] = Text(document, "guid"), ["_id"] = task.Id });
                }
                return new Reply(200, new JsonObject { ["tasks"] = answer });
            }
        }

        /// <summary>
        /// The user's tasks (own and shared with the user's address) changed since this device
        /// last asked, leaving out the changes this device made; with the account and profile.
        /// </summary>
        public Reply GetChanges(string userId, string deviceId)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                var key = user.Id + "\n" + (deviceId ?? string.Empty);
                long since;
                lastSyncOfDevice.TryGetValue(key, out since);
                var changed = new JsonArray();
                foreach (var task in tasks.Values.Where(t => t.Version > since && IsVisible(t, user)).OrderBy(t => t.Version))
                {
                    if (!string.IsNullOrEmpty(deviceId) && task.ChangedByUser == user.Id && task.ChangedByDevice == deviceId)
                    {
                        continue;
                    }
                    var document = (JsonObject)task.Document.DeepClone();
                    document["deleted"] = task.Deleted;
                    changed.Add(document);
                }
                lastSyncOfDevice[key] = version;
                return new Reply(200, new JsonObject
                {
                    ["tasks"] = changed,
                    ["account"] = AccountJson(user),
                    ["profile"] = user.Profile.DeepClone()
                });
            }
        }

        /// <summary>
        /// Adds a person (name, e-mail) to a task's participants; a user with that address then
        /// gets the task through get-changes.
        /// </summary>
        public Reply ShareTask(string userId, string deviceId, string taskId, JsonObject body)
        {
            var email = (Text(body, "email") ?? string.Empty).Trim();
            if (!IsEmail(email))
            {
                return Error(400, "a valid e-mail address is required");
            }
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                StoredTask task;
                if (!tasks.TryGetValue(taskId ?? string.Empty, out task) || task.Deleted || !IsVisible(task, user))
                {
                    return Error(404, "no such task");
                }
                var shared = task.Document["shared"] as JsonArray;
                if (shared == null)
                {
                    shared = new JsonArray();
                    task.Document["shared"] = shared;
                }
                if (!SharedEmails(task).Contains(email, StringComparer.OrdinalIgnoreCase))
                {
                    shared.Add(new JsonObject { ["name"] = Text(body, "name"), ["email"] = email, ["status"] = "1" });
                    Touch(task, user.Id, deviceId);
                }
                return new Reply(200, new JsonObject { ["task"] = task.Document.DeepClone() });
            }
        }

        #endregion

        #region weather

        /// <summary>
        /// Sets tomorrow's forecast for a place: "latitude", "longitude", "code" (the app's weather
        /// icon code), "high" and "low" (Celsius).
        /// </summary>
        public Reply SetForecast(JsonObject body)
        {
            var latitude = Number(body, "latitude");
            var longitude = Number(body, "longitude");
            var code = Number(body, "code");
            if (!latitude.HasValue || !longitude.HasValue || !code.HasValue)
            {
                return Error(400, "latitude, longitude and code are required");
            }
            var forecast = new JsonObject
            {
                ["code"] = (int)code.Value,
                ["high"] = Number(body, "high"),
                ["low"] = Number(body, "low")
            };
            lock (gate)
            {
                forecasts[PlaceKey(latitude.Value, longitude.Value)] = forecast;
            }
            return new Reply(200, (JsonObject)forecast.DeepClone());
        }

        /// <summary>
        /// Tomorrow's forecast for the place (within about 10 km), or 404.
        /// </summary>
        public Reply GetForecast(double? latitude, double? longitude)
        {
            if (!latitude.HasValue || !longitude.HasValue)
            {
                return Error(400, "latitude and longitude are required");
            }
            lock (gate)
            {
                JsonObject forecast;
                if (!forecasts.TryGetValue(PlaceKey(latitude.Value, longitude.Value), out forecast))
                {
                    return Error(404, "no forecast for this place");
                }
                return new Reply(200, (JsonObject)forecast.DeepClone());
            }
        }

        static string PlaceKey(double latitude, double longitude)
        {
            return Math.Round(latitude, 1).ToString("0.0", CultureInfo.InvariantCulture) + ","
                + Math.Round(longitude, 1).ToString("0.0", CultureInfo.InvariantCulture);
        }

        #endregion

        #region helpers

        User AddUser(string email, string firstName, string lastName, int signinMethod)
        {
            var user = new User
            {
                Id = Guid.NewGuid().ToString("N"),
                Email = email.Trim(),
                FirstName = firstName,
                LastName = lastName,
                SigninMethod = signinMethod
            };
            usersById.Add(user.Id, user);
            usersByEmail.Add(user.Email, user);
            return user;
        }

        User Find(string userId)
        {
            User user;
            return !string.IsNullOrEmpty(userId) && usersById.TryGetValue(userId, out user) ? user : null;
        }

        Reply SignedIn(User user)
        {
            return new Reply(200, new JsonObject
            {
                ["result"] = "SUCCESS",
                ["userId"] = user.Id,
                ["account"] = AccountJson(user),
                ["profile"] = user.Profile.DeepClone()
            });
        }

        static JsonObject AccountJson(User user)
        {
            return new JsonObject
            {
                ["_id"] = user.Id,
                ["email"] = user.Email,
                ["firstName"] = user.FirstName,
                ["lastName"] = user.LastName,
                ["facebookId"] = user.FacebookId,
                ["accessToken"] = user.AccessToken,
                ["signinMethod"] = user.SigninMethod
            };
        }

        void Touch(StoredTask task, string userId, string deviceId)
        {
            task.Version = ++version;
            task.ChangedByUser = userId;
            task.ChangedByDevice = deviceId ?? string.Empty;
        }

        static bool IsVisible(StoredTask task, User user)
        {
            return task.OwnerId == user.Id || SharedEmails(task).Contains(user.Email, StringComparer.OrdinalIgnoreCase);
        }

        static IEnumerable<string> SharedEmails(StoredTask task)
        {
            var shared = task.Document == null ? null : task.Document["shared"] as JsonArray;
            if (shared == null)
            {
                return new string[0];
            }
            return shared.OfType<JsonObject>().Select(s => Text(s, "email")).Where(e => e != null).ToList();
        }

        static string FacebookIdOf(string email)
        {
            unchecked
            {
                long hash = 1469598103934665603L;
                foreach (var c in email.ToLowerInvariant())
                {
                    hash = (hash ^ c) * 1099511628211L;
                }
                return (hash & long.MaxValue).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The address in a stand-in token of this prefix; null when there is no token, empty
        /// when the token has another shape.
        /// </summary>
        static string AddressOf(string token, string prefix)
        {
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }
            if (!token.StartsWith(prefix, StringComparison.Ordinal))
            {
                return string.Empty;
            }
            var email = token.Substring(prefix.Length).Trim();
            return IsEmail(email) ? email : string.Empty;
        }

        static bool IsEmail(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            var at = text.IndexOf('@');
            return at > 0 && at == text.LastIndexOf('@') && text.IndexOf('.', at) > at + 1 && !text.EndsWith(".", StringComparison.Ordinal);
        }

        static Reply Error(int status, string message)
        {
            return new Reply(status, new JsonObject { ["error"] = message });
        }

        static string Text(JsonObject body, string name)
        {
            string value;
            var node = body == null ? null : body[name] as JsonValue;
            return node != null && node.TryGetValue(out value) ? value : null;
        }

        static string TextOr(JsonObject body, string name, string current)
        {
            return body != null && body.ContainsKey(name) ? Text(body, name) : current;
        }

        static bool Flag(JsonObject body, string name)
        {
            bool value;
            var node = body[name] as JsonValue;
            return node != null && node.TryGetValue(out value) && value;
        }

        static double? Number(JsonObject body, string name)
        {
            double value;
            var node = body == null ? null : body[name] as JsonValue;
            return node != null && node.TryGetValue(out value) ? value : (double?)null;
        }

        #endregion
    }
}
