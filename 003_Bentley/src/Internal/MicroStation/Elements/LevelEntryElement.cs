/*
 * Sealed Element subtype that only passes a native element handle and its parent to Element.
 */
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
	{
    public sealed class LevelEntryElement : Element
        {
        unsafe internal LevelEntryElement (ElemHandle *el, object parent): base (el, parent)
        {
        }
        }
    }
