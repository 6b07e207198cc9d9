/*
 * Records a failed database save and tells the user, all inside the constructor. Creating this
 * exception appends a line to a log file beside the executable and shows a message box, whether or
 * not the exception is then thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BrabeRen.CustomExceptions
{
	public class DataChangesException : ApplicationException
	{
		public DataChangesException(Exception ex) : base()
		{
			StackTrace st = new StackTrace();
			// Frame 0 is this constructor, so frame 1 is the method that created the exception,
			// and its signature goes into the log line.
			StackFrame sf = st.GetFrame(1);
			MethodBase mb = sf.GetMethod();

			StringBuilder sb = new StringBuilder();
			StreamWriter sw = null;

			sb.Append( Application.StartupPath );
			sb.Append( "//" );
			sb.Append( Application.ProductName );
			sb.Append( ".log" );

			try
			{
				// Passing true appends to the file. For example, the message "X" adds a line like
				// "<now>:  <caller signature>:  X" and keeps earlier entries.
				sw = new StreamWriter(sb.ToString(), true);

				sb = new StringBuilder();
				sb.Append( DateTime.Now );
				sb.Append( ":  " );
				sb.Append( mb.ToString() );
				sb.Append( ":  " );
				sb.Append( ex.Message );
				sw.WriteLine(sb.ToString());
			}
			catch (Exception ioex) when (ioex is IOException || ioex is UnauthorizedAccessException)
			{
				// Only IO and access-denied errors are caught here. Any other error leaves the
				// constructor after the finally block has still shown the save message.
				MessageBox.Show(ioex.Message);
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}

				sb = new StringBuilder();
				sb.AppendLine( "An error occurred while saving changes to the database." );
				sb.AppendLine();
				sb.AppendLine( "The error message reads:" );
				sb.Append( ex.Message );

				MessageBox.Show(sb.ToString(), "Save", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}
