/*
 * Walks elements depth first, calling a delegate on each and descending into the children of
 * complex elements before moving to the next sibling. The delegate's VisitAction chooses whether
 * to enter children, skip them or stop, and Stop sets a flag that unwinds every level of
 * recursion. The static methods run a new Visitor once. The instance method clears the flag and
 * reruns on the same iterator, which is not rewound.
 */
namespace Bentley.Internal.MicroStation.Elements
{
	/// <summary>
	/// Calls a delegate for each element of a list, descending into complex elements.
	/// </summary>
	public class Visitor
	{
		public enum VisitAction
		{
			Resume = 0,
			ResumeNoChildren = 1,
			Stop = 4,
		}

		public delegate VisitAction VisitDelegate(Element element);

		private VisitDelegate visitDel;
		private IIterator listToTraverse;
		private bool stopRequested;

		private void VisitElementsInList(IIterator elemIter)
		{
			while (elemIter.MoveNextElement())
			{
				Element element = elemIter.CurrentElement;
				VisitAction action = visitDel(element);

				// Any other value, including an undefined number, acts as Resume.
				if (VisitAction.ResumeNoChildren == action)
					continue;

				if (VisitAction.Stop == action)
				{
					stopRequested = true;
					break;
				}

				if (element.IsComplexHeader)
				{
					ComplexElement complex = element as ComplexElement;
					if (complex != null)
					{
						IIterator children = complex.GetChildrenIterator();
						if (null != children)
							VisitElementsInList(children);
						// Checked after the children return, so a Stop inside a child ends the
						// parent loops too.
						if (stopRequested)
							break;
					}
				}
			}
		}

		public Visitor(VisitDelegate visitDelegate, List elementList)
		{
			visitDel = visitDelegate;
			listToTraverse = elementList.GetIterator();
		}

		public Visitor(VisitDelegate visitDelegate, IIterator elementIterator)
		{
			visitDel = visitDelegate;
			listToTraverse = elementIterator;
		}

		public static void VisitElements(VisitDelegate visitDelegate, List elementList)
		{
			Visitor visitor = new Visitor(visitDelegate, elementList);
			visitor.VisitElementsInList(visitor.listToTraverse);
		}

		public static void VisitElements(VisitDelegate visitDelegate, IIterator elementIterator)
		{
			Visitor visitor = new Visitor(visitDelegate, elementIterator);
			visitor.VisitElementsInList(visitor.listToTraverse);
		}

		public void VisitElements()
		{
			stopRequested = false;
			VisitElementsInList(listToTraverse);
		}
	}
}
