// Stand-in for the CAD host's COM API: the drawing boundary (drawing title) settings of a detailing symbol style,
// as the newer generation's style editor lists them. 003 names them without a namespace, from its XDataTree code.
namespace Bentley.MstnPlatformNET.XDataTree
{
    public enum DrawingBoundaryBubbleSideType { Left = 0, Right = 1 }

    public enum DrawingBoundaryDisplayStatus { Hidden = 0, Visible = 1 }

    public enum DrawingBoundaryUnderlineTypeValue { ByText = 0, ByDrawing = 1, FixedLength = 2, NoLine = 3 }
}
