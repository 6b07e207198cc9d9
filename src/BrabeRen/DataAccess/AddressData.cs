/*
 * Reads one address by id, fills a combo box with the stored countries, and saves an address
 * inside a transaction supplied by the caller. Save sets the shared _transaction field first,
 * picks insert, update or delete from the entity's Status, and builds the matching command on that
 * transaction's connection. After an insert, it reads the new key back on the same transaction.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Linq;
using System.Transactions;

using BrabeRen.BusinessEntities;
using BrabeRen.CustomExceptions;
using HelperClasses;

namespace BrabeRen.DataAccess
{
	public class AddressData : IDisposable
	{
		#region Private Field Members

		/// <summary>
		/// Save creates a new one each time and disposes it in its finally block. GetIdentity is
		/// the only method that reads it.
		/// </summary>
		private AccessDatabase _data;
		private OleDbCommand _insertCommand;
		private OleDbCommand _updateCommand;
		private OleDbCommand _deleteCommand;
		/// <summary>
		/// Save sets this before any command builder runs, because the builders take their
		/// connection from it.
		/// </summary>
		private OleDbTransaction _transaction;

		#endregion

		#region Public Methods

		/// <summary>
		/// Builds the query by appending the integer id, reads at most one row, and maps each
		/// column with a DBNull check, so null columns come back as empty strings. If no row
		/// matches, or an error occurs (shown in a message box, not thrown), the caller still gets
		/// a new, blank entity.
		/// </summary>
		public AddressEntity GetAddress(int addressId)
		{
			AccessDatabase db = new AccessDatabase();
			AddressEntity entity = new AddressEntity();

			StringBuilder sb = new StringBuilder();

			IDataReader reader = null;

			sb.Append("select * from [ADDRESS]");
			sb.Append(" where [ADDRESS_ID]=");
			sb.Append( addressId );

			try
			{
				reader = db.GetDataReader(sb.ToString());

				if (reader.Read())
				{
					entity.AddressId = addressId;
					entity.Address1 = (reader.IsDBNull(reader.GetOrdinal("ADDRESS_1"))) ? "" : reader.GetString(reader.GetOrdinal("ADDRESS_1"));
					entity.Address2 = (reader.IsDBNull(reader.GetOrdinal("ADDRESS_2"))) ? "" : reader.GetString(reader.GetOrdinal("ADDRESS_2"));
					entity.Suburb = (reader.IsDBNull(reader.GetOrdinal("SUBURB"))) ? "" : reader.GetString(reader.GetOrdinal("SUBURB"));
					entity.Postcode = (reader.IsDBNull(reader.GetOrdinal("POSTCODE"))) ? "" : reader.GetString(reader.GetOrdinal("POSTCODE"));
					entity.State = (reader.IsDBNull(reader.GetOrdinal("STATE"))) ? "" : reader.GetString(reader.GetOrdinal("STATE"));
					entity.Country = (reader.IsDBNull(reader.GetOrdinal("COUNTRY"))) ? "" : reader.GetString(reader.GetOrdinal("COUNTRY"));

					// Clears the flag after the property assignments so that a freshly loaded
					// address counts as unchanged.
					entity.DataChanged = false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "GetAddress");
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				db.Dispose();
			}

			return entity;
		}

		/// <summary>
		/// Binds the combo to the distinct, non-empty country values already stored in ADDRESS,
		/// sorted by name. The display text and the value are both the country.
		/// </summary>
		public void LoadCountryCombo(ComboBox combo)
		{
			AccessDatabase db = new AccessDatabase();
			DataSet ds = new DataSet();

			string sqlCommand = 
				"select distinct [COUNTRY] from [ADDRESS] where Len([COUNTRY]) > 0 and [COUNTRY] is not null order by [COUNTRY]";

			try
			{
				db.GetDataset(sqlCommand, ds);

				combo.DisplayMember = "COUNTRY";
				combo.ValueMember = "COUNTRY";
				combo.DataSource = ds.Tables[0];
				combo.SelectedIndex = -1;
			}
			catch
			{
				throw;
			}
			finally
			{
				ds.Dispose();
				db.Dispose();
			}
		}

		#endregion

		#region Private Methods

		private int GetIdentity()
		{
			int identity = 0;

			try
			{
				object result = _data.GetScalarValue("select @@IDENTITY from ADDRESS", _transaction);
				int.TryParse(result.ToString(), out identity);
			}
			catch
			{
				throw;
			}

			return identity;
		}

		/// <summary>
		/// Returns true only when exactly one row was affected, and an Undefined status runs
		/// nothing and returns false. Exceptions are rethrown, and nothing here commits or rolls
		/// back the transaction that was passed in.
		/// </summary>
		public bool Save(AddressEntity address, OleDbTransaction transaction)
		{
			_data = new AccessDatabase();
			int rows = 0;

			try
			{
				_transaction = transaction;

				switch (address.Status)
				{
					case EditStatus.EStatus.Add:
						_insertCommand = GetInsertCommand();
						rows = SubmitInsertCommand(address, _insertCommand);

						// Only a successful insert reads back the new key and switches the entity
						// to Edit, so a second Save updates this row instead of inserting it
						// again.
						if (rows == 1)
						{
							address.AddressId = GetIdentity();
							address.Status = EditStatus.EStatus.Edit;
							address.DataChanged = false;
						}
						break;
					case EditStatus.EStatus.Edit:
						_updateCommand = GetUpdateCommand();
						_updateCommand.Transaction = transaction;

						rows = SubmitUpdateCommand(address, _updateCommand);
						// DataChanged is cleared whatever the row count, unlike in the insert
						// branch, but a zero-row update still returns false.
						address.DataChanged = false;
						break;
					case EditStatus.EStatus.Delete:
						_deleteCommand = GetDeleteCommand();
						_deleteCommand.Transaction = transaction;
						rows = SubmitDeleteCommand(address, _deleteCommand);
						// A delete leaves Status and DataChanged unchanged.
						break;
				}

				return (rows == 1);
			}
			catch
			{
				throw;
			}
			finally
			{
				_data.Dispose();
			}
		}

		private OleDbCommand GetInsertCommand()
		{
			StringBuilder sqlCommand = new StringBuilder();

			sqlCommand.Append("insert into [ADDRESS] (");
			sqlCommand.Append("ADDRESS_1");
			sqlCommand.Append(",");
			sqlCommand.Append("ADDRESS_2");
			sqlCommand.Append(",");
			sqlCommand.Append("SUBURB");
			sqlCommand.Append(",");
			sqlCommand.Append("STATE");
			sqlCommand.Append(",");
			sqlCommand.Append("COUNTRY");
			sqlCommand.Append(",");
			sqlCommand.Append("POSTCODE");
			sqlCommand.Append(") VALUES(?, ?, ?, ?, ?, ?)");

			// OleDb binds "?" placeholders by position, not by name, so the parameters must be
			// added in the order of the column list: ADDRESS_1, ADDRESS_2, SUBURB, STATE, COUNTRY,
			// POSTCODE.
			OleDbCommand command = new OleDbCommand(sqlCommand.ToString(), _transaction.Connection);
			command.Transaction = _transaction;
			OleDbParameterCollection parameters = command.Parameters;

			parameters.Add("Address1", OleDbType.VarChar);
			parameters.Add("Address2", OleDbType.VarChar);
			parameters.Add("Suburb", OleDbType.VarChar);
			parameters.Add("State", OleDbType.VarChar);
			parameters.Add("Country", OleDbType.VarChar);
			parameters.Add("Postcode", OleDbType.VarChar);

			return command;
		}

		private OleDbCommand GetUpdateCommand()
		{
			StringBuilder sqlCommand = new StringBuilder();

			sqlCommand.Append("update [ADDRESS] set ");
			sqlCommand.Append("[ADDRESS_1] = ?");
			sqlCommand.Append(",");
			sqlCommand.Append("[ADDRESS_2] = ?");
			sqlCommand.Append(",");
			sqlCommand.Append("[SUBURB] = ?");
			sqlCommand.Append(",");
			sqlCommand.Append("[STATE] = ?");
			sqlCommand.Append(",");
			sqlCommand.Append("[COUNTRY] = ?");
			sqlCommand.Append(",");
			sqlCommand.Append("[POSTCODE] = ?");
			sqlCommand.Append(" where [ADDRESS_ID] = ?");

			OleDbCommand command = _transaction.Connection.CreateCommand();
			command.CommandText = sqlCommand.ToString();
			OleDbParameterCollection parameters = command.Parameters;

			parameters.Add("Address1", OleDbType.VarChar);
			parameters.Add("Address2", OleDbType.VarChar);
			parameters.Add("Suburb", OleDbType.VarChar);
			parameters.Add("State", OleDbType.VarChar);
			parameters.Add("Country", OleDbType.VarChar);
			parameters.Add("Postcode", OleDbType.VarChar);
			// AddressId is added last to match the placeholder in the where clause, which follows
			// the six set columns.
			parameters.Add("AddressId", OleDbType.Integer);

			return command;
		}

		private OleDbCommand GetDeleteCommand()
		{
			StringBuilder sqlCommand = new StringBuilder();

			sqlCommand.Append("delete * from [ADDRESS]");
			sqlCommand.Append(" where [ADDRESS_ID] = ?");

			// Unlike the insert builder, this one attaches no transaction, so Save assigns it
			// before executing.
			OleDbCommand command = new OleDbCommand(sqlCommand.ToString(), _transaction.Connection);
			OleDbParameterCollection parameters = command.Parameters;

			parameters.Add("AddressId", OleDbType.Integer);

			return command;
		}

		/// <summary>
		/// Fills the parameters by name and executes, returning the affected row count that Save
		/// compares with 1.
		/// </summary>
		private static int SubmitInsertCommand(AddressEntity address, OleDbCommand command)
		{
			OleDbParameterCollection parameters = command.Parameters;

			parameters["Address1"].Value = address.Address1;
			parameters["Address2"].Value = address.Address2;
			parameters["Suburb"].Value = address.Suburb;
			parameters["State"].Value = address.State;
			parameters["Country"].Value = address.Country;
			parameters["Postcode"].Value = address.Postcode;

			return command.ExecuteNonQuery();
		}

		private static int SubmitUpdateCommand(AddressEntity address, OleDbCommand command)
		{
			OleDbParameterCollection parameters = command.Parameters;

			parameters["Address1"].Value = address.Address1;
			parameters["Address2"].Value = address.Address2;
			parameters["Suburb"].Value = address.Suburb;
			parameters["State"].Value = address.State;
			parameters["Country"].Value = address.Country;
			parameters["Postcode"].Value = address.Postcode;
			parameters["AddressId"].Value = address.AddressId;

			return command.ExecuteNonQuery();
		}

		private static int SubmitDeleteCommand(AddressEntity address, OleDbCommand command)
		{
			OleDbParameterCollection parameters = command.Parameters;

			parameters["AddressId"].Value = address.AddressId;

			return command.ExecuteNonQuery();
		}

		#endregion

		#region Disposing region

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Releases only the AccessDatabase object, and the commands and transaction are left
		/// undisposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_data != null)
				{
					_data.Dispose();
					_data = null;
				}
			}
		}

		#endregion
	}
}
