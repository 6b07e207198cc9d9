/*
 * Sorts the wrapped List<T> in place with PropertyComparer, then raises a single Reset ListChanged
 * event so bound grids redraw every row. The property and direction used are kept and reported
 * back through the Core overrides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace HelperClasses
{
    /// <summary>
    /// A BindingList that bound grids can sort; items are ordered by PropertyComparer.
    /// </summary>
    [Serializable]
    public class SortableBindingList<T> : BindingList<T>
    {
        #region Private members
        private bool _isSorted;
        /// <summary>
        /// A PropertyDescriptor is not serialized, so after deserialization SortPropertyCore is
        /// null while IsSortedCore can still be true.
        /// </summary>
        [NonSerialized]
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;
        #endregion Private members

        #region Methods
        /// <summary>
        /// Sorts the list ascending by the named property.
        /// </summary>
        public void Sort(string propertyName)
        {
            // An unknown name gives a null descriptor, which is passed to PropertyComparer
            // unchecked.
            ApplySortCore(TypeDescriptor.GetProperties(typeof(T))[propertyName], ListSortDirection.Ascending);
        }
        #endregion Methods

        #region BindingList overrides
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // The cast holds because the base class's default constructor stores a new List<T>.
            List<T> items = (List<T>)Items;
            items.Sort(new PropertyComparer<T>(property, direction));
            _sortProperty = property;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // The items keep their sorted order; only the flags are cleared.
            _isSorted = false;
            _sortProperty = null;
        }
        #endregion BindingList overrides
    }
}
