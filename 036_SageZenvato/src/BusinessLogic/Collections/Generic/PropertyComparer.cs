using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Sage.Zenvato.BusinessLogic.Collections.Generic
{
  // Used when sorting is invoked on a list
  public class PropertyComparer<T> : IComparer<T>
  {
    // Holds onto the static IComparer Object once retrieved.
    private IComparer comparer;

    // PropertyDescriptor object to sort on
    private PropertyDescriptor propertyDescriptor;

    // reverse holds whether the sort direction, ascending or descending
    private int reverse;

    // Method:    PropertyComparer
    // Scope:     Public
    // Purpose:   CTOR
    // Passed:    Property to sort on (PropertyDescriptor), and direction (ListSortDirection)
    // Returned:  None
    // Notes:
    //
    public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
    {
      propertyDescriptor = property;

      // Use reflection to dynamically retrieve the IComparer Object.
      Type comparerForType = typeof(Comparer<>).MakeGenericType(new Type[] { property.PropertyType });
      // The property type is only known at run time, so Comparer<T>.Default is fetched by
      // reflection. It is chosen from the current property, and used as a non-generic
      // IComparer on boxed values.
      comparer = (IComparer)comparerForType.InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);

      SetListSortDirection(direction);
    }

    #region IComparer<T> Members

    public int Compare(T x, T y)
    {
      // reverse is 1 or -1. A descending sort turns a comparer result of -1 into 1.
      return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
    }

    #endregion

    private void SetPropertyDescriptor(PropertyDescriptor descriptor)
    {
      propertyDescriptor = descriptor;
      Type comparerForType = typeof(Comparer<>).MakeGenericType(new Type[] { descriptor.PropertyType });
      comparer = (IComparer)comparerForType.InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
    }

    private void SetListSortDirection(ListSortDirection direction)
    {
      // Any direction other than Ascending sorts descending.
      reverse = (direction == ListSortDirection.Ascending) ? 1 : -1;
    }

    public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
    {
      this.SetPropertyDescriptor(descriptor);
      this.SetListSortDirection(direction);
    }
  }
}
