/*
 * A run of text with its style. Font style and size start at their defaults, the color starts at
 * Color(0, 0, 0), and the action is unset.
 */
using PelviMex.AddOn.Text;
using PelviMex.Actions;
using PelviMex.View;

namespace PelviMex.Utilities.AddOn.Text
{
    public class Span : ISpan
    {
        public Span()
        {
            this.FontStyle = FontStyle.Default;
            this.FontSize = FontSize.Default;
            this.Color = new Color(0, 0, 0);
        }
        public FontSize FontSize { get; set; }
        public FontStyle FontStyle { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; }
        public IAction Action { get; set; }

    }
}
