using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
    // Adds the ability to read ImportData
    public abstract class App4ImportObject : App4UserObject, IImportData
    {
        public abstract void Import(JObject row);
        /// <summary>
        /// Each importer names the SyncFlags its imported rows affect.
        /// </summary>
        public abstract SyncFlags ImpactedFlags { get;}
    }
}
