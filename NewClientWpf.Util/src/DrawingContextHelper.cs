/*
 * Helpers for custom WPF drawing: an extension that draws line segments snapped to device pixels,
 * and a factory for single-line text that uses the app's default font.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace NewClientWpf.Util
{
    public static class DrawingContextHelper
    {
        /// <summary>
        /// Read once, when the class is first used, from the "DefaultFontFamily" application
        /// resource; it is null if that resource is absent or is not a FontFamily.
        /// </summary>
        public static FontFamily FontFamily = Application.Current.TryFindResource("DefaultFontFamily") as FontFamily;
        public static Brush Brush = Brushes.Red;
        public static BrushConverter BrushConverter = new BrushConverter();
        /// <summary>
        /// Points are taken in pairs (0–1, 2–3, …), each pair being one segment, so a trailing odd
        /// point is never drawn.
        /// </summary>
        public static void DrawSnappedLinesBetweenPoints(this DrawingContext dc, Pen pen, double lineThickness, params Point[] points)
        {
            var guidelineSet = new GuidelineSet();
            foreach (var point in points)
            {
                guidelineSet.GuidelinesX.Add(point.X);
                guidelineSet.GuidelinesY.Add(point.Y);
            }

            // Shifting by half the thickness lands the stroke on whole pixels: with thickness 1,
            // the point (10,20) becomes (10.5,20.5), while the guidelines stay at 10 and 20.
            var half = lineThickness / 2;
            points = points.Select(p => new Point(p.X + half, p.Y + half)).ToArray();

            // The guideline push must be matched by the Pop below so later drawing on this context
            // is not snapped.
            dc.PushGuidelineSet(guidelineSet);
            for (int i = 0; i < points.Length - 1; i += 2)
                dc.DrawLine(pen, points[i], points[i + 1]);
            dc.Pop();
        }
        /// <summary>
        /// Text is cut to one line and trimmed with an ellipsis, and it is right-to-left unless the
        /// caller passes a direction; a null color falls back to the red Brush.
        /// </summary>
        public static FormattedText GetFormattedText(string text, FontWeight fontWeight, Brush color = null, FlowDirection flowDirection = FlowDirection.RightToLeft, double textSize = 12    )
        {
            return new FormattedText(text,
                System.Globalization.CultureInfo.CurrentCulture,
                flowDirection,
                new Typeface(FontFamily,
                    FontStyles.Normal,
                            fontWeight,
                    FontStretches.Normal),
                textSize,
                color == null ? Brush : color)
            {
                MaxLineCount = 1,
                TextAlignment = TextAlignment.Justify,
                Trimming = TextTrimming.CharacterEllipsis,
            };
        }

    }
}
