// Stand-in for GroupLab.Networking.SharedDictionary (not to be had here): a client of the
// DictionaryServer in stubs/, which holds the named dictionaries that all processes share.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace GroupLab.Networking
{
    public class SharedDictionary : Component
    {
        private TcpClient client;
        private BinaryWriter writer;
        private SynchronizationContext context;
        private readonly BlockingCollection<object[]> answers = new BlockingCollection<object[]>();
        private readonly object sending = new object();
        internal readonly List<Subscription> subscriptions = new List<Subscription>();

        public SharedDictionary(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public ISynchronizeInvoke SynchronizingObject { get; set; }

        /// <summary>tcp://HOST:NAME, the dictionary NAME on the server at HOST.</summary>
        public string Url { get; set; }

        public event EventHandler Opened;
        public event EventHandler Closed;

        public void Open()
        {
            context = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
            string address = Url.Substring(Url.IndexOf("//") + 2);
            try
            {
                client = new TcpClient(address.Substring(0, address.LastIndexOf(':')), Wire.Port);
            }
            catch (SocketException)
            {
                Raise(delegate { if (Closed != null) Closed(this, EventArgs.Empty); });
                return;
            }
            writer = new BinaryWriter(client.GetStream());
            writer.Write('O');
            writer.Write(address.Substring(address.LastIndexOf(':') + 1));
            Thread reading = new Thread(Read);
            reading.IsBackground = true;
            reading.Start(new BinaryReader(client.GetStream()));
            Raise(delegate { if (Opened != null) Opened(this, EventArgs.Empty); });
        }

        /// <summary>Get throws for a key that isn't there; set returns once the server holds the value.</summary>
        public object this[string key]
        {
            get
            {
                object[] answer = Ask('G', key, null);
                if (answer == null || !(bool)answer[0]) throw new KeyNotFoundException(key);
                return Wire.Unpack((byte[])answer[1]);
            }
            set { Ask('S', key, Wire.Pack(value)); }
        }

        /// <summary>Sends a request and waits for its answer; null when the dictionary is not open.</summary>
        private object[] Ask(char op, string key, byte[] value)
        {
            lock (sending)
            {
                if (writer == null) return null;
                writer.Write(op);
                writer.Write(key);
                if (value != null) Wire.WriteBytes(writer, value);
                writer.Flush();
                object[] answer;
                if (!answers.TryTake(out answer, 10000)) throw new IOException("No answer from the dictionary server");
                return answer;
            }
        }

        private void Read(object state)
        {
            BinaryReader reader = (BinaryReader)state;
            try
            {
                while (true)
                {
                    if (reader.ReadChar() == 'V')
                    {
                        bool found = reader.ReadBoolean();
                        answers.Add(new object[] { found, found ? Wire.ReadBytes(reader) : null });
                    }
                    else
                    {
                        string key = reader.ReadString();
                        Raise(delegate { Notify(key); });
                    }
                }
            }
            catch (Exception)
            {
                Raise(delegate { if (Closed != null) Closed(this, EventArgs.Empty); });
            }
        }

        private void Notify(string key)
        {
            foreach (Subscription subscription in subscriptions.ToArray())
                if (subscription.Dictionary == this && subscription.Matches(key))
                    subscription.OnNotified();
        }

        /// <summary>Runs the callback on the owner's thread; what it throws goes to Application.ThreadException, as on .NET.</summary>
        private void Raise(SendOrPostCallback callback)
        {
            context.Post(delegate (object state)
            {
                try { callback(state); }
                catch (Exception e) { Application.OnThreadException(e); }
            }, null);
        }

        protected override void Dispose(bool disposing)
        {
            lock (sending)
            {
                writer = null;
                if (client != null) client.Close();
            }
            base.Dispose(disposing);
        }
    }
}
