/*
 * Measures a line element as the sum of straight distances between consecutive points, over an
 * index range or over the whole point list.
 */
using Bentley.Geometry;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
	/// <summary>
	/// A line element.
	/// </summary>
	public class Line : PointStringBase
	{
		internal unsafe Line(ElemHandle* el, object parent)
			: base(el, parent)
		{
		}

		public Line()
		{
		}

		/// <summary>
		/// Returns the length of the segments between the two point indices.
		/// </summary>
		public double GetLength(int firstNdx, int lastNdx)
		{
			// Requires 0 <= firstNdx < lastNdx <= PointCount - 1, and equal indices throw, so
			// Length on a single-point line throws too. Indices 1 to 3 read 3 points and add 2
			// segment lengths.
			if (lastNdx <= PointCount - 1 && lastNdx > firstNdx && firstNdx >= 0 && lastNdx >= 0)
			{
				DPoint3d[] points = new DPoint3d[lastNdx - firstNdx + 1];
				GetPoints(out points[0], firstNdx, points.Length);

				double length = 0.0;
				for (int i = 1; i < points.Length; i++)
					length += points[i - 1].Distance(ref points[i]);

				return length;
			}

			throw new Bentley.MicroStation.Exceptions.InvalidArgumentException("Index out of range when calling Line.GetLength(int firstNdx, int lastNdx)");
		}

		public double Length
		{
			get { return GetLength(0, PointCount - 1); }
		}
	}
}
