/*
 * A block of paragraphs whose list starts empty rather than null. GetSimpleTextBlock wraps a
 * string as one paragraph with one default span, without the "<b>" parsing of
 * Paragraph.GetSimpleParagraph.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn.Text;
using PelviMex.View;

namespace PelviMex.Utilities.AddOn.Text
{
    public class TextBlock : IBlock
    {
        public ICollection<IParagraph> Paragraphs
        {
            get
            {

                return this.paragraphs;

            }
            set
            {
                this.paragraphs = value;
            }
        }

        private ICollection<IParagraph> paragraphs = new List<IParagraph>();

        public static IBlock GetSimpleTextBlock(string text)
        {
            return new TextBlock { Paragraphs = new List<IParagraph> { new Paragraph { Spans = new List<ISpan> { new Span { Text = text } } } } };
        }

    }


}
