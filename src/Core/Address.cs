/*
 * Maps one row of tblAddress to an object: LoadData reads it by ID, SaveData writes it back as an
 * insert or an update depending on IsNew, and Import applies a server sync row, deleting on ACTION
 * "D" and otherwise saving straight to the table. IsNew is the state these calls share, since it
 * picks both the SQL shape and where the ID parameter is bound. FullAddress only formats the
 * loaded fields for display.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Lanvoza.Core
{
    public class Address : App4ImportObject
    {
        public Address()
        {
        }

        /// <summary>
        /// Importing an address is reported as affecting the Students sync area.
        /// </summary>
        public override SyncFlags ImpactedFlags
        {
            get
            {
                return SyncFlags.Students;
            }
        }

        #region Properties

        /// <summary>
        /// True makes SaveData insert rather than update; LoadData and a successful SaveData both
        /// set it back to false.
        /// </summary>
        public bool IsNew
        {
            get;
            set;
        }

        public int ID
        {
            get;
            set;
        }

        public string Address1
        {
            get;
            set;
        }

        public string Address2
        {
            get;
            set;
        }

        public string Location
        {
            get;
            set;
        }

        public string Postcode
        {
            get;
            set;
        }

        public string State
        {
            get;
            set;
        }

        public string Country
        {
            get;
            set;
        }

        public SyncState InSync
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a multi-line block: each address line ends with a line break, then Location and
        /// Postcode share a line followed by one space, then State ends its line and Country
        /// follows after a space. Example: Address1 "1 Main St", Location "Town", Postcode "1234",
        /// State "ST", Country "Land" gives "1 Main St\nTown 1234 ST\n Land".
        /// </summary>
        public string FullAddress
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(200);
                bool showSpace = false;

                if (Address1.IsSomething())
                {
                    sb.AppendLine(Address1);
                }
                if (Address2.IsSomething())
                {
                    sb.AppendLine(Address2);
                }
                if (Location.IsSomething())
                {
                    sb.Append(Location);
                    showSpace = true;
                }
                if (Postcode.IsSomething())
                {
                    if (Location.IsSomething())
                    {
                        sb.Append(" ");
                    }
                    sb.Append(Postcode);
                    showSpace = true;
                }
                // The space is added once after the Location/Postcode group, whichever of the two
                // was present, so State does not run into it.
                if (showSpace)
                {
                    sb.Append(" ");
                    showSpace = false;
                }
                if (State.IsSomething())
                {
                    sb.AppendLine(State);
                }
                if (Country.IsSomething())
                {
                    if (State.IsSomething())
                    {
                        sb.Append(" ");
                    }
                    sb.Append(Country);
                }
                return sb.ToString();
            }
        }
        #endregion

        #region Actions
        // Fetch data down from the database
        public void LoadData(int forID)
        {
            // Read the row from the database
            IDataStatement statement;
            StringBuilder sb = new StringBuilder(178);
            sb.Append("select Address1,Address2,Location,Postcode,State,Country");
            sb.Append("  from tblAddress");
            sb.Append(" where ID = ?");

            statement = dataManager.CreateStatement(sb.ToString());
            // When no statement is created, nothing is read and the properties keep their earlier
            // values.
            if (statement != null)
            {
                statement.AddParameterWithInt(forID);
                statement.Open();
                statement.ReadRow();
                // A loaded row already exists, so the next SaveData must update it.
                IsNew = false;
                ID = forID;
                Address1 = statement.ColumnString(0);
                Address2 = statement.ColumnString(1);
                Location = statement.ColumnString(2);
                Postcode = statement.ColumnString(3);
                State = statement.ColumnString(4);
                Country = statement.ColumnString(5);
                statement.Close();
            }
        }

        public void SaveData()
        {
            IDataStatement statement;
            StringBuilder sb = new StringBuilder(178);

            // The insert lists ID first while the update uses it last in the where clause; the
            // parameter binding below mirrors this order.
            if (IsNew)
            {
                sb.Append("insert into tblAddress (");
                sb.Append("  ID, Address1,Address2,Location, Postcode,State,Country)");
                sb.Append(" values (?, ?,?,?, ?,?,?)");
            }
            else
            {
                sb.Append("update tblAddress set");
                sb.Append("  Address1 = ?,Address2 = ?,Location = ?,Postcode = ?,");
                sb.Append("  State = ?,Country = ?");
                sb.Append("  where ID = ?");
            }

            statement = dataManager.CreateStatement(sb.ToString());
            if (statement != null)
            {

                if (IsNew)
                {
                    statement.AddParameterWithInt(ID);
                }
                statement.AddParameterWithString(Address1);
                statement.AddParameterWithString(Address2);
                statement.AddParameterWithString(Location);
                statement.AddParameterWithString(Postcode);
                statement.AddParameterWithString(State);
                statement.AddParameterWithString(Country);

                // ID is bound after the six text fields to fill the update's where ID = ?
                // placeholder.
                if (!IsNew)
                {
                    statement.AddParameterWithInt(ID);
                }
                statement.ExecuteNonQuery();
                statement.Close();
                // Once written, the row exists, so a later SaveData turns into an update.
                IsNew = false;
            }
        }
        #endregion

        #region ImportData
        public override void Import(JObject row)
        {
            // ACTION decides the outcome: "D" deletes, "A" inserts a new row, and any other value
            // updates the row with this ID.
            string action = sanitizeString(row, "ACTION");
            int id = sanitizeInt(row, "ID");
            if (action == "D")
            {
                // Delete the record and skip the rest of the import
                dataManager.DeleteRecord(id, "tblAddress");
                return;
            }

            IsNew = (action == "A");
            ID = id;
            Address1 = sanitizeString(row, "Address1");
            Address2 = sanitizeString(row, "Address2");
            Location = sanitizeString(row, "Location");
            Postcode = sanitizeString(row, "Postcode");
            State = sanitizeString(row, "State");
            Country = sanitizeString(row, "Country");
            // For student addresses, which only school creates, there is never anything to upload
            SaveData();
        }
        #endregion
    }
}
