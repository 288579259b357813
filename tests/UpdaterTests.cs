/*
 * Runs each updater form or the weather parser against a local feed file and checks the
 * ContentObject written to the shared Store. Feeds are placed by ShippedFeed or Feed, or deleted
 * from the Feeds folder to force a read failure. Stored is the common path: it seeds a
 * placeholder, starts the form, pumps until the key holds a ContentObject and returns it after the
 * form is disposed.
 */
using System.IO;
using LocationAwareSystem;
using WeatherUpdater;
using Xunit;
using static Tests.Chain;

namespace Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// The stale string keeps the wait condition false until the form writes a ContentObject,
        /// so content left by an earlier test cannot satisfy it. The form is disposed before the
        /// result is cast and returned.
        /// </summary>
        private static ContentObject Stored(string key, System.Func<System.Windows.Forms.Form> start)
        {
            Store[key] = "stale";
            using (start())
                Pump(() => Store[key] is ContentObject);
            return (ContentObject)Store[key];
        }

        [Fact]
        public void FlickrStoresTheTwoNewestPhotos()
        {
            ShippedFeed("www.flickr.com");
            ContentObject content = Stored("/streams/flickr", () => new FlickrStream.Form1());
            Assert.Equal("A new photo by (alice)", content.textData);
            Assert.Equal("A new photo by (bob)", content.onDemandTextData);
            // Only the prefix of the first photo's HTML is pinned: title, author and the start of
            // its link.
            Assert.StartsWith("<center><h1>\"Bow River at dawn\"</h1><h3>by (alice)</h3><p><a href=\"http://www.flickr.com/photos/alice/1/\">", content.multimediaData);
            Assert.Contains("Chinook arch", content.onDemandMultimediaData);
            Assert.True(content.binaryData);
        }

        [Fact]
        public void FlickrStoresTheErrorObjectWhenTheFeedCannotBeRead()
        {
            // Deleting the feed file makes the read fail; the form still stores an error
            // ContentObject, with binaryData false.
            File.Delete(Path.Combine(Feeds, "www.flickr.com.xml"));
            ContentObject content = Stored("/streams/flickr", () => new FlickrStream.Form1());
            Assert.Equal("Error with Photo Stream", content.textData);
            Assert.False(content.binaryData);
        }

        [Fact]
        public void WeatherStoresTodaysAndTomorrowsHigh()
        {
            ShippedFeed("www.rssweather.com");
            ContentObject content = Stored("/streams/weather", () => new Form1());
            // Six flag and numeric fields are compared as one array, so a mismatch shows every
            // value together.
            Assert.Equal(new object[] { true, false, 12, -12, -40, 40 }, new object[] { content.binaryData, content.onDemandBinaryData, content.continuousValue, content.onDemandContinuousValue, content.continuousMin, content.continuousMax });
            Assert.Equal("12C and sunny. Wind west 20 km/h.", content.textData);
            Assert.Equal("Tomorrow: Sunday H -12", content.onDemandTextData);
            Assert.Equal(new object[] { "FLASHRATE", 19, 10 }, new object[] { content.lightBulbMetaData, content.lightBulbMetaDataValue, content.onDemandLightBulbMetaDataValue });
        }

        [Fact]
        public void WeatherKeepsTheLastStreamWhenTheFeedCannotBeRead()
        {
            File.Delete(Path.Combine(Feeds, "www.rssweather.com.xml"));
            Store["/streams/weather"] = "stale";
            using (Form1 updater = new Form1())
            {
                // With the feed gone, the form gets a period of pumping plus one direct
                // CheckWeather call; the placeholder surviving shows a failed read writes nothing.
                Pump(() => false, 300);
                updater.CheckWeather();
            }
            Assert.Equal("stale", Store["/streams/weather"]);
        }

        [Theory]
        [InlineData("Saturday. Sunny. High 15C.", 15)]
        [InlineData("Saturday. Snow. High minus 17C.", -17)]
        public void WeatherFallsBackToItemTwoWhenItemThreeHasNoHigh(string itemTwo, int high)
        {
            // Four items in zero-based order: item three has only a Low, so both the high and the
            // day name come from item two, and the second case checks that 'minus 17C' gives -17.
            Feed("www.rssweather.com", "<item><description>3C.</description></item><item><description>Tonight.</description></item>"
                + "<item><description>" + itemTwo + "</description></item><item><description>Saturday night. Clear. Low 2C.</description></item>");
            // The parser is called directly, without a form or the Store.
            ContentObject content = new WeatherParser().GetContent();
            Assert.Equal(high, content.onDemandContinuousValue);
            Assert.Equal("Tomorrow: Saturday H " + high, content.onDemandTextData);
        }
    }
}
