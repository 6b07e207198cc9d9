/*
 * Lists the edit states; AddressData.Save acts on Add, Edit and Delete.
 */
namespace BrabeRen.HelperClasses
{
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
