/*
 * Downloads an RSS weather feed from a fixed address and turns two of its items into a
 * ContentObject. Today's high is read from the first item, and tomorrow's high from the fourth
 * item, falling back to the third item if parsing fails. Today's values fill the plain fields and
 * tomorrow's fill the on-demand fields. Any exception that escapes goes to the caller.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using LocationAwareSystem;

using Rss;

namespace WeatherUpdater
{
	/// <summary>
	/// Summary description for WeatherParser.
	/// </summary>
	public class WeatherParser
	{
		private const string weatherurl = "http://www.rssweather.com/rss.php?config=&forecast=zandh&place=calgary&state=ab&zipcode=&country=ca&county=&zone=fpcn15.cwwg--:fpcn53.cwwg--&alt=rss20a";  
		
		public ContentObject GetContent()
		{
			int todayHigh, tomorrowHigh;

			RssFeed rssFeed = RssFeed.Read(weatherurl);

			RssChannel rssChannel = rssFeed.Channels[0];
			
			RssItem today = rssChannel.Items[0];
			// Today's description must start with the number that comes just before its first 'C',
			// so "5C ..." gives 5.
			todayHigh = Int32.Parse(today.Description.Substring(0,today.Description.IndexOf('C')));

			RssItem tomorrow = rssChannel.Items[3];
			// Keeps the text from 5 characters after "High" up to 2 characters before the end.
			// With "High" at index 10 in a 30-character description, this takes 13 characters
			// starting at index 15.
			string high = tomorrow.Description.Substring( tomorrow.Description.IndexOf("High",0) + 5, tomorrow.Description.Length-(tomorrow.Description.IndexOf("High",0) + 7));

			try
			{
				if(high.Contains("minus"))
				{
					Console.WriteLine("-" + high.Substring(high.IndexOf("minus",0) + 6,2));
					// Reads only the two characters after "minus " and negates them, so "minus 12"
					// gives -12.
					tomorrowHigh = Int32.Parse("-" + high.Substring(high.IndexOf("minus",0) + 6,2));
				}
				else
					tomorrowHigh = Int32.Parse(high);
			}
			catch(Exception)
			{
				// Any parse failure above retries with the third item. A failure here is not
				// caught.
				tomorrow = rssChannel.Items[2];
				high = tomorrow.Description.Substring( tomorrow.Description.IndexOf("High",0) + 5, tomorrow.Description.Length-(tomorrow.Description.IndexOf("High",0) + 7));
				if(high.Contains("minus"))
				{
					Console.WriteLine("-" + high.Substring(high.IndexOf("minus",0) + 6,high.Length-(high.IndexOf("minus",0) + 6)));
					tomorrowHigh = Int32.Parse("-" + high.Substring(high.IndexOf("minus",0) + 6,high.Length-(high.IndexOf("minus",0) + 6)));
				}
				else
					tomorrowHigh = Int32.Parse(high);
			}

			// The day text comes from whichever item was parsed successfully: everything before
			// its first period.
			string day = tomorrow.Description.Substring(0,tomorrow.Description.IndexOf('.'));

			ContentObject co = new ContentObject();

			// The flags are true only for highs above zero.
			co.binaryData = todayHigh > 0;
			co.onDemandBinaryData = tomorrowHigh > 0;
			co.continuousMax = 40;
			co.continuousMin = -40;
			co.onDemandContinuousMax = 40;
			co.onDemandContinuousMin = -40;
			      
			co.continuousValue = todayHigh;
			co.onDemandContinuousValue = tomorrowHigh;
			co.dataType = "Weather";
			co.textData = today.Description;
			co.onDemandTextData = "Tomorrow: " + day + " H " + tomorrowHigh;
			co.multimediaData = "<h1>Today's Weather</h1>" + co.textData;
			co.onDemandMultimediaData = "<h1>Tomorrow's Weather</h1>" + tomorrow.Description;
			co.containsLightBulbMetaData = true;
			co.lightBulbMetaData = "FLASHRATE";
			// Maps -40..40 linearly onto 0..30, truncating the result. For example, 20 gives
			// 60/80*30 = 22.5, which becomes 22. Values are not clamped, so 50 gives 33.
			co.lightBulbMetaDataValue = (int) ((co.continuousValue + 40) / 80.0 * 30.0);
			co.onDemandLightBulbMetaDataValue = (int) ((co.onDemandContinuousValue + 40) / 80.0 * 30.0);
			return co;
		}
	}
}
