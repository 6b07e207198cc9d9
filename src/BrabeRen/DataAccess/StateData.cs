/*
 * Data access for the STATE lookup table and for the state values stored on addresses, run through
 * one AccessDatabase instance held for the object's life. SQL text is built by concatenation, with
 * single quotes doubled by EscapeSqlText before a value is placed inside quotes. Readers are
 * closed in finally blocks, and GetAustralianStates opens a second reader per row through
 * GetAustralianState while its own is still open. Dispose releases the database object and the
 * DataSet that LoadStateCombo filled.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using HelperClasses;

namespace BrabeRen.DataAccess
{
     public class StateData : IDisposable
     {
          AccessDatabase _data = new AccessDatabase();

          /// <summary>
          /// Holds the rows shown in the combo most recently loaded by LoadStateCombo.
          /// </summary>
          DataSet _states = new DataSet();

          #region Public methods

          public void LoadStateCombo(ComboBox combo)
          {
               // Load the state combo
               string sql = "select [STATE_ABBRV] from [STATE]";
               // Fills a new _states DataSet for each combo, and the combo binds to its first table.
               _states = new DataSet();
               _data.GetDataset(sql, _states);
               combo.DisplayMember = "STATE_ABBRV";
               combo.ValueMember = "STATE_ABBRV";
               combo.DataSource = _states.Tables[0];
               // Cleared after binding so no state is preselected.
               combo.SelectedIndex = -1;

          }

          public string GetStateName(string stateAbbreviation)
          {
               StringBuilder sb = new StringBuilder();
               sb.Append("select [STATE_FULL] from [STATE] ");
               sb.Append("where [STATE_ABBRV] = '");
               // Doubles any single quote, so an input of a'b becomes a''b inside the quoted
               // literal.
               sb.Append(EscapeSqlText(stateAbbreviation));
               sb.Append("'");
               try
               {
                    return (string)_data.GetScalarValue(sb.ToString(), null);
                    
               }
               catch
               {
                    throw;
               }
          }
          public SortableBindingList<StateEntity> GetStates()
          {
               SortableBindingList<StateEntity> states = new SortableBindingList<StateEntity>();
               IDataReader r = null;
               string sql = "select distinct [STATE] from [ADDRESS] order by [STATE]";
               try
               {
                    r = _data.GetDataReader(sql);
                    // Yields one entry per distinct address state in ascending order, taken from
                    // ADDRESS rather than the STATE table.
                    while (r.Read())
                    {
                         StateEntity state = new StateEntity();
                         // The abbreviation stays empty, and the address value goes into StateFull
                         // unchanged; an address with no state gives an empty entry.
                         state.StateAbbreviation = "";
                         state.StateFull = r.IsDBNull(r.GetOrdinal("STATE")) ? "" : r.GetString(r.GetOrdinal("STATE"));
                         states.Add(state);
                    }
               }
               catch
               {
                    throw;
               }
               finally
               {
                    // Closes the reader on success and on a rethrown error alike; the null check
                    // covers a failure inside GetDataReader before r is assigned.
                    if (r != null)
                         r.Close();
               }
               return states;
          }
          public SortableBindingList<StateEntity> GetAustralianStates()
          {
               SortableBindingList<StateEntity> states = new SortableBindingList<StateEntity>();
               IDataReader r = null;
               string sql = "select * from [STATE] order by [STATE_ABBRV]";
               try
               {
                    r = _data.GetDataReader(sql);
                    while (r.Read())
                    {
                         // Each row triggers a second query by abbreviation so the entry gets both
                         // abbreviation and full name; a table of n states runs n + 1 queries.
                         StateEntity state = GetAustralianState(r.GetString(r.GetOrdinal("STATE_ABBRV")));
                         states.Add(state);
                    }
               }
               catch
               {
                    throw;
               }
               finally
               {
                    if (r != null)
                         r.Close();
               }
               return states;
          }
          public StateEntity GetAustralianState(string stateAbbrevation)
          {
               StateEntity state = new StateEntity();
               StringBuilder sb = new StringBuilder();
               IDataReader r = null;
               sb.Append("select * from [STATE] ");
               sb.Append("where [STATE_ABBRV]=");
               sb.Append("'");
               sb.Append(EscapeSqlText(stateAbbrevation));
               sb.Append("'");
               try
               {
                    r = _data.GetDataReader(sb.ToString());
                    // Only the first matching row is used; when none matches, the returned entity
                    // keeps its constructor defaults rather than being null.
                    if (r.Read())
                    {
                         // Taken from the argument, not the row, so the entity keeps the caller's
                         // spelling of the abbreviation.
                         state.StateAbbreviation = stateAbbrevation;
                         state.StateFull = r.GetString(r.GetOrdinal("STATE_FULL"));
                    }
               }
               catch
               {
                    throw;
               }
               finally
               {
                    if (r != null)
                         r.Close();
               }
               return state;
          }
          #endregion Public methods
          #region Private methods
          /// <summary>
          /// Returns null for null input, which StringBuilder.Append adds as nothing, so a null
          /// abbreviation queries for an empty string between the quotes.
          /// </summary>
          private static string EscapeSqlText(string value)
          {
               return value == null ? null : value.Replace("'", "''");
          }
          #endregion Private methods
          #region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}
		/// <summary>
		/// Setting each field to null after disposing it makes a second Dispose call skip both
		/// blocks.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// If disposing equals true, dispose all managed 
			// and unmanaged resources.
			if (disposing)
			{
				// Release managed resources
				if (_data != null)
				{
					_data.Dispose();
					_data = null;
				}
                    if (_states != null)
                    {
                         _states.Dispose();
                         _states = null;
                    }
			}
		}
		#endregion
     }
}
