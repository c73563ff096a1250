using System;
using System.Drawing;

namespace Lorvolin.Dormenex.CameraNativeLoad
{
    /// <summary>
    /// A line of text that a camera draws over its preview.
    /// </summary>
    public class TextOverlay
    {
        private readonly Graphics graphics;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextOverlay" /> class.
        /// </summary>
        /// <param name="text">The text to show.</param>
        /// <param name="color">The colour of the text.</param>
        /// <param name="size">The size of the text in points.</param>
        /// <param name="offset">Where the text starts, in pixels of the camera frame.</param>
        /// <param name="graphics">The surface the text is measured on.</param>
        public TextOverlay(string text, Color color, float size, Point offset, Graphics graphics)
        {
            Text = text;
            Color = color;
            Size = size;
            Offset = offset;
            this.graphics = graphics;
        }

        /// <summary>
        /// Gets or sets the text. A change shows once the overlay is added or updated again.
        /// </summary>
        public string Text { get; set; }

        internal Color Color { get; private set; }

        internal float Size { get; private set; }

        internal Point Offset { get; private set; }

        /// <summary>
        /// Gets the width and height of the text as it is drawn.
        /// </summary>
        internal Size Measure()
        {
            return new Size(DetermineTextWidth(Text, Size, graphics), DetermineTextHeight(Text, Size, graphics));
        }

        /// <summary>
        /// Determines the width in pixels of text drawn at the given size in points.
        /// </summary>
        public static int DetermineTextWidth(string text, float size, Graphics graphics)
        {
            return (int)Math.Ceiling(MeasureText(text, size, graphics).Width);
        }

        /// <summary>
        /// Determines the height in pixels of text drawn at the given size in points.
        /// </summary>
        public static int DetermineTextHeight(string text, float size, Graphics graphics)
        {
            return (int)Math.Ceiling(MeasureText(text, size, graphics).Height);
        }

        private static SizeF MeasureText(string text, float size, Graphics graphics)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Point))
            {
                return graphics.MeasureString(text, font);
            }
        }
    }
}
