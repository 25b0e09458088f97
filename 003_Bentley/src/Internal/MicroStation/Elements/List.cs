/*
 * Keeps elements in a CollectionBase and reports every insert, removal, replacement and clear to
 * ListChanged subscribers, so the list can back IBindingList data binding. Binding-driven editing,
 * adding and removing are reported as not allowed, and sorting and searching throw
 * NotSupportedException. Iterator gives a cursor over the live list that starts before the first
 * element, and Visitor walks a list through that cursor. FindElementByID searches top-level
 * elements and the children of complex headers.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Bentley.Internal.MicroStation.Elements
{
	/// <summary>
	/// A bindable list of elements.
	/// </summary>
	public class List : CollectionBase, IBindingList, IGetIterator
	{
		private ListChangedEventHandler ListChangedDel;

		public List()
		{
		}

		public new int Capacity
		{
			get { return InnerList.Capacity; }
			set { InnerList.Capacity = value; }
		}

		/// <summary>
		/// These flags only tell binding consumers what they may do; Add, Insert and Remove below
		/// still change the list.
		/// </summary>
		public virtual bool AllowEdit
		{
			get { return false; }
		}

		public virtual bool AllowNew
		{
			get { return false; }
		}

		public virtual bool AllowRemove
		{
			get { return false; }
		}

		public virtual bool IsSorted
		{
			get { return false; }
		}

		public virtual ListSortDirection SortDirection
		{
			get { throw new NotSupportedException(); }
		}

		public virtual PropertyDescriptor SortProperty
		{
			get { throw new NotSupportedException(); }
		}

		public virtual bool SupportsChangeNotification
		{
			get { return true; }
		}

		public virtual bool SupportsSearching
		{
			get { return false; }
		}

		public virtual bool SupportsSorting
		{
			get { return false; }
		}

		/// <summary>
		/// AddIndex and RemoveIndex do nothing, rather than throwing like the other sort and search
		/// members.
		/// </summary>
		public virtual void AddIndex(PropertyDescriptor property)
		{
		}

		public virtual object AddNew()
		{
			throw new NotSupportedException();
		}

		public virtual void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		public virtual int Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		public virtual void RemoveIndex(PropertyDescriptor property)
		{
		}

		public virtual void RemoveSort()
		{
			throw new NotSupportedException();
		}

		public virtual event ListChangedEventHandler ListChanged
		{
			add { ListChangedDel += value; }
			remove { ListChangedDel -= value; }
		}

		public virtual void raise_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (null != ListChangedDel)
				ListChangedDel(sender, e);
		}

		/// <summary>
		/// An ArgumentOutOfRangeException from a handler is swallowed on insert only. The other
		/// notifications let handler exceptions propagate after the list has already changed.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			try
			{
				raise_ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			}
			catch (ArgumentOutOfRangeException)
			{
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			raise_ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnClearComplete()
		{
			// The index -1 is passed for a Reset, which has no single affected item.
			raise_ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			raise_ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		/// <summary>
		/// Casts on read, so an object of another type stored through the untyped IList interface
		/// makes this getter throw InvalidCastException.
		/// </summary>
		internal virtual Element this[int index]
		{
			get { return (Element)this.List[index]; }
			set { this.List[index] = value; }
		}

		public int Add(Element value)
		{
			// Going through List rather than InnerList runs the CollectionBase hooks, so each
			// change fires ListChanged.
			return this.List.Add(value);
		}

		public int IndexOf(Element value)
		{
			return this.List.IndexOf(value);
		}

		public void Insert(int index, Element value)
		{
			this.List.Insert(index, value);
		}

		public void Remove(Element value)
		{
			this.List.Remove(value);
		}

		public bool Contains(Element value)
		{
			return this.List.Contains(value);
		}

		public virtual IIterator GetIterator()
		{
			return new Iterator(this);
		}

		/// <summary>
		/// Finds the element with the given ID, searching into complex elements.
		/// </summary>
		public Element FindElementByID(ulong elementID)
		{
			for (int i = 0; i < Count; i++)
			{
				Element element = this[i];
				Element found = null;

				// A header that is not a ComplexElement falls through to the ID comparison. For a
				// ComplexElement only its children are searched, not its own ID. The first match
				// in list order wins.
				ComplexElement complex = element.IsComplexHeader ? element as ComplexElement : null;
				if (null != complex)
					found = complex.FindChildElementByID(elementID);
				else if (element.ElementID == (long)elementID)
					found = element;

				if (null != found)
					return found;
			}

			return null;
		}
	}

	/// <summary>
	/// The cursor starts at -1, so MoveNextElement must succeed before CurrentElement can be read.
	/// MovePreviousElement stops at index 0, and only ResetIterator returns to the start. Count is
	/// read on each call, so changes to the list show up during iteration.
	/// </summary>
	internal class Iterator : IIterator
	{
		private List elementList;
		private int currNdx;

		public Iterator(List elemList)
		{
			currNdx = -1;
			elementList = elemList;
		}

		public virtual Element CurrentElement
		{
			get
			{
				if (currNdx >= 0 && currNdx <= elementList.Count - 1)
					return elementList[currNdx];

				throw new Bentley.MicroStation.Exceptions.InvalidOperationException("Iterator error.  Current Index is invalid on call to get_CurrentElement().");
			}
		}

		public virtual bool MoveNextElement()
		{
			if (currNdx < elementList.Count - 1)
			{
				currNdx++;
				return true;
			}
			return false;
		}

		public virtual bool MovePreviousElement()
		{
			if (currNdx > 0)
			{
				currNdx--;
				return true;
			}
			return false;
		}

		public virtual void ResetIterator()
		{
			currNdx = -1;
		}
	}
}
