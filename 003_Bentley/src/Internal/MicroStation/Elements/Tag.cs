using Bentley.Geometry;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
	/// <summary>
	/// A tag element.
	/// </summary>
	public partial class Tag : Element, IElementRotation
	{
		internal unsafe Tag(ElemHandle* el, object parent)
			: base(el, parent)
		{
		}

		public Tag()
		{
		}

		/// <summary>
		/// The tag value as a string, or null if there is no value.
		/// </summary>
		public string StringValue
		{
			get
			{
				object value = Value;
				if (null != value)
					return value.ToString();
				return null;
			}
		}

		public virtual void SetRotation(ref DMatrix3d rotation)
		{
		}
	}
}
