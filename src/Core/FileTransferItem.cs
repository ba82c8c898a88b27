namespace Lanvoza.Core
{
    /// <summary>
    /// A file waiting in tblFileTransferQueue to be fetched from the server.
    /// </summary>
    public class FileTransferItem
    {
        public const int Download = 0;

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
    }
}
