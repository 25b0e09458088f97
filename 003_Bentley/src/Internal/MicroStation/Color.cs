/*
 * Wraps a System.Drawing.Color so that the stored value holds only red, green and blue. Every
 * constructor, factory, conversion and setter rebuilds it with the three-argument FromArgb, which
 * makes it opaque (A of 255) and unnamed. Because stored colors all come from that one call, ==
 * compares plain RGB values, and converting back out also yields an opaque color. The default
 * struct value is the exception: its wrapped color is Color.Empty with A of 0, so it never equals
 * a color built from (0,0,0). GetBestContrastColor picks black or white for a background from a
 * weighted brightness score.
 */
namespace Bentley.Internal.MicroStation
{
    using System.Drawing;
    using System.Runtime.InteropServices;

    public partial struct Color
    {
        /// <summary>
        /// After any assignment made by this struct, this holds alpha 255 and no known-color name.
        /// </summary>
        private System.Drawing.Color m_drawingColor;
        public Color(System.Drawing.Color inColor)
        {
            // Alpha and any known-color name of the input are dropped, so a half-transparent red
            // (128,255,0,0) is stored as opaque (255,255,0,0).
            System.Drawing.Color color = System.Drawing.Color.FromArgb(inColor.R, inColor.G, inColor.B);
            this.m_drawingColor = color;
        }

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            System.Drawing.Color color;
            Color color2;
            // System.Drawing.Color.FromArgb checks all four arguments and throws ArgumentException
            // outside 0 to 255. The alpha is then discarded, so FromArgb(0, 10, 20, 30) yields an
            // opaque (10,20,30).
            System.Drawing.Color c = System.Drawing.Color.FromArgb(alpha, red, green, blue);
            color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
            color2.m_drawingColor = color;
            return color2;
        }

        public static Color FromArgb(int red, int green, int blue)
        {
            System.Drawing.Color color;
            Color color2;
            System.Drawing.Color c = System.Drawing.Color.FromArgb(red, green, blue);
            color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
            color2.m_drawingColor = color;
            return color2;
        }

        public static Color FromArgb(int alpha, System.Drawing.Color baseColor)
        {
            System.Drawing.Color color;
            Color color2;
            // The alpha is validated and then dropped, so the result is just baseColor's RGB made
            // opaque.
            System.Drawing.Color c = System.Drawing.Color.FromArgb(alpha, baseColor);
            color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
            color2.m_drawingColor = color;
            return color2;
        }

        public static explicit operator Color(System.Drawing.Color inColor)
        {
            System.Drawing.Color color;
            Color color2;
            // Alpha and name are stripped, so (Color)System.Drawing.Color.White holds an unnamed
            // (255,255,255,255), which differs from the named White under System.Drawing.Color
            // equality.
            System.Drawing.Color c = System.Drawing.Color.FromArgb(inColor.R, inColor.G, inColor.B);
            color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
            color2.m_drawingColor = color;
            return color2;
        }

        /// <summary>
        /// The outgoing color is rebuilt from RGB as well, so it is opaque even for a default
        /// struct whose wrapped color is Empty.
        /// </summary>
        public static explicit operator System.Drawing.Color(Color inColor) =>
            System.Drawing.Color.FromArgb(inColor.m_drawingColor.R, inColor.m_drawingColor.G, inColor.m_drawingColor.B);
        public System.Drawing.Color DrawingColor
        {
            get => 
                this.m_drawingColor;
            set
            {
                // Like every other setter, this drops the incoming alpha and name.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
                this.m_drawingColor = color;
            }
        }
        /// <summary>
        /// Reports 255 for any value set through this type; only the default struct reports 0.
        /// </summary>
        public int A =>
            this.m_drawingColor.A;

        public int R
        {
            get => 
                this.m_drawingColor.R;
            set
            {
                // The int is cast to byte without a check, so values wrap: setting R to 300 stores
                // 44, and setting it to -1 stores 255. Green and blue are kept, and the result is
                // opaque.
                System.Drawing.Color color = System.Drawing.Color.FromArgb((byte) value, this.m_drawingColor.G, this.m_drawingColor.B);
                this.m_drawingColor = color;
            }
        }
        public int G
        {
            get => 
                this.m_drawingColor.G;
            set
            {
                // Same wrapping byte cast as R; red and blue are kept.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(this.m_drawingColor.R, (byte) value, this.m_drawingColor.B);
                this.m_drawingColor = color;
            }
        }
        public int B
        {
            get => 
                this.m_drawingColor.B;
            set
            {
                // Same wrapping byte cast as R; red and green are kept.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(this.m_drawingColor.R, this.m_drawingColor.G, (byte) value);
                this.m_drawingColor = color;
            }
        }
        public int Brightness
        {
            set
            {
                // This property is write-only and hands the number straight to Value.
                this.Value = value;
            }
        }
        public Color GetBestContrastColor()
        {
            Color black = new Color();
            // num is a luma-style weighted sum (0.3 R + 0.59 G + 0.11 B), and num2 is a quarter of
            // the plain RGB average.
            double num = ((this.m_drawingColor.R * 0.3) + (this.m_drawingColor.G * 0.59)) + (this.m_drawingColor.B * 0.11);
            double num2 = (((this.m_drawingColor.R + this.m_drawingColor.G) + this.m_drawingColor.B) * 0.33333333333333331) * 0.25;
            // The score is (0.75 num + num2) / 255, and a score below 0.4 picks white. For a grey
            // level g the score is g/255, so greys under 102 get white. Pure red scores (57.375 +
            // 21.25) / 255, about 0.31, giving white; grey 128 scores about 0.50, giving black.
            if ((((num * 0.75) + num2) / 255.0) < 0.4)
            {
                black = (Color) System.Drawing.Color.White;
            }
            else
            {
                black = (Color) System.Drawing.Color.Black;
            }
            return black;
        }

        /// <summary>
        /// MarshalAs U1 makes the bool a single byte for native callers. Equality follows
        /// System.Drawing.Color ==, which for these unnamed opaque colors means equal RGB.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(Color l1, Color l2) => 
            (l1.m_drawingColor == l2.m_drawingColor);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(Color l1, Color l2) => 
            (l1.m_drawingColor != l2.m_drawingColor);

        /// <summary>
        /// Prints ARGB components rather than a name, because stored colors carry no name.
        /// </summary>
        public override string ToString() =>
            this.m_drawingColor.ToString();
    }
}
