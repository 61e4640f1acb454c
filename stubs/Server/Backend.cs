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
            public readonly List<JsonObject> SubAccounts = new List<JsonObject>();
            public bool TaskRabbitLinked;
        }

        /// <summary>
        /// A bill provider of the catalogue. Type is the app's EMyLinksListResourceType (0
        /// financial, 1 service); Fields are the labels of its log-in form, the second one the
        /// password.
        /// </summary>
        sealed class Provider
        {
            public string Id;
            public string Name;
            public int Type;
            public bool Popular;
            public string Url;
            public string[] Fields;
        }

        /// <summary>
        /// An account at the bill service (PageOnce) that links providers; OwnerId is the user it
        /// is connected to, or null.
        /// </summary>
        sealed class BillServiceAccount
        {
            public string Email;
            public string Password;
            public string OwnerId;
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
        readonly Dictionary<string, BillServiceAccount> billServiceAccounts = new Dictionary<string, BillServiceAccount>(StringComparer.OrdinalIgnoreCase);
        readonly List<Provider> providers = new List<Provider>
        {
            NewProvider("101", "Chase", 0, true, "https://www.chase.com"),
            NewProvider("102", "Bank of America", 0, true, "https://www.bankofamerica.com"),
            NewProvider("103", "Wells Fargo", 0, true, "https://www.wellsfargo.com"),
            NewProvider("104", "American Express", 0, false, "https://www.americanexpress.com"),
            NewProvider("105", "Capital One", 0, false, "https://www.capitalone.com"),
            NewProvider("106", "Discover Card", 0, false, "https://www.discover.com", "Account Number"),
            NewProvider("201", "AT&T", 1, true, "https://www.att.com"),
            NewProvider("202", "Verizon Wireless", 1, true, "https://www.verizon.com"),
            NewProvider("203", "Comcast Xfinity", 1, true, "https://www.xfinity.com"),
            NewProvider("204", "Con Edison", 1, false, "https://www.coned.com", "Account Number"),
            NewProvider("205", "Pacific Gas and Electric", 1, false, "https://www.pge.com"),
            NewProvider("206", "T-Mobile", 1, false, "https://www.t-mobile.com")
        };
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
                // The id is computed from the address, so the same address always gets the same
                // id. A real Facebook user id is assigned by Facebook and cannot be derived from
                // an address.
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
        /// Sets tomorrow's (or today's) forecast for a place: "latitude", "longitude", "code" (the
        /// app's weather icon code), "high" and "low" (Celsius).
        /// </summary>
        public Reply SetForecast(JsonObject body, bool today = false)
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
                forecasts[PlaceKey(latitude.Value, longitude.Value, today)] = forecast;
            }
            return new Reply(200, (JsonObject)forecast.DeepClone());
        }

        /// <summary>
        /// Tomorrow's (or today's) forecast for the place (within about 10 km), or 404.
        /// </summary>
        public Reply GetForecast(double? latitude, double? longitude, bool today = false)
        {
            if (!latitude.HasValue || !longitude.HasValue)
            {
                return Error(400, "latitude and longitude are required");
            }
            lock (gate)
            {
                JsonObject forecast;
                if (!forecasts.TryGetValue(PlaceKey(latitude.Value, longitude.Value, today), out forecast))
                {
                    return Error(404, "no forecast for this place");
                }
                return new Reply(200, (JsonObject)forecast.DeepClone());
            }
        }

        static string PlaceKey(double latitude, double longitude, bool today)
        {
            return (today ? "today:" : "tomorrow:") + Math.Round(latitude, 1).ToString("0.0", CultureInfo.InvariantCulture) + ","
                + Math.Round(longitude, 1).ToString("0.0", CultureInfo.InvariantCulture);
        }

        #endregion

        #region my links

        static Provider NewProvider(string id, string name, int type, bool popular, string url, params string[] moreFields)
        {
            return new Provider { Id = id, Name = name, Type = type, Popular = popular, Url = url, Fields = new[] { "User ID", "Password" }.Concat(moreFields).ToArray() };
        }

        /// <summary>
        /// The catalogue's providers of a type, by name: the popular ones, or those whose name
        /// holds the term (all of the type for an empty term).
        /// </summary>
        public Reply ListProviders(int? type, bool popular, string term)
        {
            term = (term ?? string.Empty).Trim();
            var list = new JsonArray();
            foreach (var provider in providers.Where(p => (!type.HasValue || p.Type == type.Value) && (!popular || p.Popular)
                && p.Name.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase))
            {
                list.Add(new JsonObject { ["id"] = provider.Id, ["name"] = provider.Name });
            }
            return new Reply(200, new JsonObject { ["providers"] = list });
        }

        /// <summary>
        /// A provider with the fields of its log-in form.
        /// </summary>
        public Reply GetProvider(string providerId)
        {
            var provider = providers.FirstOrDefault(p => p.Id == providerId);
            if (provider == null)
            {
                return Error(404, "no such provider");
            }
            return new Reply(200, new JsonObject
            {
                ["id"] = provider.Id,
                ["name"] = provider.Name,
                ["type"] = provider.Type,
                ["fields"] = new JsonArray(provider.Fields.Select(f => (JsonNode)f).ToArray())
            });
        }

        /// <summary>
        /// Checks a provider's log-in form ("values", in the order of its fields, and "answer" to
        /// a security question) as the provider would: an empty field or the password "wrong" is
        /// invalid; a password holding "question" (free-text answer) or "choice" (one of the
        /// offered answers) first asks a security question, whose answer "wrong" (or one not
        /// offered) is invalid. Valid credentials link the provider: the user's sub-account.
        /// </summary>
        public Reply LinkProvider(string userId, string providerId, JsonObject body)
        {
            var provider = providers.FirstOrDefault(p => p.Id == providerId);
            var values = (body["values"] as JsonArray ?? new JsonArray()).Select(v => v == null ? null : v.ToString()).ToList();
            var answer = (Text(body, "answer") ?? string.Empty).Trim();
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                if (provider == null)
                {
                    return Error(404, "no such provider");
                }
                for (var i = 0; i < provider.Fields.Length; i++)
                {
                    if (i >= values.Count || string.IsNullOrWhiteSpace(values[i]))
                    {
                        return Invalid("Missing " + provider.Fields[i]);
                    }
                }
                var password = values[1];
                if (string.Equals(password, "wrong", StringComparison.OrdinalIgnoreCase))
                {
                    return Invalid("The " + provider.Fields[0] + " or " + provider.Fields[1] + " is incorrect.");
                }
                // The same question and the same three answers are offered for every provider and
                // every user, whereas a real account's security questions are the ones its holder
                // set up.
                var choices = new JsonObject { ["1"] = "Maple Street", ["2"] = "Oak Avenue", ["3"] = "Pine Road" };
                var byChoice = password.IndexOf("choice", StringComparison.OrdinalIgnoreCase) >= 0;
                if (byChoice || password.IndexOf("question", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    if (answer.Length == 0)
                    {
                        return new Reply(200, new JsonObject
                        {
                            ["result"] = "question",
                            ["question"] = byChoice ? "Which street did you grow up on?" : "What was the name of your first school?",
                            ["answerType"] = byChoice ? 2 : 1,
                            ["answers"] = byChoice ? choices : new JsonObject()
                        });
                    }
                    if (string.Equals(answer, "wrong", StringComparison.OrdinalIgnoreCase)
                        || (byChoice && !choices.Any(c => string.Equals(c.Value.ToString(), answer, StringComparison.OrdinalIgnoreCase))))
                    {
                        return Invalid("The answer to the security question is incorrect.");
                    }
                }
                user.SubAccounts.RemoveAll(s => Text(s, "providerId") == provider.Id);
                var subAccount = new JsonObject
                {
                    ["_id"] = Guid.NewGuid().ToString("N"),
                    ["type"] = provider.Type == 0 ? "2" : "3",
                    ["providerId"] = provider.Id,
                    ["name"] = provider.Name,
                    ["url"] = provider.Url
                };
                user.SubAccounts.Add(subAccount);
                return new Reply(200, new JsonObject { ["result"] = "valid", ["subAccount"] = subAccount.DeepClone() });
            }
        }

        static Reply Invalid(string message)
        {
            return new Reply(200, new JsonObject { ["result"] = "invalid", ["error"] = message });
        }

        /// <summary>
        /// Stand-in only: an account made at the bill service outside the app ("email",
        /// "password").
        /// </summary>
        public Reply AddBillServiceAccount(JsonObject body)
        {
            var email = (Text(body, "email") ?? string.Empty).Trim();
            var password = Text(body, "password");
            if (!IsEmail(email) || string.IsNullOrEmpty(password))
            {
                return Error(400, "email and password are required");
            }
            lock (gate)
            {
                billServiceAccounts[email] = new BillServiceAccount { Email = email, Password = password };
                return new Reply(200, new JsonObject { ["email"] = email });
            }
        }

        /// <summary>
        /// The user's bill-service account before linking a provider: "connected" when the user
        /// has one (a new one is made for the user's address when that address has none);
        /// "exists" with the address when it has one not connected to the user.
        /// </summary>
        public Reply OpenBillService(string userId)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                BillServiceAccount account;
                if (billServiceAccounts.Values.Any(a => a.OwnerId == user.Id))
                {
                    return new Reply(200, new JsonObject { ["status"] = "connected" });
                }
                if (billServiceAccounts.TryGetValue(user.Email, out account))
                {
                    return new Reply(200, new JsonObject { ["status"] = "exists", ["email"] = user.Email });
                }
                billServiceAccounts.Add(user.Email, new BillServiceAccount { Email = user.Email, Password = Guid.NewGuid().ToString("N"), OwnerId = user.Id });
                return new Reply(200, new JsonObject { ["status"] = "connected" });
            }
        }

        /// <summary>
        /// Connects a bill-service account to the user: the existing one of the user's address
        /// with its "password" (401 when wrong), or a new one for another "email" (409 when that
        /// address has one already).
        /// </summary>
        public Reply ConnectBillService(string userId, JsonObject body)
        {
            var email = (Text(body, "email") ?? string.Empty).Trim();
            var password = Text(body, "password");
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                BillServiceAccount account;
                if (email.Length == 0)
                {
                    if (!billServiceAccounts.TryGetValue(user.Email, out account) || string.IsNullOrEmpty(password) || account.Password != password)
                    {
                        return Error(401, "wrong bill service password");
                    }
                }
                else if (!IsEmail(email))
                {
                    return Error(400, "a valid e-mail address is required");
                }
                else if (billServiceAccounts.ContainsKey(email))
                {
                    return Error(409, "the address already has a bill service account");
                }
                else
                {
                    account = new BillServiceAccount { Email = email, Password = Guid.NewGuid().ToString("N") };
                    billServiceAccounts.Add(email, account);
                }
                foreach (var other in billServiceAccounts.Values.Where(a => a.OwnerId == user.Id))
                {
                    other.OwnerId = null;
                }
                account.OwnerId = user.Id;
                return new Reply(200, new JsonObject { ["status"] = "connected", ["email"] = account.Email });
            }
        }

        public Reply GetSubAccounts(string userId)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                return new Reply(200, new JsonObject { ["subAccounts"] = new JsonArray(user.SubAccounts.Select(s => s.DeepClone()).ToArray()) });
            }
        }

        /// <summary>
        /// Adds a sub-account made by hand ("type", "name", "url", "dueDay"), keeping the id
        /// ("_id") the app gave it.
        /// </summary>
        public Reply AddSubAccount(string userId, JsonObject body)
        {
            var name = (Text(body, "name") ?? string.Empty).Trim();
            var type = Text(body, "type");
            if (name.Length == 0 || (type != "2" && type != "3"))
            {
                return Error(400, "a name and a type (2 or 3) are required");
            }
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                var id = Text(body, "_id");
                id = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString("N") : id;
                user.SubAccounts.RemoveAll(s => Text(s, "_id") == id);
                var subAccount = new JsonObject
                {
                    ["_id"] = id,
                    ["type"] = type,
                    ["name"] = name,
                    ["url"] = Text(body, "url"),
                    ["dueDay"] = (int)(Number(body, "dueDay") ?? 0)
                };
                user.SubAccounts.Add(subAccount);
                return new Reply(200, new JsonObject { ["subAccount"] = subAccount.DeepClone() });
            }
        }

        /// <summary>
        /// Removes the user's sub-account with this id, or else the one of this provider; 404
        /// when there is none.
        /// </summary>
        public Reply RemoveSubAccount(string userId, string id, string providerId)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                var removed = user.SubAccounts.RemoveAll(s => string.IsNullOrEmpty(id)
                    ? !string.IsNullOrEmpty(providerId) && Text(s, "providerId") == providerId
                    : Text(s, "_id") == id);
                return removed == 0 ? Error(404, "no such sub-account") : new Reply(200, new JsonObject());
            }
        }

        public Reply SetTaskRabbitLink(string userId, JsonObject body)
        {
            lock (gate)
            {
                var user = Find(userId);
                if (user == null)
                {
                    return Error(401, "unknown user");
                }
                user.TaskRabbitLinked = Flag(body, "linked");
                return new Reply(200, new JsonObject { ["linked"] = user.TaskRabbitLinked });
            }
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
