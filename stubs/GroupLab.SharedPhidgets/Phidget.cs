// Stand-in for GroupLab.SharedPhidgets and the Phidget devices (neither is to be had here).
// The devices are played from standard input, one line an event:
//   tag <id> [serial]   input <index> <0|1> [serial]   sensor <index> <value> [serial]   detach
// and each change a device shows is one line on standard output.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace GroupLab.SharedPhidgets
{
    public abstract class Phidget : Component
    {
        private static readonly List<Phidget> attached = new List<Phidget>();
        private readonly SynchronizationContext context = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();

        static Phidget()
        {
            Thread reading = new Thread(delegate ()
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) Input(line);
            });
            reading.IsBackground = true;
            reading.Start();
        }

        protected Phidget(IContainer container)
        {
            if (container != null) container.Add(this);
            lock (attached) attached.Add(this);
        }

        public bool AutoAttach { get; set; }

        public object PhidgetDevice { get; set; }

        public List<int> FilterSerialNumbers { get; } = new List<int>();

        /// <summary>
        /// One line of device input; each device raises its event on the thread that created it,
        /// and what a handler throws goes to Application.ThreadException, as on .NET.
        /// </summary>
        public static void Input(string line)
        {
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            int at = words[0] == "tag" ? 2 : words[0] == "detach" ? 1 : 3;
            string serial = words.Length > at ? words[at] : null;
            lock (attached)
            {
                foreach (Phidget phidget in attached)
                {
                    if (phidget.FilterSerialNumbers.Count > 0 && !phidget.FilterSerialNumbers.Exists(n => n.ToString() == serial)) continue;
                    Phidget device = phidget;
                    device.context.Post(delegate
                    {
                        try { device.OnInput(words); }
                        catch (Exception e) { Application.OnThreadException(e); }
                    }, null);
                }
            }
        }

        protected virtual void OnInput(string[] words)
        {
        }

        /// <summary>Prints a change the device shows, naming the serial where a filter is set.</summary>
        protected void Show(string change)
        {
            Console.WriteLine(GetType().Name + (FilterSerialNumbers.Count > 0 ? " " + string.Join(",", FilterSerialNumbers) : "") + ": " + change);
        }

        protected override void Dispose(bool disposing)
        {
            lock (attached) attached.Remove(this);
            base.Dispose(disposing);
        }
    }

    /// <summary>Connects nowhere: the stand-in devices are local.</summary>
    public class ConnectionManager : Component
    {
        public ConnectionManager(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public string SharedDictionaryURL { get; set; }
    }

    /// <summary>Connects nowhere: the stand-in devices are local.</summary>
    public class ConnectionManagerSkin : UserControl
    {
        public string SharedDictionaryURL { get; set; }
    }
}
