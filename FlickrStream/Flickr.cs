/*
 * Reads a public photo RSS feed and publishes its two newest photos as one content object in a
 * shared dictionary under "/streams/flickr". A check runs once the dictionary connection opens and
 * then on every tick of a one-minute timer. Any exception during a check publishes an error object
 * at the same key instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace FlickrStream
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		
		const string flickrurl = "http://www.flickr.com/services/feeds/photos_public.gne?format=rss2";

		/// <summary>
		/// Shared dictionary that receives the content object; InitializeComponent sets this form
		/// as its synchronizing object.
		/// </summary>
		private GroupLab.Networking.SharedDictionary SD;

		private GroupLab.Networking.ConnectionWrapper connectionWrapper1;

		private GroupLab.Networking.Subscription subscription1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer clock;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SD = new GroupLab.Networking.SharedDictionary(this.components);
			this.connectionWrapper1 = new GroupLab.Networking.ConnectionWrapper(this.components);
			this.subscription1 = new GroupLab.Networking.Subscription(this.components);
			label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.subscription1)).BeginInit();
			this.SuspendLayout();
			// 
			// SD
			// 
			this.SD.SynchronizingObject = this;
			// 
			// connectionWrapper1
			// 
			this.connectionWrapper1.Id = new System.Guid("469607bc-3b37-480b-a3fc-c091d536512c");
			this.connectionWrapper1.InnerConnection = null;
			this.connectionWrapper1.Url = "";
			// 
			// subscription1
			// 
			this.subscription1.Dictionary = this.SD;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(28, 9);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(103, 13);
			label1.TabIndex = 0;
			label1.Text = "Getting new images!";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 38);
			this.Controls.Add(label1);
			this.Name = "Form1";
			this.Text = "Flickr Updater!";
			((System.ComponentModel.ISupportInitialize)(this.subscription1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public Form1()
		{
			clock = new Timer();
			clock.Interval = 60000;//60*1000 -> once per minute
			clock.Start();
			clock.Tick += new EventHandler(clock_Tick);

			InitializeComponent();

			SD.Url = "tcp://localhost:DeviceServer";
			SD.Opened +=new EventHandler(SD_Opened);
			SD.Closed +=new EventHandler(SD_Closed);
			// The first check runs from SD_Opened rather than here, so nothing is published until
			// the connection is open.
			SD.Open();
		}

		private void SD_Opened(object sender, EventArgs args)
		{
			this.subscription1.BeginInit();
			this.subscription1.Dictionary = this.SD;
			this.subscription1.Pattern = "/*";
			this.subscription1.EndInit();

			CheckForPhotos();
		}

		private void clock_Tick(object sender, EventArgs eArgs)
		{
			// Only ticks from this form's own timer start a check.
			if (sender == clock)
				CheckForPhotos();
		}

		private void SD_Closed(object sender, EventArgs args)
		{

		}

		/// <summary>
		/// Any failure, such as a network error, fewer than two items, or an author without '(',
		/// reaches the catch block.
		/// </summary>
		private void CheckForPhotos()
		{
			try 
			{
				Rss.RssFeed rssFeed = Rss.RssFeed.Read(flickrurl);

				//Get title and description of latest photo
				Rss.RssChannel channel = rssFeed.Channels[0];
				Rss.RssItem firstItem = channel.Items[0];
				// Keeps the text after the first "</p>"; for "<p>a</p><p>img</p>", IndexOf gives
				// 4, so the result starts at 8: "<p>img</p>".
				string firstDescription = firstItem.Description.Substring(firstItem.Description.IndexOf("</p>",0) + 4);
				Rss.RssItem secondItem = channel.Items[1];
				string secondDescription = secondItem.Description.Substring(secondItem.Description.IndexOf("</p>",0) + 4);			
			
				//Store ContentObject on distributed dictionary
				LocationAwareSystem.ContentObject content = new LocationAwareSystem.ContentObject();

				// The newest item fills the plain fields, and the second newest fills the onDemand
				// fields.
				content.binaryData = true;
				content.onDemandBinaryData = true;
				content.continuousMax = 1;
				content.continuousMin = 0;
				content.onDemandContinuousMax = 1;
				content.onDemandContinuousMin = 0;
				content.continuousValue = 1;
				content.onDemandContinuousValue = 1;
				content.dataType = "Photos";
				// For "x@y (name)", this keeps "(name)"; without a '(', IndexOf returns -1 and
				// Substring throws.
				content.textData = "A new photo by " + firstItem.Author.Substring(firstItem.Author.IndexOf('('));
				content.onDemandTextData = "A new photo by " + secondItem.Author.Substring(secondItem.Author.IndexOf('('));
				content.multimediaData = "<center><h1>\"" + firstItem.Title + "\"</h1>"
									   + "<h3>by " + firstItem.Author.Substring(firstItem.Author.IndexOf('(')) + "</h3>"
									   + firstDescription
									   + "</center>";
				content.onDemandMultimediaData = "<center><h1>\"" + secondItem.Title + "\"</h1>"
									   + "<h3>by " + secondItem.Author.Substring(secondItem.Author.IndexOf('(')) + "</h3>"
									   + secondDescription
									   + "</center>";
				
				SD["/streams/flickr"] = content;
			}
			catch (Exception) {
				// The error object uses the same key and dataType, with its flags and continuous
				// values set to zero.
				LocationAwareSystem.ContentObject content = new LocationAwareSystem.ContentObject();
				
				content.binaryData = false;
				content.onDemandBinaryData = false;
				content.continuousMax = 0;
				content.continuousMin = 0;
				content.onDemandContinuousMax = 0;
				content.onDemandContinuousMin = 0;
				content.continuousValue = 0;
				content.onDemandContinuousValue = 0;
				content.dataType = "Photos";
				content.textData = "Error with Photo Stream";
				content.onDemandTextData = "Error with Photo Stream";
				content.multimediaData = "<h3>Error with Photo Stream</h3>";
				content.onDemandMultimediaData = "<h3>Error with Photo Stream</h3>";

				SD["/streams/flickr"] = content;
			}
		}
	}
}
