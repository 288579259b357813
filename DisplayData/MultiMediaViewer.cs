/*
 * Shows a content's regular or on-demand HTML as plain text in a read-only, multi-line text box
 * that fills a 480 by 320 window. Both public setters go through Display, which turns
 * line-breaking tags into newlines, drops every other tag, decodes entities and trims the result.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LocationAwareSystem;

namespace DisplayData
{
    /// <summary>
    /// The picture frame: shows a content's multimedia data (HTML) as plain text,
    /// its markup removed, since mono's WebBrowser draws nothing.
    /// </summary>
    public class MultiMediaViewer : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox1;

        public MultiMediaViewer()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 14F);
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.textBox1);
            this.Text = "Picture Frame";
        }

        public void SetContent(ContentObject content)
        {
            Display(content.multimediaData);
        }

        public void SetOnDemandContent(ContentObject content)
        {
            Display(content.onDemandMultimediaData);
        }

        private void Display(string html)
        {
            // A run of adjacent break tags becomes one newline, and null html counts as empty;
            // "<h1>Today</h1><p>Sunny &amp; warm</p>" gives "<h1>Today", a newline, "Sunny &amp;
            // warm", a newline. The \b keeps "<pre>" from matching as "<p".
            string text = Regex.Replace(html ?? "", @"(<(br|/?p|/h\d|/center)\b[^>]*>)+", Environment.NewLine, RegexOptions.IgnoreCase);
            // Tags are stripped before decoding, so an encoded "&lt;b&gt;" survives as the literal
            // text "<b>"; the example above ends as "Today", newline, "Sunny & warm".
            textBox1.Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
        }
    }
}
