// Stand-in for GroupLab.Networking's Subscription and ConnectionWrapper (not to be had here).
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace GroupLab.Networking
{
    public class SubscriptionEventArgs : EventArgs
    {
    }

    public delegate void SubscriptionEventHandler(object sender, SubscriptionEventArgs e);

    /// <summary>
    /// Raises Notified when a key that matches Pattern is set in Dictionary, by any client.
    /// It listens once both are set, outside BeginInit/EndInit; a new Pattern replaces the old.
    /// </summary>
    public class Subscription : Component, ISupportInitialize
    {
        private SharedDictionary dictionary;
        private bool initializing;

        public Subscription(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public SharedDictionary Dictionary
        {
            get { return dictionary; }
            set
            {
                dictionary = value;
                if (value != null && !value.subscriptions.Contains(this)) value.subscriptions.Add(this);
            }
        }

        /// <summary>A key, where * stands for any run of characters.</summary>
        public string Pattern { get; set; }

        public event SubscriptionEventHandler Notified;

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
        }

        internal bool Matches(string key)
        {
            return !initializing && Pattern != null && Regex.IsMatch(key, "^" + Regex.Escape(Pattern).Replace(@"\*", ".*") + "$");
        }

        internal void OnNotified()
        {
            if (Notified != null) Notified(this, new SubscriptionEventArgs());
        }
    }

    /// <summary>Designer properties only: it connects nothing.</summary>
    public class ConnectionWrapper : Component
    {
        public ConnectionWrapper(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public Guid Id { get; set; }

        public object InnerConnection { get; set; }

        public string Url { get; set; }
    }
}
