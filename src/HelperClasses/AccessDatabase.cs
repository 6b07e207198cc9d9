using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using BrabeRen.Properties;

namespace HelperClasses
{
    /// <summary>
    /// Classes to connect and manipulate Microsoft Access 2007 and 2010 databases using ADO.NET.
    /// </summary>
    public class AccessDatabase : IDisposable
    {
        #region Variables

        /// <summary>
        /// This instance is never read; the methods below use Settings.Default.
        /// </summary>
        BrabeRen.Properties.Settings _appSettings = new BrabeRen.Properties.Settings();
        // Using connection string.
        private OleDbConnection _connect = null;
        private OleDbCommand _command = null;
        private OleDbDataAdapter _adapter = null;

        #endregion

        #region Properties

        /// <summary>Property to return a valid database connection.</summary>
        public OleDbConnection Connection
        {
            get
            {
                // Returns null, not an exception, when the database cannot be opened, so callers
                // must check for null.
                if (CheckConnection())
                {
                    return _connect;
                }

                return null;
            }
        }

        /// <summary>Property to return the current command object.</summary>
        public OleDbCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        #endregion

        #region Methods


        /// <summary>Check database connection.</summary>
        private Boolean CheckConnection()
        {
            try
            {
                // A connection that never opened, or has dropped, is built again on the next call.
                if (_connect == null || _connect.State != ConnectionState.Open)
                {
                    StringBuilder filePath = new StringBuilder();
                    filePath.Append(Settings.Default.DataPath);
                    filePath.Append("\\");
                    filePath.Append(Settings.Default.DataFile);
                    // The file is checked before building a connection; if it is missing, the user
                    // is asked to locate it.
                    Boolean fileExists = File.Exists(filePath.ToString());

                    if (!fileExists)
                    {
                        fileExists = GetDataPath(Settings.Default.DataFile);
                    }

                    if (fileExists == true)
                    {
                        filePath = new StringBuilder();
                        // The setting holds the connection prefix, and the full file path is
                        // appended to it to form the connection string.
                        filePath.Append(Settings.Default.Connection);
                        filePath.Append(Settings.Default.DataPath);
                        filePath.Append("\\");
                        filePath.Append(Settings.Default.DataFile);

                        if (_connect != null)
                        {
                            _connect.Dispose();
                        }
                        _connect = new OleDbConnection(filePath.ToString());

                        // Microsoft Jet database engine can be temporarily unavailable -> try 10 times.
                        for (int i = 1; i <= 10; i++)
                        {
                            try
                            {
                                if (_connect.State == ConnectionState.Closed)
                                {
                                    _connect.Open();
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            catch { }
                        }
                    }
                }

                // If the file was never found, _connect is null, this throws, and the catch returns
                // false; or it is the last connection, which is not open.
                return (_connect.State == ConnectionState.Open);
            }
            catch
            {
                // The connection failed.
                return false;
            }
        }

        private bool GetDataPath(string fileName)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                MessageBox.Show("Please navigate to the application database.",
                    "Locate Database", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                dlg.DefaultExt = ".db";
                dlg.Filter = "Database Files (*.db) |*.db";
                dlg.Title = "Locate Database";
                dlg.RestoreDirectory = true;
                dlg.FileName = fileName;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    System.IO.FileInfo objFile = new System.IO.FileInfo(dlg.FileName);

                    // Both the folder and the name of the chosen file are stored, so a file with
                    // another name is the one opened.
                    Settings.Default.DataPath = objFile.DirectoryName;
                    Settings.Default.DataFile = objFile.Name;
                    Settings.Default.Save();

                    return true;
                }
            }

            return false;
        }
     
        /// <summary>
        /// Gets the data reader for the specified sql.
        /// </summary>
        /// <param name="sql">The sql.</param>
        /// <returns></returns>
        public OleDbDataReader GetDataReader(string sql)
        {
            if (CheckConnection())
                {
                    Command = new OleDbCommand(sql, _connect);
                    Command.CommandTimeout = 30;
                    // Each call replaces Command; the reader stays tied to the shared connection
                    // until the caller closes it.
                    return Command.ExecuteReader(CommandBehavior.SingleResult);

                }

            return null;
        }
        
        /// <summary>
        /// Gets the scalar value for the specified sql.
        /// </summary>
        /// <param name="sql">The sql.</param>
        /// <param name="transaction">The transaction.</param>
        /// <returns></returns>
        public object GetScalarValue(string sql, OleDbTransaction transaction)
        {
            if (transaction != null)
            {
                // With a transaction, the command must run on that transaction's connection, or
                // OLE DB rejects it.
                Command = new OleDbCommand(sql, transaction.Connection, transaction);
                Command.CommandTimeout = 30;
            }
            else if (CheckConnection())
            {
                Command = new OleDbCommand(sql, _connect);
                Command.CommandTimeout = 30;
            }
            else
            {
                // With no transaction and no connection there is nothing to run, as in GetDataReader.
                return null;
            }

            return Command.ExecuteScalar();
        }

        /// <summary>
        /// Fills the dataset for the specified sql.
        /// </summary>
        /// <param name="sql">The sql.</param>
        /// <param name="data">The dataset to fill.</param>
        public void GetDataset(string sql, DataSet data)
        {
            if (CheckConnection())
            {
                try
                {
                    _adapter = new OleDbDataAdapter(sql, _connect);
                    _adapter.SelectCommand.CommandTimeout = 30;
                    _adapter.Fill(data);
                   
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Compacts and repairs the database.
        /// </summary>
        public static void CompactAccessDB()
        {
            string provider = "";
            string filePath = "";
            object objJetEng = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));

            StringBuilder sql = new StringBuilder();
            sql.Append(Settings.Default.Connection);
            sql.Append(Settings.Default.DataPath);
            sql.Append("\\");
            sql.Append(Settings.Default.DataFile);
            provider = sql.ToString();

            sql = new StringBuilder();
            sql.Append(Settings.Default.DataPath);
            sql.Append("\\");
            sql.Append(Settings.Default.DataFile);
            filePath = sql.ToString();

            // The second argument names the temporary target database that the compact writes to,
            // in the user's temporary folder.
            string tempDb = Path.Combine(Path.GetTempPath(), "tempdb.mdb");
            object[] args = new object[] { provider, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tempDb + ";Jet OLEDB:Engine Type=5" };

            try
            {
                // Remove tempdb.
                if (File.Exists(tempDb))
                {
                    File.Delete(tempDb);
                }

                // Compact database to tempdb.
                objJetEng.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, objJetEng, args);

                // Delete old database.
                if (File.Exists(tempDb))
                {
                    File.Delete(filePath);
                }

                //Move compacted database to ori.
                File.Move(tempDb, filePath);

                MessageBox.Show("The database was successfully compacted and repaired.", "Compact and Repair Database",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
                sql = new StringBuilder();
                sql.AppendLine("Compact and Repair failed.");
                sql.AppendLine();
                sql.Append("Please ensure that no other users are using the database then try again.");
                MessageBox.Show(sql.ToString(), "Compact and Repair Database",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Release the COM object.
                Marshal.ReleaseComObject(objJetEng);
                objJetEng = null;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.

                

                if (_adapter != null)
                {
                    _adapter.Dispose();
                    _adapter = null;
                }

                if (_connect != null)
                {
                    // The connection is closed before it is disposed, and then set to null so that
                    // CheckConnection would build a new one.
                    _connect.Close();
                    _connect.Dispose();
                    _connect = null;
                }

                if (_command != null)
                {
                    _command.Dispose();
                    _command = null;
                }

                GC.Collect();
            }
        }
    }
}
