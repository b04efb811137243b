/*
 * Turns plain strings into paragraphs of styled spans. The parsing builders look for lowercase
 * "<b>"/"</b>" or "<a>"/"</a>" marker pairs. They emit a plain span for the text between markers
 * and a styled span for each marked part with its markers cut off, and fall back to one plain span
 * when nothing matches. The color overloads build the same paragraph and then recolor spans, while
 * the other builders wrap the whole text in one styled span without parsing.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn.Text;
using PelviMex.Actions;
using PelviMex.View;
using System.Text.RegularExpressions;
using PelviMex.AddOn;

namespace PelviMex.Utilities.AddOn.Text
{
    public class Paragraph : IParagraph
    {
        public Paragraph()
        {
            this.Spans = new List<ISpan>();
        }
        public ICollection<ISpan> Spans { get; set; }

       

        public static IParagraph GetSimpleParagraph(string text)
        {
            List<ISpan> spans = new List<ISpan>();
            // The lazy .+? stops at the first closing marker and needs at least one character
            // inside. It is case-sensitive and does not cross a newline, so uppercase markers or
            // bold text spanning lines stay literal.
            Regex r = new Regex("(\\<b\\>.+?\\<\\/b\\>)");
            MatchCollection mc = r.Matches(text);
            int currentIndex =0;
            
            
            foreach (Match m in mc)
            {
                if (m.Success)
                {
                    // Text between the end of the previous match and this one becomes a plain
                    // span.
                    if (currentIndex < m.Groups[1].Index) //add the part before bold
                    {
                        Span span = new Span();
                        span.Text = text.Substring(currentIndex, m.Groups[1].Index-currentIndex);
                        spans.Add(span);
                        currentIndex = m.Groups[1].Index;
                    }
                    for(int i=1;i<m.Groups.Count;i++)
                    {
                        Group g= m.Groups[i];
                        if (currentIndex != g.Index) //add something
                        {
                            Span span1 = new Span { Text = text.Substring(currentIndex, g.Index - currentIndex) };
                            spans.Add(span1);
                            currentIndex = g.Index;
                        }
                        // Skips the 3-character opening marker and drops 7 characters in all for
                        // both markers. Example: "Run <b>scan</b> now" matches at index 4 with
                        // length 11, giving the plain span "Run ", then the bold span Substring(7,
                        // 4) = "scan", then " now" after the loop.
                        Span span2 = new Span { Text = text.Substring(currentIndex + 3, g.Length - 7), FontStyle = FontStyle.Bold };
                        spans.Add(span2);
                        currentIndex += g.Length;

                    }
                  
            

                }
            }
            // spans is empty only when no marker matched; in that case the whole text becomes one
            // plain span.
            if (spans.Count > 0) 
            {
                if(currentIndex !=text.Length)
                {
                    spans.Add(new Span{Text=text.Substring(currentIndex)});


                }
                return new Paragraph { Spans = spans };
            }
            else
            {
                return new Paragraph { Spans = new List<ISpan> { new Span { Text = text } } };
            }

        }

       
        public static IParagraph GetSimpleParagraph(string text, Color color)
        {
            IParagraph p = GetSimpleParagraph(text);
            // The cast to Span holds because GetSimpleParagraph only creates Span objects. Bold
            // spans are recolored too.
            foreach (Span span in p.Spans)
            {
                span.Color = color;
            }
            return p;
        }
        public static IParagraph GetSimpleBoldParagraph(string text)
        {
            return new Paragraph { Spans = new List<ISpan> { new Span { Text = text, FontStyle = FontStyle.Bold } } };
        }
        public static IParagraph GetSimpleBoldParagraph(string text, Color color)
        {
            return new Paragraph { Spans = new List<ISpan> { new Span { Text = text, FontStyle = FontStyle.Bold , Color = color} } };
        }

        public static IParagraph GetSimpleLinkParagraph(string text, IAction action)
        {
            return new Paragraph { Spans = new List<ISpan> { new Span { Text = text, FontStyle = FontStyle.Link, Action = action } } };
        }


        /// <summary>
        /// Only the plain spans take the color; the link span keeps the Span default.
        /// </summary>
        public static IParagraph GetSimpleInlineLinkParagraph(string text, IAction action, Color color)
        {

           IParagraph p= GetSimpleInlineLinkParagraph(text, action);
            foreach (Span span in p.Spans)
            {
                if (span.FontStyle != FontStyle.Link)
                { 
                span.Color = color;
                }
            }
            return p;

            
         
        }
        /// <summary>
        /// Only the first "&lt;a&gt;"/"&lt;/a&gt;" pair becomes a link; any later markers stay
        /// literal in the trailing plain span.
        /// </summary>
        public static IParagraph GetSimpleInlineLinkParagraph(string text, IAction action)
        {
            List<ISpan> spans = new List<ISpan>();
            Regex r = new Regex("(\\<a\\>.+?\\<\\/a\\>)");
            Match m = r.Match(text);
            int currentIndex = 0;
            if (m.Success)
            {

                Span span = new Span();
                // The leading plain span is added even when it is empty, so a marker at index 0
                // yields an empty first span.
                span.Text = text.Substring(currentIndex, m.Groups[1].Index);
                spans.Add(span);
                currentIndex = m.Groups[1].Index;

                for (int i = 1; i < m.Groups.Count; i++)
                {
                    Group g = m.Groups[i];
                    if (currentIndex != g.Index) //add something
                    {
                        Span span1 = new Span { Text = text.Substring(currentIndex, g.Index - currentIndex) };
                        spans.Add(span1);
                        currentIndex = g.Index;
                    }
                    // Example: "Click <a>here</a> to fix" gives "Click ", then a link span
                    // Substring(9, 4) = "here" carrying the action, then " to fix".
                    Span span2 = new Span { Text = text.Substring(currentIndex + 3, g.Length - 7), FontStyle = FontStyle.Link, Action = action };
                    spans.Add(span2);
                    currentIndex += g.Length;

                }
                if (currentIndex != text.Length)
                {
                 spans.Add(new Span { Text = text.Substring(currentIndex) });
                }
                return new Paragraph { Spans = spans };

            }
            else
            {
                return new Paragraph { Spans = new List<ISpan> { new Span { Text = text } } };
            }
        }


    }
}
