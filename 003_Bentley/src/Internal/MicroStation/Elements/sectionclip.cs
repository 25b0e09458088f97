/*
 * Element subtype that only passes a native element handle and its parent to Element.
 */
using Bentley.Ustn.Element;


namespace Bentley.Internal.MicroStation.Elements
	{
    public class SectionClip : Element
        {
        unsafe internal SectionClip (ElemHandle *el, object parent): base (el, parent)
            {
            }
        }    
    }
