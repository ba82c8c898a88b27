using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Lanvoza.Core
{
    /// <summary>
    /// A file waiting in tblFileTransferQueue to be fetched from the server.
    /// </summary>
    public class FileTransferItem
    {
        public const int Download = 0;

        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        public int ID { get; set; }
        public string ServerFilename { get; set; }
        public string LocalFilename { get; set; }
        public SyncFlags Affects { get; set; }

        /// <summary>
        /// Queues a transfer. A file already queued stays queued once (LocalFilename is unique).
        /// </summary>
        public static void AddNew(int direction, string serverFilename, string localFilename, SyncFlags affects)
        {
            IDataStatement statement = MessageBoard.DataManager.CreateStatement(
                "insert or ignore into tblFileTransferQueue (ServerFilename,LocalFilename,Direction,Affects,TransferAttempts) values (?,?,?,?,0)");
            if (statement != null)
            {
                statement.AddParameterWithString(serverFilename);
                statement.AddParameterWithString(localFilename);
                statement.AddParameterWithInt(direction);
                statement.AddParameterWithInt((int)affects);
                statement.ExecuteNonQuery();
                statement.Close();
            }
        }

        /// <summary>
        /// Works through the queued downloads on the download connection: each file is fetched from
        /// its server URL into its local path and leaves the queue; one that fails stays queued for
        /// the next time. Returns the OR of the Affects of the files fetched.
        /// </summary>
        public static async Task<SyncFlags> DownloadQueued()
        {
            IDataManager dm = MessageBoard.DownloadDataManager;
            var queue = new List<FileTransferItem>();
            IDataStatement statement = dm.CreateStatement(
                "select ID,ServerFilename,LocalFilename,Affects from tblFileTransferQueue where Direction = ?");
            if (statement != null)
            {
                statement.AddParameterWithInt(Download);
                statement.Open();
                while (statement.ReadRow())
                    queue.Add(new FileTransferItem
                    {
                        ID = statement.ColumnInt(0),
                        ServerFilename = statement.ColumnString(1),
                        LocalFilename = statement.ColumnString(2),
                        Affects = (SyncFlags)statement.ColumnInt(3)
                    });
                statement.Close();
            }

            SyncFlags flags = SyncFlags.None;
            foreach (FileTransferItem item in queue)
            {
                try
                {
                    using (HttpResponseMessage response = await _client.GetAsync(item.ServerFilename).ConfigureAwait(false))
                    {
                        response.EnsureSuccessStatusCode();
                        using (Stream stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                            await MessageBoard.FileManager.SaveStreamToDisk(item.LocalFilename, stream).ConfigureAwait(false);
                    }
                    dm.DeleteRecord(item.ID, "tblFileTransferQueue");
                    flags |= item.Affects;
                }
                catch (Exception ex)
                {
                    MessageBoard.Trace(string.Format("Download {0}: {1}", item.ServerFilename, ex.Message));
                }
            }
            return flags;
        }
    }
}
