/*
 * Scale pairs a display name with a numeric value and equals another Scale of the same exact type
 * with the same value and name. ScaleEnumerator holds a native scale iterator created in its
 * constructor, and Reset forwards to the native reset. Dispose(bool) routes true to
 * Perform_Dispose and false to Perform_Finalize. The public Dispose passes true and then
 * suppresses finalization.
 */
using Bentley.Ustn;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation
{
	public unsafe class Scale
	{
		internal string m_name;

		internal double m_scale;

		public double Value
		{
			get { return m_scale; }
			set { m_scale = value; }
		}

		public string DisplayName
		{
			get { return m_name; }
			set	{ m_name = value; }
		}

		/// <summary>
		/// The value is copied into the field, so later changes to the caller's variable do not
		/// reach it.
		/// </summary>
		public Scale(string name, ref double scale)
		{
			m_scale = scale;
			m_name = name;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			// An object of a different type falls back to reference equality.
			if (GetType() != obj.GetType())
				return base.Equals(obj);

			Scale scale = (obj as Scale);

			if (m_scale == scale.m_scale && m_name == scale.m_name)
				return true;

			return false;
		}

	}//end of class

	/// <summary>
	/// An enumerator for Scales
	/// </summary>
	public sealed partial class ScaleEnumerator : System.Collections.IEnumerator, System.IDisposable
	{
		unsafe scaleiterator* m_scaleIteratorP;
		Scale m_current;

		unsafe void Initialize()
        {
            m_scaleIteratorP = NativeMethods.mdlScaleIterator_create();
        }

		public unsafe ScaleEnumerator()
		{
			m_scaleIteratorP = NativeMethods.mdlScaleIterator_create();
		}

		public unsafe void Reset()
		{
            NativeMethods.mdlScaleIterator_reset(m_scaleIteratorP);
		}

		object System.Collections.IEnumerator.Current
		{
			get { return m_current; }
		}

		public Scale Current
		{
			get	{ return m_current; }
		}

		#region IDisposable Members

		protected void Dispose(bool b)
		{
			if (b) {
                Perform_Dispose();
			}
			else {
                Perform_Finalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion
	}
}
