using System;
namespace HelperClasses
{
  /// <summary>
  /// Holds the Add/Edit/Delete state the data layer saves by and a dirty flag guarded by loading.
  /// </summary>
  [Serializable]
  public class EditStatus
  {
    public enum EStatus {Unchanged, Add, Edit, Delete};

    private EStatus _status;
    /// <summary>
    /// Setting Status never touches DataChanged, so the two flags are kept apart.
    /// </summary>
    public EStatus Status
    {
      get { return _status; }
      set { _status = value; }
    }

    // when a form or grid is being loaded with data, changes to the item should
    // not impact the DataChanged property
    private bool _loadingData;
    public bool LoadingData
    {
      get { return _loadingData; } 
      set { _loadingData = value; }
    }
    
    // when the value of an editable property is changed, the parent datarow, or
    // the parent/child collections need to be made aware
    // of the changes and the earliest opporunity for doing so is through the setting
    // of the _dataChanged property
    private bool _dataChanged;
    public bool DataChanged
    {
      get { return _dataChanged; }
      // While LoadingData is true, every write is dropped, clearing as well as setting; reset the
      // flag after loading.
      set 
      {
        if (!_loadingData)
        {
          _dataChanged = value;
        }
      }
    }
  }
}
