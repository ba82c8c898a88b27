/*
 * Stores one info-list entry in tblInfoList: a caption, a URL and a content type within a group.
 * Import takes a synced JSON row and either deletes the record, or fills the properties and calls
 * SaveData, which inserts or updates depending on IsNew. Document entries whose file is missing
 * locally are then queued for download. LoadData reads one record by ID. The static Items builds
 * the display list for a group and adds group header rows when that group is the top group.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanvoza.Core
{
  public class InfoList : App4ImportObject
    {
        /// <summary>
        /// When true, SaveData inserts instead of updating. LoadData and a successful SaveData set
        /// it false, and Import sets it true only for action "A".
        /// </summary>
        public bool IsNew { get; set; }
        public int ID { get; set; }
        public InfoContent ContentType { get; set; }
        public string Caption { get; set; }
        public string URL { get; set; }
        public int Sequence { get; set; }
        public int GroupID { get; set; }
        public override SyncFlags ImpactedFlags { get { return SyncFlags.Info; } }
          
      /// <summary>
      /// Reads the record with ID forID from the first row the query returns. It marks the object
      /// as existing, so a later SaveData updates that row.
      /// </summary>
      public void LoadData(int forID)
      {
          StringBuilder sbSQL = new StringBuilder(80);
          sbSQL.Append("select");
          sbSQL.Append("    ContentType,Caption,URL,Sequence,GroupID");
          sbSQL.Append("  from tblInfoList");
          sbSQL.Append(" where ID = ?");

          IDataStatement statement = dataManager.CreateStatement(sbSQL.ToString());
          if (statement != null)
          {
              statement.AddParameterWithInt(forID);

              statement.Open();
              statement.ReadRow();
              IsNew = false;
              ID = forID;
              ContentType = (InfoContent)statement.ColumnInt(0);
              Caption = statement.ColumnString(1);
              URL = statement.ColumnString(2);
              Sequence = statement.ColumnInt(3);
              GroupID = statement.ColumnInt(4);


              statement.Close();
          }

      }

      public void SaveData()
      {
          StringBuilder sbSQL = new StringBuilder(100);
          if (IsNew)
          {
              sbSQL.Append("insert into tblInfoList (");
              sbSQL.Append("  ID, ContentType,Caption,URL ,Sequence,GroupID)");
              sbSQL.Append(" values (?, ?,?,?, ?,?)");
          }
          else
          {
              sbSQL.Append("update tblInfoList set");
              sbSQL.Append("  ContentType = ?,Caption = ?,URL = ?,Sequence = ?, GroupID = ?");
              sbSQL.Append("  where ID = ?");
          }


          IDataStatement statement = dataManager.CreateStatement(sbSQL.ToString());
          if (statement != null)
          {
              // The insert names ID first and the update puts it last in its where clause. So ID
              // is bound before or after the five shared values to match the placeholder order.
              if (IsNew)
              {
                  statement.AddParameterWithInt(ID);
              }
              statement.AddParameterWithInt((int)ContentType);
              statement.AddParameterWithString(Caption);
              statement.AddParameterWithString(URL);
              statement.AddParameterWithInt(Sequence);
              statement.AddParameterWithInt(GroupID);

              if (!IsNew)
              {
                  statement.AddParameterWithInt(ID);
              }

              // A failure is rethrown as a plain Exception carrying only the original message. The
              // statement is closed either way, and IsNew is cleared only when the command
              // succeeded.
              try
              {
                  statement.ExecuteNonQuery();
              }
              catch (Exception ex)
              {
                  throw new Exception(ex.Message);
              }
              finally
              {
                  statement.Close();
              }
              IsNew = false;
          }
      }


      /// <summary>
      /// ACTION "D" deletes the row by ID and returns before any file handling. "A" inserts, and
      /// any other value updates the existing row.
      /// </summary>
      public override void Import(JObject row)
      {
          string action = this.sanitizeString(row, "ACTION");
          int id = this.sanitizeInt(row, "ID");

          if (action == "D" )
          {
              dataManager.DeleteRecord(id, "tblInfoList");
              return;
          }
          else
          {
              IsNew = (action == "A");
              ID = id;
              ContentType = (InfoContent)this.sanitizeInt(row, "ContentType");
              Caption = this.sanitizeString(row, "Caption");
              URL = this.sanitizeString(row, "URL");
              Sequence = this.sanitizeInt(row, "Sequence");
              GroupID = this.sanitizeInt(row, "GroupID");
         }

          SaveData();
          // Only document entries have a file. The local copy is the local info path plus URL.
          // When it is absent, a download from the school's info path plus the same URL is queued
          // under the Info sync flag.
          if (this.ContentType == InfoContent.Document)
          {

              string locFilename = string.Format("{0}{1}", this.FileManager.InfoPath(), this.URL);
              if (!this.FileManager.FileExists(locFilename))
              {
                  string remFilename = string.Format("{0}{1}", MessageBoard.School.InfoPath, this.URL);
                  FileTransferItem.AddNew(FileTransferItem.Download, remFilename, locFilename, SyncFlags.Info);

              }
          }

          }



        /// <summary>
        /// Returns the entries of group forGroup ordered by Sequence, each with IsGroupHeader
        /// false. For the top group the result also holds one header row per other group, carrying
        /// the group's ID and name, ContentType 0 and header flag 1.
        /// </summary>
        public static List<WebReference> Items(int forGroup)
        {
            StringBuilder sbSQL;
            IDataManager manager;
            IDataStatement statement;


            int topGroup = InfoGroup.TopGroupID();
            List<WebReference> items = new List<WebReference>(20);
            sbSQL = new StringBuilder(300);
            if (forGroup == topGroup)
            {
                // Top-group entries sort by the top group's Sequence (column 6) and then their own
                // (column 7). Headers use their group's Sequence and 0. If the top group has
                // Sequence 1 and two others have 2 and 3, the top entries come first in their own
                // order, then the two headers.
                sbSQL.Append("select i.ID,i.Caption,i.ContentType,i.URL,0,g.Sequence,i.Sequence");
                sbSQL.Append("  from tblInfoList i");
                sbSQL.Append("  left join tblInfoGroup g on i.GroupID = g.ID");
                sbSQL.AppendFormat(" where i.GroupID = {0} ", topGroup);            
                sbSQL.Append("union");
                sbSQL.AppendFormat(" select ID,GroupName,0,null,1,Sequence,0 from tblInfoGroup where ID != {0}", topGroup);
                sbSQL.Append("  order by 6,7");
            }
            else
            {
                sbSQL.AppendFormat("select ID,Caption,ContentType,URL,0 from tblInfoList where GroupID = {0} order by Sequence", forGroup);
            }


            manager = MessageBoard.DataManager;
            statement = manager.CreateStatement(sbSQL.ToString());
            if (statement != null)
            {
                statement.Open();

                while (statement.ReadRow())
                {
                    WebReference item = new WebReference();
                    item.ID = statement.ColumnInt(0);
                    item.Caption = statement.ColumnString(1);
                    item.ContentType = (InfoContent)(statement.ColumnInt(2));
                    item.URL = statement.ColumnString(3);
                    // Column 4 is the header flag: 0 for list entries and 1 for the group rows
                    // added by the union.
                    item.IsGroupHeader = statement.ColumnBool(4);

                    items.Add(item);
                }

                statement.Close();
            }


            return items;
        }


  }

}
