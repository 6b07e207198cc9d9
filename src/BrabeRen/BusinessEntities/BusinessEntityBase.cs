/*
 * Serializable base for entities, holding an integer key whose setter sets DataChanged whenever
 * the new value differs from the current one.
 */
using System;
using System.Windows.Forms;
using BrabeRen.BusinessLogic;
using HelperClasses;

namespace BrabeRen.BusinessEntities
{
  [Serializable]
  public class BusinessEntityBase : EditStatus, ICloneable
  {
    #region Properties
    private int _primaryId;
    public int PrimaryId
    {
      get { return _primaryId; }
      set
      {
        if (_primaryId != value)
        {
          DataChanged = true;
        }
        _primaryId = value;
      }
    }
    #endregion

    public object Clone()
    {
      // This is a shallow copy, so lists and other reference fields stay shared with the original.
      return this.MemberwiseClone();
    }
  }
}
