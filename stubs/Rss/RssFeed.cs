// Stand-in for RSS.NET (namespace Rss), which no registry serves: reads an RSS 2.0 feed
// through WebRequest (so the http_proxy setting applies) and parses it with System.Xml.
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace Rss
{
    /// <summary>
    /// Reads the feed at the URL into channels of items, keeping only the title, description and
    /// author of each item; an element that is missing gives null.
    /// </summary>
    public class RssFeed
    {
        public List<RssChannel> Channels { get; } = new List<RssChannel>();

        public static RssFeed Read(string url)
        {
            XmlDocument document = new XmlDocument();
            using (WebResponse response = WebRequest.Create(url).GetResponse())
                document.Load(response.GetResponseStream());
            RssFeed feed = new RssFeed();
            foreach (XmlNode channelNode in document.SelectNodes("/rss/channel"))
            {
                RssChannel channel = new RssChannel();
                foreach (XmlNode itemNode in channelNode.SelectNodes("item"))
                {
                    RssItem item = new RssItem();
                    item.Title = Text(itemNode, "title");
                    item.Description = Text(itemNode, "description");
                    item.Author = Text(itemNode, "author");
                    channel.Items.Add(item);
                }
                feed.Channels.Add(channel);
            }
            return feed;
        }

        private static string Text(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : child.InnerText;
        }
    }

    public class RssChannel
    {
        public List<RssItem> Items { get; } = new List<RssItem>();
    }

    public class RssItem
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string Author { get; set; }
    }
}
