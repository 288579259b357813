/*
 * Joins the system's parts for the tests. The static constructor starts the dictionary server and
 * a feed proxy on a free loopback port that serves a temporary folder. It routes default web
 * requests through that proxy and opens one dictionary client, Store, that every test writes
 * through. Pump runs the Windows Forms message loop on the test thread, so posted device and
 * dictionary callbacks run there, and it rethrows what they threw. Shown reads a display form's
 * private devices by reflection into one string, which AssertShows compares. Locate and the
 * Weather builders seed the tag, place, stream and content chain that a display follows.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using GroupLab.Networking;
using GroupLab.SharedPhidgets;
using LocationAwareSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace Tests
{
    /// <summary>The system's parts as its programs join them: the dictionary server and the feeds on loopback.</summary>
    public static class Chain
    {
        /// <summary>
        /// A fresh GUID folder per test process, so no feed file from an earlier run is served.
        /// </summary>
        public static readonly string Feeds = Path.Combine(Path.GetTempPath(), "feeds-" + Guid.NewGuid());
        public static readonly SharedDictionary Store;
        private static Exception thrown;

        static Chain()
        {
            DictionaryServer.Start(new string[0]);
            Directory.CreateDirectory(Feeds);
            // Port 0 makes the system pick a free port; it is read back and released for the feed
            // proxy to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            FeedServer.FeedServer.Start(port, Feeds);
            // Every WebRequest using the default proxy reaches the feed proxy, which answers a URL
            // on host H with H.xml from Feeds.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            Store = new SharedDictionary(null);
            // The tests' keys go into the dictionary named DeviceServer on the local dictionary
            // server.
            Store.Url = "tcp://localhost:DeviceServer";
            Store.Open();
            // Callbacks posted by the dictionary client and the devices send what they throw to
            // Application.OnThreadException. Only the latest exception is kept, for Pump to
            // rethrow.
            Application.ThreadException += (sender, e) => thrown = e.Exception;
        }

        public static void ShippedFeed(string host)
        {
            // The repository's sample feed is found four folders up from the test output and
            // overwrites any earlier copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/feeds", host + ".xml"), Path.Combine(Feeds, host + ".xml"), true);
        }

        public static void Feed(string host, string items)
        {
            // Overwrites the host's feed with a minimal RSS 2.0 document around the raw item
            // markup given.
            File.WriteAllText(Path.Combine(Feeds, host + ".xml"), "<rss version=\"2.0\"><channel>" + items + "</channel></rss>");
        }

        /// <summary>Runs the message loop until done; what a handler threw in it is thrown here.</summary>
        public static bool Pump(Func<bool> done, int milliseconds = 5000)
        {
            // Polls roughly every 10 ms. If done never holds within the limit, it returns false
            // instead of throwing.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents runs the callbacks posted to this thread; without it, no device or
                // dictionary event reaches the display.
                Application.DoEvents();
                // Exchange clears the field, so each exception is rethrown once.
                // ExceptionDispatchInfo keeps the handler's original stack trace.
                if (thrown != null) ExceptionDispatchInfo.Capture(System.Threading.Interlocked.Exchange(ref thrown, null)).Throw();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        public static T Field<T>(object owner, string name)
        {
            // GetField gives null for an unknown or renamed field, so a wrong name fails here with
            // a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>What a display program's devices show: LEDs 0-7 | LCD | servo | picture frame.</summary>
        public static string Shown(Form display)
        {
            InterfaceKit kit = Field<InterfaceKit>(display, "interfaceKit1");
            string leds = "";
            // One character per output in index order; "01010000" means outputs 1 and 3 are on. A
            // display with no frame open gives an empty last part.
            for (int i = 0; i < kit.Outputs.Count; i++) leds += kit.Outputs[i].State ? "1" : "0";
            Form frame = Field<Form>(display, "mmv");
            return leds + "|" + Field<TextLCD>(display, "textLCD1").Display + "|" + Field<Servo>(display, "servo1").Motors[0].Position
                + "|" + (frame == null ? "" : frame.Controls[0].Text.Replace(Environment.NewLine, "/"));
        }

        public static void AssertShows(string expected, Form display)
        {
            // Waits up to 5 s for the state, so on a mismatch the assertion reports the last state
            // shown.
            Pump(() => Shown(display) == expected);
            Assert.Equal(expected, Shown(display));
        }

        /// <summary>Device input, as a line typed to the device stand-in, then time for the display to act on it.</summary>
        public static void Play(string line)
        {
            // Goes straight to the line parser the devices use for standard input. The 300 ms pump
            // with no condition lets the posted OnInput run, including before asserts that nothing
            // changed.
            Phidget.Input(line);
            Pump(() => false, 300);
        }

        private static int located;

        /// <summary>Seeds a tag's location and its stream with the content, where there is one; returns the tag.</summary>
        public static string Locate(ContentObject content)
        {
            // The counter keeps tags unique within the process. The first call seeds /RFIDS/t1 as
            // "placet1", /locations/placet1 as "/streams/t1", and /streams/t1 as the content.
            string tag = "t" + ++located;
            Store["/RFIDS/" + tag] = "place" + tag;
            Store["/locations/place" + tag] = "/streams/" + tag;
            // With null content the stream key stays unset, so a test can set it after the tag is
            // read.
            if (content != null) Store["/streams/" + tag] = content;
            return tag;
        }

        /// <summary>
        /// The text from Clocked rotated left by two characters: "Ch" moves to the end.
        /// </summary>
        public const string Scrolled = "inook today: a warm west wind, highs near twenty.Ch";

        /// <summary>Weather whose long text has SCROLL metadata and whose lamp has a FLASHRATE.</summary>
        public static ContentObject Clocked(int flashRate)
        {
            // SCROLL is set for both regular and on-demand text, but FLASHRATE only for the
            // regular lamp value.
            ContentObject content = Weather(20, -30);
            content.textData = "Chinook today: a warm west wind, highs near twenty.";
            content.containsTextScreenMetaData = true;
            content.textScreenMetaData = content.onDemandTextScreenMetaData = "SCROLL";
            content.containsLightBulbMetaData = true;
            content.lightBulbMetaData = "FLASHRATE";
            content.lightBulbMetaDataValue = flashRate;
            return content;
        }

        /// <summary>Weather on a scale of -40 to 20: the range is wider below zero.</summary>
        public static ContentObject Narrow(int today, int tomorrow)
        {
            ContentObject content = Weather(today, tomorrow);
            // Only the maximum narrows, so -20 is half the range below zero while 20 is the whole
            // range above it.
            content.continuousMax = content.onDemandContinuousMax = 20;
            return content;
        }

        public static ContentObject Weather(int today, int tomorrow)
        {
            ContentObject content = new ContentObject();
            content.continuousMin = content.onDemandContinuousMin = -40;
            content.continuousMax = content.onDemandContinuousMax = 40;
            content.continuousValue = today;
            content.onDemandContinuousValue = tomorrow;
            // Binary data is true only above zero, so a value of exactly 0 gives false.
            content.binaryData = today > 0;
            content.onDemandBinaryData = tomorrow > 0;
            content.textData = "Sunny";
            content.onDemandTextData = "Snow";
            content.multimediaData = "<h1>Today</h1><p>Sunny &amp; warm</p>";
            content.onDemandMultimediaData = "<h1>Tomorrow</h1>Snow";
            return content;
        }
    }
}
