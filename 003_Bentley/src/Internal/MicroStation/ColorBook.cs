/*
 * Holds a color book's name and returns it unchanged from both Name and ToString, including null
 * if null was passed in.
 */
namespace Bentley.Internal.MicroStation
{
    public partial class ColorBook
    {
        private string m_bookName;

        public ColorBook(string bookName)
        {
            this.m_bookName = bookName;
        }

        public string Name =>
            this.m_bookName;

        public override string ToString() => 
            this.m_bookName;
    }
}
