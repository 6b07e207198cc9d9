/*
 * Project record whose settable fields each set DataChanged when given a value that differs from
 * the current one. EditStatus ignores that assignment while LoadingData is true, so filling the
 * object during a load leaves the flag alone. None of these setters ever clears the flag.
 */
using System;
using System.Collections.Generic;
using HelperClasses;

namespace BrabeRen.BusinessEntities
{
  [Serializable]
  public class ProjectEntity : EllalioProjectBase
  {
    #region Class Properties
    /// <summary>
    /// String fields start empty rather than null, so assigning an empty string to a new project
    /// does not count as a change.
    /// </summary>
    private string _projectName = "";
    public string ProjectName
    {
      get { return _projectName; }
      set
      {
        if (_projectName != value)
        {
          DataChanged = true;
        }
        _projectName = value;
      }
    }

    private string _projectCode = "";
    public string ProjectCode
    {
      get { return _projectCode; }
      set
      {
        if (_projectCode != value)
        {
          DataChanged = true;
        }
        _projectCode = value;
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

    private string _comments = "";
    public string Comments
    {
      get { return _comments; }
      set
      {
        if (_comments != value)
        {
          DataChanged = true;
        }
        _comments = value;
      }
    }

    /// <summary>
    /// Starts null, unlike ClientLinks. The setter compares references, so adding or removing items
    /// in the current list never sets DataChanged.
    /// </summary>
    private SortableBindingList<ActivityEntity> _activities;
    public SortableBindingList<ActivityEntity> Activities
    {
      get { return _activities; }
      set
      {
        if (_activities != value)
        {
          DataChanged = true;
        }
        _activities = value;
      }
    }

    private List<int> _clientLinks = new List<int>();
    public List<int> ClientLinks
    {
      get { return _clientLinks; }
      set
      {
        if (_clientLinks != value)
        {
          DataChanged = true;
        }
        _clientLinks = value;
      }
    }

    private bool _selected;
    public bool Selected
    {
      get { return _selected; }
      set
      {
        // Toggling the selection also marks the project as changed.
        if (_selected != value)
        {
          DataChanged = true;
        }
        _selected = value;
      }
    }
    #endregion
  }
}
