/*
 * Members the text block and caret wrappers call that their files do not hold: freeing their native objects.
 */
namespace Bentley.MicroStation.Text
{
	public partial class Caret
	{
		unsafe void Perform_Dispose(bool fromDispose)
		{
			if (null != this.m_pPointer)
			{
				Module1.Caret_free(this.m_pPointer);
				Module1.delete((void*)this.m_pPointer);
				this.m_pPointer = null;
			}
		}
	}

	public partial class TextBlock
	{
		unsafe void Perform_Dispose(bool fromDispose)
		{
			if (null != this.m_textBlock)
			{
				Module1.TextBlock_free(this.m_textBlock);
				Module1.delete((void*)this.m_textBlock);
				this.m_textBlock = null;
			}
		}
	}
}
