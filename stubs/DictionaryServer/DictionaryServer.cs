// Stand-in for the GroupLab.Networking server (not to be had here): holds the named shared
// dictionaries in memory and serves every SharedDictionary client on 127.0.0.1.
// Arguments: seed entries NAME/key=value, stored as strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GroupLab.Networking
{
    public static class DictionaryServer
    {
        private static readonly Dictionary<string, Dictionary<string, byte[]>> dictionaries = new Dictionary<string, Dictionary<string, byte[]>>();
        private static readonly Dictionary<BinaryWriter, string> clients = new Dictionary<BinaryWriter, string>();

        static void Main(string[] args)
        {
            Start(args);
            Console.WriteLine("Dictionary server on 127.0.0.1:" + Wire.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string[] seeds)
        {
            foreach (string seed in seeds)
            {
                int slash = seed.IndexOf('/'), equals = seed.IndexOf('=');
                Store(seed.Substring(0, slash), seed.Substring(slash, equals - slash), Wire.Pack(seed.Substring(equals + 1)));
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, Wire.Port);
            listener.Start();
            Thread accepting = new Thread(delegate ()
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread serving = new Thread(Serve);
                    serving.IsBackground = true;
                    serving.Start(client);
                }
            });
            accepting.IsBackground = true;
            accepting.Start();
        }

        private static Dictionary<string, byte[]> Named(string name)
        {
            if (!dictionaries.ContainsKey(name)) dictionaries[name] = new Dictionary<string, byte[]>();
            return dictionaries[name];
        }

        private static void Store(string name, string key, byte[] value)
        {
            lock (dictionaries)
            {
                Named(name)[key] = value;
                Console.WriteLine("set " + name + key);
                foreach (KeyValuePair<BinaryWriter, string> client in clients)
                {
                    if (client.Value != name) continue;
                    try
                    {
                        client.Key.Write('N');
                        client.Key.Write(key);
                        client.Key.Flush();
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private static void Serve(object state)
        {
            NetworkStream stream = ((TcpClient)state).GetStream();
            BinaryReader reader = new BinaryReader(stream);
            BinaryWriter writer = new BinaryWriter(stream);
            string name = null;
            try
            {
                while (true)
                {
                    char op = reader.ReadChar();
                    string key = reader.ReadString();
                    if (op == 'O')
                    {
                        name = key;
                        lock (dictionaries) clients[writer] = name;
                    }
                    else
                    {
                        if (op == 'S') Store(name, key, Wire.ReadBytes(reader));
                        lock (dictionaries)
                        {
                            byte[] value = null;
                            bool found = op == 'G' && Named(name).TryGetValue(key, out value);
                            writer.Write('V');
                            writer.Write(found);
                            if (found) Wire.WriteBytes(writer, value);
                            writer.Flush();
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                lock (dictionaries) clients.Remove(writer);
                stream.Close();
            }
        }
    }
}
