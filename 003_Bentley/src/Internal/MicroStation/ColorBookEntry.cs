/*
 * Pairs a color name with a System.Drawing.Color, both fixed at construction and read back
 * unchanged; ToString returns the name.
 */
namespace Bentley.Internal.MicroStation
{
    using System.Drawing;

    public class ColorBookEntry
    {
        private string m_colorName;
        /// <summary>
        /// This is kept exactly as given, so, unlike the MicroStation Color wrapper, its alpha and
        /// any known-color name survive.
        /// </summary>
        private System.Drawing.Color m_color;

        public ColorBookEntry(string colorName, System.Drawing.Color color)
        {
            this.m_colorName = colorName;
            this.m_color = color;
        }

        public string Name =>
            this.m_colorName;

        public System.Drawing.Color Color =>
            this.m_color;

        public override string ToString() => 
            this.m_colorName;
    }
}
