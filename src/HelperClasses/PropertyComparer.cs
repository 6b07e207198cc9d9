using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
namespace HelperClasses
{
     /// <summary>
     /// Orders items by one property's value, read by name through reflection on each item's
     /// runtime type.
     /// </summary>
     public class PropertyComparer<T> : System.Collections.Generic.IComparer<T>
     {
          #region Private member
          PropertyDescriptor _property;
          ListSortDirection _direction;
          #endregion Private member
          #region Constructor
          /// <summary>
          /// Sorts based upon the given property in the given direction.
          /// </summary>
          /// <param name="property">The property to sort on.</param>
          /// <param name="direction">The direction to sort.</param>
          public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
          {
               _property = property;
               _direction = direction;
          }
          #endregion Constructor
		#region IComparer<GeneratedType> Interface members
          /// <summary>
          /// Both items need a public property with the descriptor's name; otherwise GetProperty
          /// yields null and reading it throws.
          /// </summary>
          public int Compare(T x, T y)
          {
               // Get property values
               object xValue = GetPropertyValue(x, _property.Name);
               object yValue = GetPropertyValue(y, _property.Name);

               // Determine sort order
               if (_direction == ListSortDirection.Ascending)
               {
                    return CompareAscending(xValue, yValue);
               }
               else
               {
                    return CompareDescending(xValue, yValue);
               }
          }
          /// <summary>
          /// Delegates to T's own equality and hash code; a null x or obj throws.
          /// </summary>
          public bool Equals(T x, T y)
          {
               return x.Equals(y);
          }
          public int GetHashCode(T obj)
          {
               return obj.GetHashCode();
          }
          #endregion IComparer<GeneratedType> Interface members
          #region  private helper methods
          private int 
          CompareAscending(object xValue, object yValue)
          {
			// Only xValue picks the path. A null xValue is not IComparable and falls through to
			// Equals, which throws.
			int result;
               // If values implement IComparable
               if (xValue is IComparable)
               {
                    result = ((IComparable)xValue).CompareTo(yValue);
               }// If values don't implement IComparable but are equivalent 
               else if (xValue.Equals(yValue))
               {
                    result = 0;
               }// Values don't implement IComparable and are not equivalent, so sort on string representation 
               else
               {
                    // Compares the text forms, so values shown as "10" and "9" sort "10" first.
                    result = xValue.ToString().CompareTo(yValue.ToString());
               }
               return result;
          }
          /// <summary>
          /// Negates the ascending result, so 1 becomes -1 and larger values come first.
          /// </summary>
          private int CompareDescending(object xValue, object yValue)
          {
               // Return the ascending result multiplied by -1 for descending sort order
               return CompareAscending(xValue, yValue) * -1;
          }
          private object GetPropertyValue(T value, string property)
          {
               // Get property
               PropertyInfo propertyInfo = value.GetType().GetProperty(property);
               // Return value
               return propertyInfo.GetValue(value, null);
          }
          #endregion private helper methods
     }
}
