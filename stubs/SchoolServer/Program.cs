// Stand-in for the school's server: answers Lanvoza's WebService on this machine from the sample
// school in school.json (wire protocol: src/Core/WebService.cs). It is not the school's real server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SchoolServer
{
    class User
    {
        public int ID;
        public string Key;
        public bool IsTeacher;
        public JObject Row;
    }

    class Program
    {
        // Fields of the data file that only the server reads; never sent to a client.
        static readonly string[] Hidden = { "Password", "UserID", "StaffID", "_by", "_at" };

        static string dataDir;
        static string baseUrl;
        static int mailCount;

        static void Main(string[] args)
        {
            int port = 8765;
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") dataDir = Path.GetFullPath(args[++i]);
            }
            dataDir = dataDir ?? FindDataDir();
            baseUrl = $"http://127.0.0.1:{port}/";

            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Console.WriteLine($"School server stand-in listening on {baseUrl} (data: {dataDir})");
            while (true)
            {
                var ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    ctx.Response.StatusCode = 500;
                }
                ctx.Response.Close();
            }
        }

        // The first folder at or above the exe that holds school.json (stubs/SchoolServer when run from bin).
        static string FindDataDir()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "school.json"))) return d.FullName;
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        static void Handle(HttpListenerContext ctx)
        {
            var request = ctx.Request;
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "GET" && path.StartsWith("/files/"))
            {
                ServeFile(ctx, Uri.UnescapeDataString(path.Substring(7)));
                return;
            }
            if (request.HttpMethod != "POST")
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i > 0) form[Decode(pair.Substring(0, i))] = Decode(pair.Substring(i + 1));
            }

            var answer = Answer(form);
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {Get(form, "action")} -> {answer["Status"]}, {((JArray)answer["Rows"]).Count} rows");
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static void ServeFile(HttpListenerContext ctx, string relative)
        {
            string root = Path.GetFullPath(Path.Combine(dataDir, "files")) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, relative));
            if (!full.StartsWith(root) || !File.Exists(full))
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            string ext = Path.GetExtension(full).ToLowerInvariant();
            ctx.Response.ContentType = ext == ".pdf" ? "application/pdf" : ext == ".png" ? "image/png" : ext == ".jpg" ? "image/jpeg" : "application/octet-stream";
            byte[] bytes = File.ReadAllBytes(full);
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static JObject Answer(Dictionary<string, string> form)
        {
            string action = Get(form, "action");
            JObject content = Parse(new StringReader(Get(form, "content") ?? "{}"));
            var rows = new JArray();
            string status = "Failed";

            if (action == "SENDEMAIL")
            {
                string dir = Path.Combine(dataDir, "outbox");
                Directory.CreateDirectory(dir);
                string file = Path.Combine(dir, $"{DateTime.Now:yyyyMMdd-HHmmss}-{++mailCount}.txt");
                File.WriteAllText(file, $"Time: {Now()}\nTo: {content["toName"]} <{content["toAddress"]}>\nSubject: {content["subject"]}\n\n{content["body"]}\n");
                return new JObject { ["Status"] = "OK", ["Rows"] = rows };
            }
            if (action != "LOGINCHECK" && action != "PARENTLOGINCHECK" && action != "SYNC")
                return new JObject { ["Status"] = status, ["Rows"] = rows };

            JObject data = Load(Path.Combine(dataDir, "school.json"));
            string school = (string)data["SchoolIdentifier"];
            string storeFile = Path.Combine(dataDir, "store", school + ".json");
            JObject store = File.Exists(storeFile) ? Load(storeFile) : new JObject();
            // The store's clock: every answer's SystemDate is later than the one before, so a row stamped
            // now is later than any lastSync handed out earlier.
            string now = Now();
            if (store["clock"] != null && string.CompareOrdinal(now, (string)store["clock"]) <= 0)
                now = DateTime.ParseExact((string)store["clock"], TimeFormat, CultureInfo.InvariantCulture).AddSeconds(1).ToString(TimeFormat, CultureInfo.InvariantCulture);
            User user = string.Equals(Get(form, "school"), school, StringComparison.OrdinalIgnoreCase)
                ? FindUser(data, store, (string)content["userKey"], (string)content["passwordHash"]) : null;

            if (user != null && action == "SYNC")
            {
                status = "OK";
                Sync(data, store, user, content, rows, now);
            }
            else if (user != null && user.IsTeacher != (action == "LOGINCHECK"))
            {
                status = "WrongUserType";
            }
            else if (user != null)
            {
                status = "OK";
                rows.Add(new JObject
                {
                    ["ObjectName"] = user.IsTeacher ? "Login" : "ParentLogin",
                    ["SchoolIdentifier"] = school,
                    ["UserID"] = user.ID,
                    ["UserKey"] = user.Key,
                    ["Password"] = (string)content["passwordHash"],
                    ["UserType"] = user.IsTeacher ? 2 : 3,
                    ["FirstName"] = user.Row["FirstName"],
                    ["LastName"] = user.Row["LastName"]
                });
                // A first sign-in fills an empty database: every row is an insert.
                var sent = new JObject();
                foreach (JObject row in RowsFor(data, store, user))
                {
                    Stamp(store, row, now);
                    row["ACTION"] = "A";
                    sent[Key(row)] = row["ID"];
                    rows.Add(row);
                }
                Store(store, "sent")[user.Key] = sent;
            }
            if (user != null)
            {
                store["clock"] = now;
                Directory.CreateDirectory(Path.GetDirectoryName(storeFile));
                File.WriteAllText(storeFile, store.ToString(Formatting.Indented));
            }
            if (status == "OK")
                rows.Add(new JObject { ["ObjectName"] = "SystemDate", ["SystemDate"] = now });
            return new JObject { ["Status"] = status, ["Rows"] = rows };
        }

        // A Staff row (teacher) or Guardian row (parent) with this user key and a matching password
        // hash; a password changed through a sync is kept in the store.
        static User FindUser(JObject data, JObject store, string userKey, string passwordHash)
        {
            foreach (bool teacher in new[] { true, false })
                foreach (JObject row in Rows(data, teacher ? "Staff" : "Guardian"))
                {
                    if (userKey == null || (string)row["UserKey"] != userKey) continue;
                    string hash = (string)store["passwords"]?[userKey] ?? Hash((string)row["Password"]);
                    if (!string.Equals(hash, passwordHash, StringComparison.OrdinalIgnoreCase)) return null;
                    return new User { ID = teacher ? (int)row["ID"] : (int)row["UserID"], Key = userKey, IsTeacher = teacher, Row = row };
                }
            return null;
        }

        // The school's rows for this user, in the data file's table order, then the User rows of
        // the staff and students sent, then the awards other teachers uploaded. Beside the user's
        // own, the Class and Staff rows that the program looks names up in go too: a workload
        // row's class and creator, an assignment's creator and an award's creator.
        static List<JObject> RowsFor(JObject data, JObject store, User user)
        {
            var classes = new HashSet<int>();
            var students = new HashSet<int>();
            if (user.IsTeacher)
            {
                classes.UnionWith(Rows(data, "TimeTable").Where(r => Int(r, "StaffID") == user.ID).Select(r => Int(r, "ClassID")));
                students.UnionWith(Rows(data, "StudentClasses").Where(r => classes.Contains(Int(r, "ClassID"))).Select(r => Int(r, "StudentID")));
            }
            else
            {
                students.UnionWith(Rows(data, "Guardian").Where(r => (string)r["UserKey"] == user.Key).Select(r => Int(r, "StudentID")));
                classes.UnionWith(Rows(data, "StudentClasses").Where(r => students.Contains(Int(r, "StudentID"))).Select(r => Int(r, "ClassID")));
            }
            var addresses = new HashSet<int>(Rows(data, "Student").Where(r => students.Contains(Int(r, "ID"))).Select(r => Int(r, "AddressID")));
            var awards = new List<JObject>();
            if (user.IsTeacher && store["tables"]?["tblBehaviour"] is JObject stored)
                foreach (var p in stored.Properties())
                {
                    var r = (JObject)p.Value;
                    if (Int(r, "_by") == user.ID || (string)r["ACTION"] == "D") continue;
                    JObject row = Copy("Behaviour", r);
                    row.Remove("ACTION");
                    if (row["CreatorID"] == null) row["CreatorID"] = r["_by"];
                    awards.Add(row);
                }
            var work = Rows(data, "HomeworkLoad").Concat(Rows(data, "AssignmentLoad")).Where(r => students.Contains(Int(r, "StudentID"))).ToList();
            var named = new HashSet<int>(work.Select(r => Int(r, "ClassID")));
            var staff = new HashSet<int>(work.Concat(Rows(data, "Assignment").Where(r => classes.Contains(Int(r, "ClassID")))).Concat(awards).Select(r => Int(r, "CreatorID")));
            if (user.IsTeacher) staff.Add(user.ID);

            var result = new List<JObject>();
            var users = new List<JObject>();
            foreach (var table in ((JObject)data["Tables"]).Properties())
                foreach (JObject r in Rows(data, table.Name))
                {
                    bool keep;
                    switch (table.Name)
                    {
                        case "Staff": keep = staff.Contains(Int(r, "ID")); break;
                        case "TimeTable": keep = user.IsTeacher && Int(r, "StaffID") == user.ID; break;
                        case "Class": keep = classes.Contains(Int(r, "ID")) || named.Contains(Int(r, "ID")); break;
                        case "Assignment": keep = classes.Contains(Int(r, "ClassID")); break;
                        case "StudentClasses": keep = classes.Contains(Int(r, "ClassID")) && students.Contains(Int(r, "StudentID")); break;
                        case "Student": keep = students.Contains(Int(r, "ID")); break;
                        case "Address": keep = addresses.Contains(Int(r, "ID")); break;
                        case "Guardian":
                        case "HomeworkLoad":
                        case "AssignmentLoad": keep = students.Contains(Int(r, "StudentID")); break;
                        default: keep = true; break;
                    }
                    if (!keep) continue;
                    JObject row = Copy(table.Name, r);
                    if (table.Name == "School")
                        foreach (var p in row.Properties().Where(p => p.Name.EndsWith("Path")).ToList())
                            p.Value = baseUrl + (string)p.Value;
                    if (table.Name == "Student")
                    {
                        var photo = new FileInfo(Path.Combine(dataDir, "files", "photos", r["TimeTableID"] + ".jpg"));
                        row["IsMyStudent"] = true;
                        row["StudentPhotoSize"] = photo.Exists ? photo.Length : 0;
                    }
                    if (table.Name == "Staff" || table.Name == "Student")
                        users.Add(new JObject { ["ObjectName"] = "User", ["ID"] = r["ID"], ["UserType"] = table.Name == "Staff" ? 2 : 1 });
                    result.Add(row);
                }
            result.AddRange(users);
            result.AddRange(awards);
            return result;
        }

        static void Sync(JObject data, JObject store, User user, JObject content, JArray rows, string now)
        {
            // Up: keep each received row in the store (a "D" row marks it deleted) and confirm it.
            if (content["tables"] is JObject tables)
                foreach (var table in tables.Properties())
                    foreach (JObject r in table.Value.OfType<JObject>())
                    {
                        var result = new JObject { ["ObjectName"] = "results", ["TableName"] = table.Name, ["ID"] = r["ID"] };
                        if (table.Name == "tblPassword")
                        {
                            Store(store, "passwords")[user.Key] = r["Password"];
                            result["Password"] = r["Password"];
                        }
                        else
                        {
                            JObject stored = Store(Store(store, "tables"), table.Name);
                            string id = (string)r["ID"];
                            var row = stored[id] as JObject ?? new JObject();
                            row.Merge(r);
                            row["_by"] = user.ID;
                            row["_at"] = now;
                            stored[id] = row;
                        }
                        rows.Add(result);
                    }

            // Down: each row is stamped with the time its content was first seen; rows changed since
            // lastSync are updates, rows this user never got are inserts, rows gone are deletes.
            // A user unknown to this store but with a lastSync already holds the school's rows.
            string lastSync = (string)content["lastSync"] ?? "";
            JObject sent = Store(store, "sent")[user.Key] as JObject;
            bool holdsAll = sent == null && lastSync != "";
            sent = sent ?? new JObject();
            var keys = new HashSet<string>();
            foreach (JObject row in RowsFor(data, store, user))
            {
                string key = Key(row);
                keys.Add(key);
                bool isNew = sent[key] == null && !holdsAll;
                bool changed = string.CompareOrdinal(Stamp(store, row, now), lastSync) > 0;
                sent[key] = row["ID"];
                if (isNew)
                    row["ACTION"] = "A";
                else if (changed && (string)row["ObjectName"] != "Terms") // Terms.Import only inserts
                    row["ACTION"] = "U";
                else
                    continue;
                rows.Add(row);
            }
            foreach (var p in sent.Properties().ToList())
            {
                string objectName = p.Name.Substring(0, p.Name.IndexOf(':'));
                if (keys.Contains(p.Name) || objectName == "Terms") continue;
                rows.Add(new JObject { ["ObjectName"] = objectName, ["ACTION"] = "D", ["ID"] = p.Value });
                p.Remove();
            }
            Store(store, "sent")[user.Key] = sent;
        }

        #region Helpers

        // The time this row's content was first seen (its modification time).
        static string Stamp(JObject store, JObject row, string now)
        {
            JObject stamps = Store(store, "stamps");
            string key = Key(row), hash = Hash(row.ToString(Formatting.None));
            if ((string)stamps[key]?["Hash"] != hash)
                stamps[key] = new JObject { ["Hash"] = hash, ["Time"] = now };
            return (string)stamps[key]["Time"];
        }

        static JObject Copy(string objectName, JObject source)
        {
            var row = new JObject { ["ObjectName"] = objectName };
            foreach (var p in source.Properties())
                if (!Hidden.Contains(p.Name)) row[p.Name] = p.Value.DeepClone();
            return row;
        }

        static IEnumerable<JObject> Rows(JObject data, string table)
        {
            return (data["Tables"]?[table] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();
        }

        static JObject Store(JObject parent, string name)
        {
            if (!(parent[name] is JObject child)) parent[name] = child = new JObject();
            return child;
        }

        static string Key(JObject row) => $"{row["ObjectName"]}:{row["ID"]}";

        static int Int(JObject row, string name) => (int?)row[name] ?? 0;

        static string Get(Dictionary<string, string> form, string name) => form.TryGetValue(name, out string value) ? value : null;

        static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        static string Now() => DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture);

        // Same as the client's IDataManager.Hash: SHA-256 of the UTF-8 bytes, lowercase hex.
        static string Hash(string s)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(s ?? "")).Select(b => b.ToString("x2")));
        }

        // Dates stay as the text the file holds (no DateTime conversion).
        static JObject Parse(TextReader text)
        {
            using (var reader = new JsonTextReader(text) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        static JObject Load(string file) => Parse(new StreamReader(file, Encoding.UTF8));

        #endregion
    }
}
