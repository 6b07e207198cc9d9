/*
 * Adds a list of shortcut links; each new instance gets its own empty list, and replacing the list
 * does not set DataChanged.
 */
using System;
using HelperClasses;

namespace BrabeRen.BusinessEntities
{
  [Serializable]
  public class EllalioProjectBase : BusinessEntityBase
  {
    private SortableBindingList<ShortcutEntity> _links = new SortableBindingList<ShortcutEntity>();
    public SortableBindingList<ShortcutEntity> Links
    {
      get { return _links; }
      set { _links = value; }
    }
  }
}
