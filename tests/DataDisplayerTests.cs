/*
 * Drives the DataDisplayer form from start to finish. Displayer shows the form, waits for its
 * private ready flag, chooses a device and an optional serial in its controls, and clicks Select.
 * Each test seeds a tag with Locate, plays device lines and checks the string Shown builds, as
 * LEDs|LCD|servo|frame. Tests run one at a time, per the assembly attribute in Chain, because they
 * all share the Store client and the static device input.
 */
using System.Windows.Forms;
using DisplayData;
using LocationAwareSystem;
using Xunit;
using static Tests.Chain;

namespace Tests
{
    public class DataDisplayerTests
    {
        private static DataDisplayer Displayer(string device, string serial = null)
        {
            DataDisplayer display = new DataDisplayer();
            display.Show();
            // Fails the test if the form is not ready within Pump's 5 s.
            Assert.True(Pump(() => Field<bool>(display, "ready")));
            Field<ComboBox>(display, "comboBox1").SelectedItem = device;
            // The serial box is ticked only when a serial is given; otherwise the text box gets
            // null.
            Field<CheckBox>(display, "checkBox2").Checked = serial != null;
            Field<TextBox>(display, "textBox1").Text = serial;
            Field<Button>(display, "Select").PerformClick();
            return display;
        }

        /// <summary>
        /// Each row gives the device, what it shows for today's 20 on -40..40, and what it shows
        /// after "input 0 1" flips to tomorrow's -30. The servo values fit a linear map onto
        /// 0..180: 20 gives 0.75 × 180 = 135, and -30 gives 0.125 × 180 = 22.5.
        /// </summary>
        [Theory]
        [InlineData("Flower Box", "01010000||0|", "10101000||0|")]
        [InlineData("Text Viewer", "00000000|Sunny|0|", "00000000|Snow|0|")]
        [InlineData("Servo Flower", "00000000||135|", "00000000||22.5|")]
        [InlineData("Light Bulb", "11100000||0|", "00000000||0|")]
        [InlineData("Picture Frame", "00000000||0|Today/Sunny & warm", "00000000||0|Tomorrow/Snow")]
        public void ShowsALocationsStreamOnTheChosenDevice(string device, string shown, string onDemand)
        {
            using (DataDisplayer display = Displayer(device))
            {
                Play("tag " + Locate(Weather(20, -30)));
                AssertShows(shown, display);
                Play("input 0 1");
                AssertShows(onDemand, display);
            }
        }

        [Fact]
        public void FlowerBoxFollowsTheStreamFromABarFromZeroToOddAndEvenLedsBelowZero()
        {
            using (DataDisplayer display = Displayer("Flower Box"))
            {
                // With a minimum of 0 the LEDs form a bar: 3 of 0..8 lights the first three.
                // Otherwise the odd LEDs count up above zero and the even ones below: 20 of 40
                // lights 2 of the 4 odd LEDs, and -30 of -40 lights 3 even ones.
                ContentObject content = Weather(3, 0);
                content.continuousMin = 0;
                content.continuousMax = 8;
                string tag = Locate(null);
                // A tag with no /RFIDS entry is read first; any exception its handling throws
                // would fail the test through Pump.
                Play("tag nowhere");
                Play("tag " + tag);
                // The stream is set only after the tag is read, so the display must react to later
                // changes to the stream.
                Store["/streams/" + tag] = content;
                AssertShows("11100000||0|", display);
                Store["/streams/" + tag] = Weather(20, 0);
                AssertShows("01010000||0|", display);
                Store["/streams/" + tag] = Weather(0, 0);
                AssertShows("00000000||0|", display);
                Store["/streams/" + tag] = Weather(-30, 0);
                AssertShows("10101000||0|", display);
                // Narrow sets the range to -40..20: today's -20 is half of -40 (even LEDs 0 and
                // 2), and after the flip tomorrow's 20 fills all four odd LEDs.
                Store["/streams/" + tag] = Narrow(-20, 20);
                AssertShows("10100000||0|", display);
                Play("input 0 1");
                AssertShows("01010101||0|", display);
                // The on-demand choice outlasts stream updates: these values come from tomorrow, 0
                // and then -20.
                Store["/streams/" + tag] = Narrow(-20, 0);
                AssertShows("00000000||0|", display);
                Store["/streams/" + tag] = Narrow(-20, -20);
                AssertShows("10100000||0|", display);
            }
        }

