/*
 * Wraps a native text caret pointer and moves it through paragraphs, lines, runs and characters
 * with native calls. GetNextParagraph reads the paragraph under the caret and then advances, so
 * repeated calls return paragraphs in order. Disposal goes through Perform_Dispose(bool):
 * Perform_End and Dispose(true) pass false, and the parameterless Perform_Dispose passes true.
 * Dispose(false) does nothing.
 */
using Bentley.Ustn.Element;
using Bentley.Ustn.Text;


namespace Bentley.MicroStation.Text
{
	/// <summary>
	/// Represents a "pointer" into a string used for iterating over the runs and paragraphs.
	/// </summary>
	public partial class Caret : System.IDisposable
	{
		/// <summary>
		/// A pointer to the native caret.
		/// </summary>
		unsafe public Bentley.Ustn.Text.Caret* m_pPointer;

		void Perform_End()
		{
			this.Perform_Dispose(false);
		}



		public void Perform_Dispose()
		{
			this.Perform_Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Stores the pointer as given, so the caret shares the native object with the caller.
		/// </summary>
		unsafe public Caret(Bentley.Ustn.Text.Caret* pointer)
		{
			this.m_pPointer = pointer;
		}

		unsafe public void MoveNextParagraph()
		{
			NativeMethods.Caret_moveNextParagraph(this.m_pPointer);
		}

		unsafe public void MoveNextLine()
		{
			NativeMethods.Caret_moveNextLine(this.m_pPointer);
		}

		unsafe public void MoveNextRun()
		{
			NativeMethods.Caret_moveNextRun(this.m_pPointer);
		}

		unsafe public void MoveNextChar()
		{
			NativeMethods.Caret_moveNextChar(this.m_pPointer);
		}

		unsafe public Paragraph GetNextParagraph()
		{
			Bentley.Ustn.Text.Paragraph* tempPointer;
			tempPointer = NativeMethods.Caret_getCurrentParagraph(this.m_pPointer);
			// The caret advances even when no paragraph is returned.
			NativeMethods.Caret_moveNextParagraph(this.m_pPointer);
			if (tempPointer == null)
				return null;
			else			
				return new Paragraph(tempPointer);
		}

		unsafe public bool IsAtBeginning()
        {
            return NativeMethods.Caret_isAtBeginning(this.m_pPointer);
        }

		unsafe public bool IsAtEnd()
        {
            return NativeMethods.Caret_isAtEnd(this.m_pPointer);
		}

		#region IDisposable Members
		protected virtual void Dispose(bool b)
		{
			if(b)
				this.Perform_Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion
	}
}
