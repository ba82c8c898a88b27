/*
 * Defines the platform-neutral contracts the core code uses for its database, files, data exchange
 * and display text. IDataManager runs SQL against one opened database and hands out IDataStatement
 * objects for parameterised queries. A statement is prepared, given its parameters in placeholder
 * order, opened, read row by row and then closed. IExportData and IImportData move records out of
 * and into JSON rows, and ILocalize looks up display strings by key.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Lanvoza.Core
{
    public interface IDataManager
    {
        string DatabaseFileName { get; }
        string DatabaseName { get; }

        void Execute( string SQL );
        IDataStatement CreateStatement( string SQL );
        /// <summary>
        /// A transaction begun here must end with either CommitTransaction or RollbackTransaction.
        /// </summary>
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        /// <summary>
        /// ExecuteValue and ExecuteText return a single int or string result, whereas Execute
        /// returns nothing.
        /// </summary>
        int ExecuteValue( string SQL );
        string ExecuteText( string SQL );
        void OpenDatabase( string dbFilename );
        void CloseDatabase();
        /// <summary>
        /// DeleteRecord and DisableRecord each accept the row either by string key or by int ID,
        /// with the table named separately.
        /// </summary>
        void DeleteRecord( string key,string tableName );
        void DeleteRecord( int ID,string tableName );
        void DisableRecord( string key,string tableName );
        void DisableRecord( int ID,string tableName );
        string Clone( string str );
        string Hash( string str );
        string Base64Encode( string str );
        string Base64Decode( string str );
        string Encrypt( string str );
        string Decrypt( string str64 );
        string EncryptPassword( string str );
        string DecryptPassword( string str64 );
    }
    public interface IDataStatement
    {
        void CreateStatement( string SQL );
        void AddParameterWithString( string value );
        void AddParameterWithInt( int value );
        void AddParameterWithBool( bool value );
        void AddParameterWithDateTime( DateTime value );
        /// <summary>
        /// AddParameterWithDate and AddParameterWithDateTime both take a DateTime, so the method
        /// called, not the argument type, picks the variant.
        /// </summary>
        void AddParameterWithDate( DateTime value );
        void AddParameterWithDouble( double value );
        void AddParameterWithFloat( float value );
        /// <summary>
        /// Open runs the prepared statement. After that, ReadRow is called until it returns false,
        /// the Column methods read the current row by column index, and Close ends the read.
        /// </summary>
        void Open();
        bool ReadRow();
        void Close();
        string ColumnString( int column );
        int ColumnInt( int column );
        bool ColumnBool( int column );
        double ColumnDouble( int column );
        float ColumnFloat( int column );
        DateTime ColumnDateTime( int column );
        DateTime ColumnDate( int column );
        void ExecuteNonQuery();
    }
    public interface IExportData
    {
        Dictionary<string,object> JSONRow();
    }
    public interface IFileManager
    {
        void Trace( string str );
        void WipeAllFolderNames();
        bool FolderExists( string folderName );
        bool FileExists( string fileName );
        bool DatabaseExists( string schoolIdentifier,int userID );
        void DeleteFile( string fileName );
        void CopyFile( string source,string destination );
        void RenameFile( string source,string destination );
        bool CreateFolder( string folderName );
        void SetUserFolder( string schoolIdentifier,int userID );
        byte[] DocumentContents( string filename );
        /// <summary>
        /// This returns a Task, so the write is complete only once the caller awaits it.
        /// </summary>
        Task SaveStreamToDisk( string filePath,Stream stream );
        string ToPath( string path );
        string DirectoryDelimiter();
        string EOL();
        string DocumentsFolder();
        string CacheFolder();
        string DailyContentFolder();
        string DoodleFolder();
        string InfoFolder();
        string HelpFolder();
        string UserFolder();
        string UserCacheFolder();
        string ContractsFolder();
        string ContractTemplatesFolder();
        string BehaviourIconsFolder();
        string StudentPhotosFolder();
        string TempFolder();
        string DocumentsPath();
        string CachePath();
        string DailyContentPath();
        string DoodlePath();
        string InfoPath();
        string HelpPath();
        string UserPath();
        string UserCachePath();
        string ContractsPath();
        string ContractTemplatesPath();
        string BehaviourIconsPath();
        string StudentPhotosPath();
        string TempPath();
        string ImagesFolder();
        string ImagesPath();
    }
    public interface IImportData
    {
        /// <summary>
        /// SyncFlags is a flags type, so one importer can report several areas OR'ed together.
        /// </summary>
        SyncFlags ImpactedFlags { get; }

        void Import( JObject row );
    }
    public interface ILocalize
    {
        string Item( string key );
        string ToCrLf( string text );
        string ToLf( string text );
        /// <summary>
        /// IndexerName renames the indexer from the default name Item, which would otherwise clash
        /// with the Item(string) method of the same signature.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Text")] string this[ string key ] { get; }
    }
}
