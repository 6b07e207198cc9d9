/*
 * Holds an activity's description, code, inactive flag and linked project ids for the business
 * layer. Each setter can set the base class's DataChanged flag to true but never resets it, so the
 * flag stays set until other code clears it.
 */
using System;
using System.Collections.Generic;

namespace BrabeRen.BusinessEntities
{
  /// <summary>
  /// Each setter raises DataChanged only when the value actually differs.
  /// </summary>
  [Serializable]
  public class ActivityEntity : EllalioActivityBase
  {
    #region Class Properties
    private string _activityDescription = "";
    public string ActivityDescription
    {
      get { return _activityDescription; }
      set
      {
        // Strings compare by value here, so assigning null where the text is "" still counts as a
        // change.
        if (_activityDescription != value)
        {
          DataChanged = true;
        }
        _activityDescription = value;
      }
    }

    private string _activityCode = "";
    public string ActivityCode
    {
      get { return _activityCode; }
      set
      {
        if (_activityCode != value)
        {
          DataChanged = true;
        }
        _activityCode = value;
      }
    }

    private bool _inactive;
    public bool Inactive
    {
      get { return _inactive; }
      set
      {
        if (_inactive != value)
        {
          DataChanged = true;
        }
        _inactive = value;
      }
    }

    /// <summary>
    /// Ids of the projects the activity is linked to, as ProjectEntity keeps ClientLinks.
    /// </summary>
    private List<int> _projectLinks = new List<int>();
    public List<int> ProjectLinks
    {
      get { return _projectLinks; }
      set
      {
        // Lists compare by reference, so adding ids to the current list leaves DataChanged unset;
        // only assigning a different list sets it.
        if (_projectLinks != value)
        {
          DataChanged = true;
        }
        _projectLinks = value;
      }
    }
    #endregion
  }
}
