using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace BrabeRen.HelperClasses
{
	/// <summary>
	/// Edit state of an entity; Save chooses insert, update or delete from it, and Undefined
	/// matches none of them, so nothing is written.
	/// </summary>
	public class EditStatus
	{
		public enum EStatus
		{
			Undefined,
			Add,
			Edit,
			Delete
		}
	}
}
