using Bentley.Ustn;
using Bentley.Ustn.Text;


namespace Bentley.MicroStation.Text
{
	/// <summary>
	/// Represents a "pointer" into a paragraph.
	/// </summary>
	public class Paragraph
	{
		/// <summary>
		/// A pointer to the paragraph struct.
		/// </summary>
		unsafe Bentley.Ustn.Text.Paragraph* m_pParagraph;
        
		/// <summary>
		/// Constructs a paragraph with the pointer to an existing structure.
		/// </summary>
		unsafe public Paragraph(Bentley.Ustn.Text.Paragraph* pParagraph)
		{
			this.m_pParagraph = pParagraph;
		}
        

		/// <summary>
		/// Returns the line spacing type.
		/// </summary>
		unsafe public LineSpacingType GetLineSpacingType()
		{
            return (LineSpacingType) NativeMethods.TextParagraph_getLineSpacingType(m_pParagraph);
		}
        
		unsafe public double GetLineSpacing()
		{
			return NativeMethods.TextParagraph_getLineSpacing(m_pParagraph);
		}

		
		/// <summary>
		/// Returns the jusftification.
		/// </summary>
		unsafe public Justification GetJustification()
		{
			return ( (Justification) NativeMethods.TextParagraph_getParagraphJustification ( m_pParagraph ) );
		}
        
		unsafe public bool IsFullJustification()
		{
			return (NativeMethods.TextParagraph_isFullJustification(m_pParagraph));
		}
        
		unsafe public FullJustificationType GetFullJustificationType()
		{
            return (FullJustificationType)NativeMethods.TextParagraph_getFullJustification(m_pParagraph);
		}

		unsafe public void GetIndentation(double* pFirstLineIndent, 
							double* pParagaphIndent, int * nTabStops, 
							double * *ppTabStops)
		{
		}
	}
}
