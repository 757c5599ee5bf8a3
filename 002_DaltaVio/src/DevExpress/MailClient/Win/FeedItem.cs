/*
 * Plain data holders for a syndication feed. FeedItem holds one entry's identifier, date, sender,
 * title, description and link. FeedReaderInfo pairs an XmlReader with a SyndicationFeed slot that
 * starts empty and is filled through its Feed setter.
 */
using System;
using System.Linq;
using System.Xml;
using System.ServiceModel.Syndication;

namespace DevExpress.MailClient.Win {
    public class FeedItem {
        string id;
        DateTime date;
        string from;
        string title;
        string description;
        string url;

        public FeedItem() {
        }
        public string ID {
            get { return id; }
            set { id = value; }
        }
        public DateTime Date {
            get { return date; }
            set { date = value; }
        }
        public string From {
            get { return from; }
            set { from = value; }
        }
        public string Title {
            get { return title; }
            set { title = value; }
        }
        public string Description {
            get { return description; }
            set { description = value; }
        }
        public string Url {
            get { return url; }
            set { url = value; }
        }
    }
    /// <summary>
    /// The reader is fixed at construction. Feed stays null until something assigns it.
    /// </summary>
    public class FeedReaderInfo {
        XmlReader reader;
        SyndicationFeed result;

        public FeedReaderInfo(XmlReader reader) {
            this.reader = reader;
        }
        public XmlReader Reader {
            get {
                return reader;
            }
        }
        public SyndicationFeed Feed {
            get {
                return result;
            }
            set {
                result = value;
            }
        }
    }
}