        [Fact]
        public void InputOrSensorChangeFlipsToTheOnDemandData()
        {
            using (DataDisplayer display = Displayer("Picture Frame"))
            {
                Play("tag " + Locate(Weather(20, -30)));
                AssertShows("00000000||0|Today/Sunny & warm", display);
                Play("input 0 1");
                AssertShows("00000000||0|Tomorrow/Snow", display);
                // A sensor change flips the display back to today's data.
                Play("sensor 0 500");
                AssertShows("00000000||0|Today/Sunny & warm", display);
            }
        }

        [Fact]
        public void ClockScrollsLongTextAndFlashesTheLamp()
        {
            // The stream is seeded before either display opens, so each reads it on its first tag.
            ContentObject content = Clocked(25);
            string tag = Locate(content);
            using (DataDisplayer display = Displayer("Text Viewer"))
            {
                Play("tag " + tag);
                AssertShows("00000000|" + Scrolled + "|0|", display);
            }
            using (DataDisplayer display = Displayer("Light Bulb"))
            {
                Play("tag " + tag);
                // The lamp must be seen off and then on, each within 5 s, which shows that it
                // flashes.
                AssertShows("00000000||0|", display);
                AssertShows("11100000||0|", display);
            }
        }

        [Fact]
        public void DisableSensorIgnoresTags()
        {
            using (DataDisplayer display = Displayer("Text Viewer"))
            {
                string tag = Locate(Weather(20, -30));
                Field<CheckBox>(display, "checkBox1").Checked = true;
                Play("tag " + tag);
                // Checked right after Play's pump instead of waiting, since the expected state is
                // that nothing changed.
                Assert.Equal("00000000||0|", Shown(display));
                Field<CheckBox>(display, "checkBox1").Checked = false;
                Play("tag " + tag);
                AssertShows("00000000|Sunny|0|", display);
            }
        }

        [Fact]
        public void RfidSerialNumberCountsOnlyThatReadersTags()
        {
            using (DataDisplayer display = Displayer("Text Viewer"))
            {
                string tag = Locate(Weather(20, -30));
                // A non-numeric serial is entered first; anything it throws in a handler would be
                // rethrown and fail the test.
                Field<TextBox>(display, "textBox2").Text = "seventy";
                Field<Button>(display, "button1").PerformClick();
                Field<TextBox>(display, "textBox2").Text = "77";
                Field<Button>(display, "button1").PerformClick();
                // The third word is the reader's serial: 78 is ignored and 77 is counted.
                Play("tag " + tag + " 78");
                Assert.Equal("00000000||0|", Shown(display));
                Play("tag " + tag + " 77");
                AssertShows("00000000|Sunny|0|", display);
            }
        }

        [Fact]
        public void UseSerialNumberTiesTheDeviceToThatSerial()
        {
            using (DataDisplayer display = Displayer("Flower Box", "55"))
            {
                // The tag line carries no serial, yet the display tied to 55 still shows the
                // stream.
                Play("tag " + Locate(Weather(20, -30)));
                AssertShows("01010000||0|", display);
                // Interface kit input from serial 56 is ignored; only input from 55 flips the
                // display.
                Play("input 0 1 56");
                Assert.Equal("01010000||0|", Shown(display));
                Play("input 0 1 55");
                AssertShows("10101000||0|", display);
            }
            // A non-numeric serial still leaves the Flower Box showing a located stream.
            using (DataDisplayer display = Displayer("Flower Box", "fifty-five"))
            {
                Play("tag " + Locate(Weather(20, -30)));
                AssertShows("01010000||0|", display);
            }
        }
    }
}
