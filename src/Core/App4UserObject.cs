namespace Lanvoza.Core
{
    /// <summary>
    /// Base of the objects kept in the signed-in user's own database.
    /// </summary>
    public abstract class App4UserObject : App4BaseObject
    {
        protected IDataManager dataManager
        {
            get { return MessageBoard.DataManager; }
        }

        protected IFileManager FileManager
        {
            get { return MessageBoard.FileManager; }
        }

        protected ILocalize Localized
        {
            get { return MessageBoard.Localized; }
        }
    }
}
