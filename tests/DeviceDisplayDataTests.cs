/*
 * Drives the display form through scripted tag and input events and checks the state string it
 * shows. Each test first seeds the shared Store with device names under /devices, data tags under
 * /data pointing at stream keys, and stream contents under /streams. It then opens a Form1 and
 * plays events against it, comparing the whole shown string after an event. A data tag is always
 * played before the device tag that should display it.
 */
using System;
using System.IO;
using DeviceDisplayData;
using LocationAwareSystem;
using Xunit;
using static Tests.Chain;

namespace Tests
{
    public class DeviceDisplayDataTests
    {
        [Fact]
        public void DeviceTagAndDataTagShowTheStreamOnThatDevice()
        {
            Store["/devices/d1"] = "Text Viewer";
            Store["/devices/d2"] = "Picture Frame";
            Store["/devices/d5"] = "Flower Box";
            Store["/data/s1"] = "w1";
            Store["/streams/w1"] = Weather(20, -30);
            // Console output is captured so the message for an unknown tag can be checked; the
            // finally block puts the original writer back so later tests still print normally.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                using (Form1 display = new Form1())
                {
                    Play("tag d1");
                    // A device tag with no data tag played before it leaves the blank state.
                    Assert.Equal("00000000||0|", Shown(display));
                    Play("tag s1");
                    Play("tag d1");
                    AssertShows("00000000|Sunny|0|", display);
                    Play("tag d2");
                    AssertShows("00000000|Sunny|0|Today/Sunny & warm", display);
                    Play("tag d5");
                    // Tagging d5, stored as a Flower Box, is the step that changes the leading
                    // eight-digit field; the text and the last field stay as d1 and d2 set them.
                    AssertShows("01010000|Sunny|0|Today/Sunny & warm", display);
                    Play("input 0 1");
                    // One input event turns 01010000 into 10101000.
                    AssertShows("10101000|Sunny|0|Today/Sunny & warm", display);
                    Play("tag x1");
                    // Nothing is stored under x1 in this test, and the unknown tag is checked only
                    // through this console text.
                    Assert.Contains("WHY???", printed.ToString());
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void FlowerBoxAndServoShowBothSidesOfARangeWiderBelowZero()
        {
            Store["/devices/d6"] = "Flower Box";
            Store["/devices/d7"] = "Servo Flower";
            Store["/data/s6"] = "w6";
            using (Form1 display = new Form1())
            {
                // Rewrites the stream behind s6, then replays the data tag before the device tag
                // so the device picks up the new content.
                Action<string, ContentObject> retag = (device, content) =>
                {
                    Store["/streams/w6"] = content;
                    Play("tag s6");
                    Play("tag " + device);
                };
                retag("d6", Narrow(20, 0));
                AssertShows("01010101||0|", display);
                Play("input 0 1");
                AssertShows("00000000||0|", display);
                // A second input restores the first pattern, so input toggles between the two.
                Play("input 0 1");
                AssertShows("01010101||0|", display);
                retag("d6", Narrow(0, -20));
                AssertShows("00000000||0|", display);
                Play("input 0 1");
                AssertShows("10100000||0|", display);
                // Retagging d6 with Narrow(-20, 0) leaves the pattern set by the previous input
                // unchanged.
                retag("d6", Narrow(-20, 0));
                AssertShows("10100000||0|", display);
                retag("d7", Narrow(-20, 20));
                AssertShows("10100000||60|", display);
                Play("input 0 1");
                Play("input 0 1");
                // Two more inputs move the third field from 60 to 180 while the first field stays.
                AssertShows("10100000||180|", display);
            }
        }

        [Fact]
        public void InputFlipsTheClockScrollsAndFlashesAndDetachPausesIt()
        {
            ContentObject content = Clocked(50);
            Store["/devices/d3"] = "Light Bulb";
            Store["/devices/d4"] = "Text Viewer";
            Store["/data/s3"] = "w3";
            Store["/streams/w3"] = content;
            using (Form1 display = new Form1())
            {
                Play("tag s3");
                Play("tag d4");
                AssertShows("00000000|" + Scrolled + "|0|", display);
                Play("input 0 1");
                AssertShows("00000000|Snow|0|", display);
                Play("tag d3");
                // The same check is made twice: right after tagging d3 the first field is still
                // zero, and the next check expects 11100000 with the text unchanged.
                AssertShows("00000000|Snow|0|", display);
                AssertShows("11100000|Snow|0|", display);
                Play("detach");
                // Snapshot after detach; Pump runs with a condition that never holds, and the
                // shown state must be identical afterwards.
                string paused = Shown(display);
                Pump(() => false, 1000);
                Assert.Equal(paused, Shown(display));
            }
        }
    }
}
