/*
 * Keeps six contact strings, each starting as an empty string. Every setter compares old and new
 * with string inequality, which is ordinal and case-sensitive, so changing "Sales" to "sales" sets
 * DataChanged.
 */
using System;

namespace BrabeRen.BusinessEntities
{
  /// <summary>
  /// Phone, fax, mobile, email and web details of a client. Each setter raises DataChanged only
  /// when the value actually differs.
  /// </summary>
  [Serializable]
  public class ContactDetailsEntity : BusinessEntityBase
  {
    #region Class Properties
    /// <summary>
    /// Starts as "" rather than null, so assigning null counts as a change, because "" != null is
    /// true.
    /// </summary>
    private string _phone1 = "";
    public string Phone1
    {
      get { return _phone1; }
      set
      {
        if (_phone1 != value)
        {
          // None of these setters clears the flag, so it stays true even when a value is later set
          // back to what it was.
          DataChanged = true;
        }
        _phone1 = value;
      }
    }

    private string _phone2 = "";
    public string Phone2
    {
      get { return _phone2; }
      set
      {
        if (_phone2 != value)
        {
          DataChanged = true;
        }
        _phone2 = value;
      }
    }

    private string _fax = "";
    public string Fax
    {
      get { return _fax; }
      set
      {
        if (_fax != value)
        {
          DataChanged = true;
        }
        _fax = value;
      }
    }

    private string _mobile = "";
    public string Mobile
    {
      get { return _mobile; }
      set
      {
        if (_mobile != value)
        {
          DataChanged = true;
        }
        _mobile = value;
      }
    }

    private string _email = "";
    public string Email
    {
      get { return _email; }
      set
      {
        if (_email != value)
        {
          DataChanged = true;
        }
        _email = value;
      }
    }

    private string _url = "";
    public string Url
    {
      get { return _url; }
      set
      {
        if (_url != value)
        {
          DataChanged = true;
        }
        _url = value;
      }
    }
    #endregion
  }
}
