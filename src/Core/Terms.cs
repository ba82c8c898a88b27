/*
 * Imports term date ranges into tblTerms: Import reads TermNo, FromDate and ToDate from the row
 * and SaveData inserts them as a new record.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
  public class Terms : App4ImportObject
  {
    // Properties ---

    public int TermNo { get; set; }
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }

    public override SyncFlags ImpactedFlags
    {
      get { return SyncFlags.None; }
    }

    /// <summary>
    /// Always inserts; there is no update or delete path, and Import never reads the row's ACTION
    /// value.
    /// </summary>
    public void SaveData()
    {
      IDataStatement    dbCmd;
      StringBuilder    sql = new StringBuilder(80);

      sql.Append("insert into tblTerms (TermNo,FromDate,ToDate)");
      sql.Append(" values (?,?,?)");
      dbCmd = dataManager.CreateStatement(sql.ToString());
      if (dbCmd != null)
      {
        dbCmd.AddParameterWithInt(TermNo);
        dbCmd.AddParameterWithDate(FromDate);
        dbCmd.AddParameterWithDate(ToDate);

        try
        {
          dbCmd.ExecuteNonQuery();
        }
        catch (Exception)
        {
          // Rethrows unchanged after the finally block closes the statement.
          throw;
        }
        finally
        {
          dbCmd.Close();
        }
      }
    }

    // Import

    public override void Import(JObject row)
    {
      TermNo   = sanitizeInt(row, "TermNo");
      FromDate = sanitizeDateTime(row, "FromDate");
      ToDate   = sanitizeDateTime(row, "ToDate");

      SaveData();
    }
  }
}
