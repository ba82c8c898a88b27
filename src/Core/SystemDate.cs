/*
 * Handles the import row carrying a system date, passing its SystemDate value to the current
 * user's SaveSyncDate; it stores nothing else and reports no sync flags.
 */
using System;
using System.Data.SQLite;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
  public class SystemDate : App4ImportObject
  {
    // Properties ----------

    public override SyncFlags ImpactedFlags
    {
      get { return SyncFlags.None; }
    }

    // Import/Export

    public override void Import(JObject row)
    {
      DateTime      sysDate;

      sysDate = sanitizeDateTime(row, "SystemDate");
      MessageBoard.CurrentUser.SaveSyncDate(sysDate);
    }
  }
}
