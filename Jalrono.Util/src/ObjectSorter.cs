/*
 * Compares two objects by the value of one public property read through reflection, for use
 * wherever an IComparer is taken, such as Array.Sort or ArrayList.Sort.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace Jalrono.Util
{
	public class ObjectSorter : IComparer
	{
		#region Member Variables
		/// <summary>
		/// Getter cached by the first Compare call and reused afterwards, even if the sort property
		/// or name changes later.
		/// </summary>
		private MethodInfo m_intGetMethod = null;
		private PropertyInfo m_intSortProp = null;
		private ListSortDirection m_sortDir = ListSortDirection.Ascending;
		private PropertyDescriptor m_sortProp = null;
		private string m_sortpropertyname = null;
		private Type m_sortType = null;
		#endregion

		#region Accessors
		public string SortPropertyName
		{
			get
			{
				return m_sortpropertyname;
			}
			set
			{
				m_sortpropertyname = value;
			}
		}

		public PropertyDescriptor SortProperty
		{
			get
			{
				return m_sortProp;
			}
			set
			{
				m_sortProp = value;
			}
		}

		public ListSortDirection SortDir
		{
			get
			{
				return m_sortDir;
			}
			set
			{
				m_sortDir = value;
			}
		}

		public Type SortType
		{
			get
			{
				return m_sortType;
			}
			set
			{
				m_sortType = value;
			}
		}

		protected PropertyInfo InternalSortProperty
		{
			get
			{
				return m_intSortProp;
			}
			set
			{
				m_intSortProp = value;
			}
		}

		protected MethodInfo InternalGetMethod
		{
			get
			{
				return m_intGetMethod;
			}
			set
			{
				m_intGetMethod = value;
			}
		}
		#endregion

		#region IComparer Members
		public int Compare(object x, object y)
		{
			int iResult = 0;
			string sSortPropertyName = null;

			// SortProperty's name wins over SortPropertyName; with neither set, every pair
			// compares equal.
			if (null != SortProperty)
			{
				sSortPropertyName = SortProperty.Name;
			}
			else if (null != SortPropertyName)
			{
				sSortPropertyName = SortPropertyName;
			}

			if (null != sSortPropertyName)
			{
				if (null == InternalGetMethod)
				{
					// The property is looked up on x's runtime type; if it has none, nothing is
					// cached and Compare returns 0.
					InternalSortProperty = x.GetType().GetProperty(sSortPropertyName);
					if (null != InternalSortProperty)
					{
						InternalGetMethod = InternalSortProperty.GetGetMethod();
					}
				}

				if (null != InternalGetMethod)
				{
					// The value read from x must implement IComparable; the result keeps
					// CompareTo's sign.
					iResult = ((IComparable)InternalGetMethod.Invoke(x, null)).CompareTo(InternalGetMethod.Invoke(y, null));
				
					// Descending flips the sign and normalizes it: 5 becomes -1, -3 becomes 1, and
					// 0 stays 0.
					if (ListSortDirection.Descending == SortDir)
					{
						if (iResult > 0)
						{
							iResult = -1;
						}
						else if (iResult < 0)
						{
							iResult = 1;
						}
					}
				}
			}
			return iResult;
		}
		#endregion
	}
}
