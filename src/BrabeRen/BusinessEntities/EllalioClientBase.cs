/*
 * Gives client entities, such as ClientEntity, a Links list of shortcuts that starts empty; its
 * setter swaps the list untracked.
 */
using System;
using HelperClasses;

namespace BrabeRen.BusinessEntities
{
    [Serializable()]
    public class EllalioClientBase : BusinessEntityBase
    {
        SortableBindingList<ShortcutEntity> _links = new SortableBindingList<ShortcutEntity>();
        public SortableBindingList<ShortcutEntity> Links
        {
            get { return _links; }
            set
            {
                _links = value;
            }
        }
    }
}
