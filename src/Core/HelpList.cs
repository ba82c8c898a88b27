/*
 * Keeps help entries in tblHelpList in step with the import feed and builds the lists shown for a
 * help group. Import deletes, inserts or updates a row through SaveData. For Document entries it
 * then queues a download into the local help folder when the file is absent there. Items asks
 * HelpGroup.TopGroupID which group is the top one. For that group it mixes the group's own entries
 * with a header row for each other group; for any other group it returns only that group's
 * entries.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Lanvoza.Core
{
	public class HelpList : App4ImportObject
	{
		#region Properties

		public bool IsNew
		{ get; set; }

		public int ID 
		{ get; set; }

		public InfoContent ContentType 
		{ get; set; }

		public string Caption 
		{ get; set; }

    public string URL 
    { get; set; }

		public int Sequence
		{ get; set; }

		public int GroupID
		{ get; set; }

    public override SyncFlags ImpactedFlags
    { get { return SyncFlags.Help; } }

		#endregion

		#region Database Methods

    /// <summary>
    /// Columns are read by position in select order. ContentType is stored as an int and cast back
    /// to InfoContent here.
    /// </summary>
    public void LoadData(int forID)
    {
      IDataStatement _stmt = null;

      StringBuilder sql = new StringBuilder(100); 
			sql.Append("select");
			sql.Append("    ContentType,Caption,URL,Sequence,GroupID");
			sql.Append("  from tblHelpList");
			sql.Append(" where ID = ?");

      _stmt = dataManager.CreateStatement(sql.ToString());
      if(_stmt != null) 
      {
				_stmt.AddParameterWithInt(forID);

        _stmt.Open();
        _stmt.ReadRow();

        IsNew = false;
        ID = forID;
        ContentType = (InfoContent)_stmt.ColumnInt(0);
				Caption = _stmt.ColumnString(1);
				URL = _stmt.ColumnString(2);
				Sequence = _stmt.ColumnInt(3);
        GroupID = _stmt.ColumnInt(4);

        _stmt.Close();
      }
    }

    /// <summary>
    /// ContentType is written as its int value. ID is bound first for the insert and last for the
    /// update, matching each statement's placeholder order.
    /// </summary>
    public void SaveData()
    {
      IDataStatement _stmt = null;

      StringBuilder sql = new StringBuilder(120); 
      if (IsNew) 
      {
        sql.Append("insert into tblHelpList (");
        sql.Append("  ID, ContentType,Caption,URL, Sequence,GroupID)");
        sql.Append(" values (?, ?,?,?, ?,?)");
      } 
      else 
      {
        sql.Append("update tblHelpList set");
        sql.Append("  ContentType = ?,Caption = ?,URL = ?,Sequence = ?,GroupID = ?");
        sql.Append("  where ID = ?");
      }

      _stmt = dataManager.CreateStatement(sql.ToString());
      if (_stmt != null) 
      {
        if (IsNew) { _stmt.AddParameterWithInt(this.ID); }
				_stmt.AddParameterWithInt((int)ContentType);
				_stmt.AddParameterWithString(Caption);
				_stmt.AddParameterWithString(URL);
				_stmt.AddParameterWithInt(Sequence);
				_stmt.AddParameterWithInt(GroupID);
        if (!IsNew) { _stmt.AddParameterWithInt(this.ID); }
        
        // Exceptions are rethrown unchanged, the statement is closed either way, and IsNew is
        // cleared only when the execute succeeds.
        try
        {
          _stmt.ExecuteNonQuery();
        }
        catch (Exception)
        {
          throw;
        }
        finally
        {
          _stmt.Close();
        }

        IsNew = false;
      }
    }

    public override void Import(JObject row)
    {
      string _action = sanitizeString(row, "ACTION");
      int _id = sanitizeInt(row, "ID");
      
      if (_action == "D") 
      { 
        dataManager.DeleteRecord(_id, "tblHelpList"); 
        return; 
      }
      
      // "A" means insert, and any action other than "D" or "A" is treated as an update of the
      // existing ID.
      IsNew  = _action == "A";
      ID = _id;
      ContentType = (InfoContent)sanitizeInt(row, "ContentType");
      Caption = sanitizeString(row, "Caption");
      URL = sanitizeString(row, "URL");
      Sequence = sanitizeInt(row, "Sequence");
      GroupID = sanitizeInt(row, "GroupID");
      SaveData();

			// The row is saved before the file check, so the entry is stored even when its
			// document is not queued.
			if (ContentType == InfoContent.Document)
			{
				// URL is joined to the help path by plain concatenation, so a path of help/ and a
				// URL of guide.pdf give help/guide.pdf.
				string localFilename = string.Format("{0}{1}", FileManager.HelpPath(), URL);
				// The download is queued only when the combined path still resolves inside the
				// help folder and the file is not already present. A URL whose ../ segments climb
				// out of the folder is therefore skipped.
				if (isInsideFolder(FileManager.HelpPath(), localFilename) && !FileManager.FileExists(localFilename))
				{
					string serverFilename = string.Format("{0}{1}", MessageBoard.School.HelpPath ,URL);
					FileTransferItem.AddNew(FileTransferItem.Download, serverFilename, localFilename, SyncFlags.Help);
				}
			}
    }

    /// <summary>
    /// Resolves both paths to absolute form and does a case-insensitive prefix test. A separator is
    /// appended to the root so that a folder named help does not match a sibling such as helpdesk.
    /// A null or empty folder means the current directory, and any exception from path resolution
    /// yields false.
    /// </summary>
    private static bool isInsideFolder(string folder, string file)
    {
      try
      {
        string _root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!_root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !_root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
          _root += Path.DirectorySeparatorChar;
        }
        string _full = Path.GetFullPath(file);
        return _full.StartsWith(_root, StringComparison.OrdinalIgnoreCase);
      }
      catch (Exception)
      {
        return false;
      }
    }

    #endregion

    #region Static Methods

    /// <summary>
    /// For the top group, a union returns its entries with header flag 0 and every other group as a
    /// header row with flag 1. Rows are ordered by column 6, the group sequence, then column 7, the
    /// item sequence, which is 0 for headers. The group IDs are ints formatted straight into the
    /// SQL text.
    /// </summary>
    public static List<WebReference> Items(int forGroup)
    {
      StringBuilder sql;
      WebReference _wr;
      IDataManager _dm;
      IDataStatement _stmt;
      int _topGroup = HelpGroup.TopGroupID();

      List<WebReference> _docs = new List<WebReference>(20);
      sql = new StringBuilder(300);
      if (forGroup == _topGroup)
      {
        sql.Append("select i.ID,i.Caption,i.ContentType,i.URL,0,g.Sequence,i.Sequence");
        sql.Append("  from tblHelpList i");
        sql.Append("  left join tblHelpGroup g on i.GroupID = g.ID");
        sql.AppendFormat(" where i.GroupID = {0} ", _topGroup);
        sql.Append("union");
        // Header rows use the group's ID and name as ID and caption, ContentType 0 and a null URL,
        // so they fill the same five columns that the reader below expects.
        sql.AppendFormat(" select ID,GroupName,0,null,1,Sequence,0 from tblHelpGroup where ID != {0}", _topGroup);
        sql.Append("  order by 6,7");
      }
      else
      {
        sql.AppendFormat("select ID,Caption,ContentType,URL,0 from tblHelpList where GroupID = {0} order by Sequence", forGroup);
      }

      _dm = MessageBoard.DataManager;
      _stmt = _dm.CreateStatement(sql.ToString());
      if (_stmt != null)
      {
        _stmt.Open();
        while (_stmt.ReadRow())
        {
          _wr = new WebReference();
          _wr.ID = _stmt.ColumnInt(0);
          _wr.Caption = _stmt.ColumnString(1);
          _wr.ContentType = (InfoContent)_stmt.ColumnInt(2);
          _wr.URL = _stmt.ColumnString(3);
          // Column 4 holds the literal 0 or 1 from the query, and 1 marks a group header.
          _wr.IsGroupHeader = _stmt.ColumnBool(4);
          _docs.Add(_wr);
        }
        _stmt.Close();
      }

      return _docs;
    }

		#endregion

	}

}
