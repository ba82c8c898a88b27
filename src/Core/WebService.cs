using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    /// <summary>
    /// Talks to the school's server: posts the parameters form-encoded (with the school's
    /// identifier as "school") to ServerUrl, and imports the rows of its JSON answer
    /// { "Status": "OK" | "Failed" | "WrongUserType", "Rows": [ { "ObjectName": ..., ... } ] }.
    /// </summary>
    public class WebService
    {
        public static string ServerUrl = "http://127.0.0.1:8765/";

        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private readonly string _schoolIdentifier;

        public WebService(string schoolIdentifier)
        {
            _schoolIdentifier = schoolIdentifier;
        }

        /// <summary>
        /// Returns the OR of the imported rows' ImpactedFlags, or exactly SyncFlags.Failed /
        /// SyncFlags.WrongUserType when the server refuses. Never throws: a server that cannot be
        /// reached, or a row that cannot be imported, is Failed. progress (may be null) hears the
        /// ObjectName of each row imported; importRows false only checks the answer's Status.
        /// </summary>
        public async Task<SyncFlags> Execute(List<KeyValuePair<string, string>> parameters, IProgress<string> progress, bool importRows)
        {
            try
            {
                var values = new List<KeyValuePair<string, string>>(parameters);
                values.Add(new KeyValuePair<string, string>("school", _schoolIdentifier));
                HttpResponseMessage response = await _client.PostAsync(ServerUrl, new FormUrlEncodedContent(values)).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    return SyncFlags.Failed;
                string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                // Dates stay texts: the importers read them with sanitizeDateTime.
                JObject answer;
                using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                {
                    answer = JObject.Load(reader);
                }
                switch ((string)answer["Status"])
                {
                    case "OK":
                        break;
                    case "WrongUserType":
                        return SyncFlags.WrongUserType;
                    default:
                        return SyncFlags.Failed;
                }

                SyncFlags flags = SyncFlags.None;
                JArray rows = answer["Rows"] as JArray;
                if (importRows && rows != null)
                {
                    foreach (JObject row in rows)
                    {
                        flags |= ImportRow(row);
                        if (progress != null)
                            progress.Report((string)row["ObjectName"]);
                    }
                }
                return flags;
            }
            catch (Exception ex)
            {
                MessageBoard.Trace(string.Format("WebService: {0}", ex.Message));
                return SyncFlags.Failed;
            }
        }

        /// <summary>
        /// Hands one row of an answer to the class its ObjectName names; returns its flags.
        /// </summary>
        public static SyncFlags ImportRow(JObject row)
        {
            IImportData importer = ObjectFactory.CreateImportObjectFromString((string)row["ObjectName"]);
            importer.Import(row);
            return importer.ImpactedFlags;
        }

        /// <summary>
        /// Has the school's server send an e-mail (action SENDEMAIL).
        /// </summary>
        public static Task<SyncFlags> SendEmail(string subject, string body, string toAddress, string toName)
        {
            var content = new Dictionary<string, string>(4)
            {
                { "subject", subject },
                { "body", body },
                { "toAddress", toAddress },
                { "toName", toName }
            };
            var parameters = new List<KeyValuePair<string, string>>(2)
            {
                new KeyValuePair<string, string>("action", "SENDEMAIL"),
                new KeyValuePair<string, string>("content", JsonConvert.SerializeObject(content))
            };
            return new WebService(MessageBoard.Settings.LastSchoolIdentifier).Execute(parameters, null, false);
        }
    }
}
