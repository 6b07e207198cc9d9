using System.Text;
using BrabeRen.BusinessEntities;

namespace BrabeRen.BusinessLogic
{
  /// <summary>
  /// Address rules. Address 2 and Country are optional; the parts FormattedAddress always prints
  /// are required.
  /// </summary>
  public class AddressLogic
  {
    #region Class Methods and Functions

    /// <summary>
    /// Determines if the address is valid
    /// </summary>
    /// <param name="address"></param>
    /// <returns>string - validation failure reasons(not valid) or String.Empty(valid)</returns>
    public string Validate(AddressEntity address)
    {
      StringBuilder retVal = new StringBuilder();

      Require(retVal, address.Address1, "Address 1");
      Require(retVal, address.Suburb, "Suburb");
      Require(retVal, address.State, "State");
      Require(retVal, address.Postcode, "Postcode");

      return retVal.ToString();
    }
    #endregion

    #region Private Members
    private static void Require(StringBuilder retVal, string value, string fieldName)
    {
      if (string.IsNullOrEmpty(value))
      {
        // A line break goes only between messages, never before the first.
        if (retVal.ToString().Length > 0)
        {
          retVal.AppendLine();
        }
        retVal.Append(fieldName + " is a required field.");
      }
    }
    #endregion
  }
}
