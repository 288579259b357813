/*
 * A small form that keeps the shared dictionary entry "/streams/weather" filled with weather
 * content. It starts a ten-minute timer, builds its components, and then opens the shared
 * dictionary connection. When the connection opens, it sets up a subscription and checks the
 * weather at once. Each timer tick checks again, and CheckWeather logs failures to the console.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WeatherUpdater
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private WeatherParser wp = new WeatherParser(); 
		private GroupLab.Networking.SharedDictionary SD;
		private GroupLab.Networking.ConnectionWrapper connectionWrapper1;
		private GroupLab.Networking.Subscription subscription1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer clock;

		public Form1()
		{
			clock = new Timer();
			// 600000 ms is ten minutes.
			clock.Interval = 600000;
			clock.Start();
			clock.Tick +=new EventHandler(clock_Tick); 

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// SD only exists after InitializeComponent, so this must follow it. The handlers are
			// attached before Open so the Opened event is not missed.
			SD.Url = "tcp://localhost:DeviceServer";  
			
			SD.Opened += new EventHandler(this.SD_Opened);
			SD.Closed += new EventHandler(this.SD_Closed);
			SD.Open();
		}

		private void SD_Opened(Object sender,EventArgs args)
		{
			// Property changes are bracketed by BeginInit/EndInit.
			subscription1.BeginInit();
			subscription1.Dictionary = this.SD;
			subscription1.Pattern = "/*";
			subscription1.EndInit();
			this.CheckWeather();
		}

		private void clock_Tick (Object sender, System.EventArgs eArgs)
		{
			if (sender == clock) 
			{
				CheckWeather();
			}
		}



		private void SD_Closed(Object sender,EventArgs args)
		{
			
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SD = new GroupLab.Networking.SharedDictionary(this.components);
			this.connectionWrapper1 = new GroupLab.Networking.ConnectionWrapper(this.components);
			this.subscription1 = new GroupLab.Networking.Subscription(this.components);
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.subscription1)).BeginInit();
			this.SuspendLayout();
			// 
			//SD
			this.SD.SynchronizingObject = this;
			// 
			// connectionWrapper1
			// 
			this.connectionWrapper1.Id = new System.Guid("27e5d583-3d33-451e-8bce-3286d58e5fec");
			this.connectionWrapper1.InnerConnection = null;
			this.connectionWrapper1.Url = "";
			// 
			// subscription1
			// 
			this.subscription1.Dictionary = this.SD;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(28, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(127, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Checking The Weather!!!";
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(182, 41);
			this.Controls.Add(this.label1);
			this.Name = "Form1";
			this.Text = "WeatherClient";
			((System.ComponentModel.ISupportInitialize)(this.subscription1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public void CheckWeather()
		{
			// Each check uses a fresh parser, which holds no state.
			wp = new WeatherParser();
			try
			{
				// On any failure, including network or parse errors, the message is printed and
				// the entry keeps its previous value.
				this.SD["/streams/weather"] = wp.GetContent();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
