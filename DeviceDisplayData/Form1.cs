/*
 * Drives display hardware from content held in a shared dictionary, selecting the output device by
 * RFID tag. When a tag is read, rfid1_Tag looks it up under "/devices/" to set displaySystemType.
 * If the tag is not there, it reads "/data/" for that tag and keeps the result in streampath. Once
 * streampath is set, a later device tag loads the ContentObject at "/streams/<streampath>" and
 * renders it through DisplayData. Each interface kit input change toggles flip and alternates
 * between the on-demand and regular renderings of that same content. A timer that stays paused
 * unless a rendering enables it scrolls long text or blinks the bulbs, using the interval the last
 * rendering chose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GroupLab.SharedPhidgets;
using GroupLab.Networking;
using System.Net.Sockets;
using DisplayData;
using LocationAwareSystem;

namespace DeviceDisplayData
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        // Device SystemTypes. All devices have their own ID and are identified by IDTags during setup

        private static string FLOWERBOXSTRING = "Flower Box";
        /// <summary>
        /// Each device name is paired with an int code; rfid1_Tag matches the dictionary string
        /// against the *STRING fields and stores the code in displaySystemType, which both display
        /// switches branch on.
        /// </summary>
        private const int FLOWERBOX = 1;
        private static string TEXTVIEWERSTRING = "Text Viewer";
        private const int TEXTVIEWER = 2;
        private static string PICTUREFRAMESTRING = "Picture Frame";
        private const int PICTUREFRAME = 3;
        private static string LIGHTBULBSTRING = "Light Bulb";
        private const int LIGHTBULB = 4;
        private static string SERVOFLOWERSTRING = "Servo Flower";
        private const int SERVOFLOWER = 5;

        // For MultiMedia Viewer when IDTAG = "picture frame"
        private MultiMediaViewer mmv;

        // for storing and processing messages
        private ContentObject content;
        
        // Clock Pause Flag for text viewer. If we need to "scroll" content then flag is set to false
        private bool clockPauseFlag;
        /// <summary>
        /// Wanted timer interval in milliseconds. The display methods set it to 500 for scrolling
        /// or to 10000 divided by the flash value, and clock_Tick copies it into clock.Interval on
        /// its next tick.
        /// </summary>
        private int clockRate;
        
        // Clocks Tick every clockRate milliseconds for use processing continuous or text data
        private System.Windows.Forms.Timer clock;

        // Keeps track of last tag in case we remove the RFID tag. If we don't do this we will get more than one removal and cause
        // many problems
        private string lastTag;

        // Path in shared dictionary to continuous or binary stream
        private string streampath;
        // tells us what system we are currently setup for
        private int displaySystemType;

        // Flip used to alternate between on-demand and regular data
        private bool flip;
        
        // Scroll Amount will increment scrolling message on text viewer LCD
        private int scrollAmount;

		private GroupLab.Networking.SharedDictionary SD;
		private GroupLab.SharedPhidgets.ConnectionManagerSkin connectionManagerSkin1;
		private GroupLab.Networking.Subscription subscription1;
		private GroupLab.SharedPhidgets.ConnectionManager connectionManager1;
		private GroupLab.SharedPhidgets.InterfaceKit interfaceKit1;
		private GroupLab.SharedPhidgets.TextLCD textLCD1;
        private GroupLab.SharedPhidgets.RFID rfid1;
		private GroupLab.SharedPhidgets.Servo servo1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The flag starts true, so every tick returns at once until a display method turns on
            // scrolling or flashing.
            clockPauseFlag = true;
            clockRate = 50;
            clock = new System.Windows.Forms.Timer();
            clock.Interval = clockRate;
            clock.Start();
            // The handler is attached after Start, but a Windows Forms timer raises Tick on the UI
            // thread's message loop, which cannot run before the constructor returns.
            clock.Tick += new EventHandler(clock_Tick);
			SD.Url = "tcp://localhost:DeviceServer";
			// The subscription is only set up from the Opened handler, so it waits until the
			// connection to the shared dictionary exists.
			SD.Opened += new System.EventHandler(SD_Opened);
			SD.Closed += new System.EventHandler(SD_Closed);
			SD.Open();
            // Starting from an empty string means any real first tag differs from lastTag and gets
            // processed.
            lastTag = "";
		}

		private void SD_Opened(object sender, EventArgs args)
		{
			subscription1.BeginInit();
			subscription1.Dictionary = SD;
			subscription1.Pattern = "/*";
			subscription1.EndInit();
		}

		private void SD_Closed(object sender, EventArgs args)
		{

		}
        

        /// <summary>
        /// Renders the on-demand fields of the content last loaded by rfid1_Tag on whichever device
        /// displaySystemType names; a type with no case leaves the outputs as they were.
        /// </summary>
        private void DisplayOnDemandData()
        {
            
            // Pausing by default means that only the scroll or flash branches below restart
            // periodic work. Resetting scrollAmount makes any new scroll begin at the first
            // character.
            clockPauseFlag = true;
            scrollAmount = 0;
            int i;
            switch (displaySystemType)
            {
                case TEXTVIEWER:
                    {
                        textLCD1.Display = content.onDemandTextData;
                        if (content.containsTextScreenMetaData)
                        {
                            // Any metadata containing "SCROLL" switches the timer to 500 ms ticks
                            // and unpauses it, so clock_Tick rotates the text.
                            if (content.onDemandTextScreenMetaData.Contains("SCROLL"))
                            {
                                clockRate = 500;
                                clockPauseFlag = false;
                            }
                        }
                        break;
                    }


                case PICTUREFRAME:
                    {
                        mmv.SetOnDemandContent(content);
                        break;
                    }

                case SERVOFLOWER:
                    {
                        // An equal min and max gives a zero-width range, so all interface kit
                        // outputs are switched off and no servo position is computed.
                        if (content.onDemandContinuousMin == content.onDemandContinuousMax)
                        {
                            for (i = 0; i < interfaceKit1.Outputs.Count; ++i)
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                        }
                        else
                        {
                            int range = content.onDemandContinuousMax - content.onDemandContinuousMin;
                            float conversion = (float)(180.0 / range);
                            // Maps the value linearly onto 0 to 180 degrees. With min 0, max 100
                            // and value 25, conversion is 1.8 and the position is 45.
                            servo1.Motors[0].Position = (content.onDemandContinuousValue - content.onDemandContinuousMin) * conversion;
                        }                        
                        break;
                    }

                case LIGHTBULB:
                    {
                        // Outputs 0, 1 and 2 always switch together as one bulb.
                        if (content.onDemandBinaryData)
                        {
                            interfaceKit1.Outputs[0].State = true;
                            interfaceKit1.Outputs[1].State = true;
                            interfaceKit1.Outputs[2].State = true;
                        }
                        else
                        {

                            interfaceKit1.Outputs[0].State = false;
                            interfaceKit1.Outputs[1].State = false;
                            interfaceKit1.Outputs[2].State = false;
                        }
                        if (content.containsLightBulbMetaData)
                        {
                            if (content.lightBulbMetaData == "FLASHRATE")
                            {
                                // Integer division turns the flash value into a tick interval. A
                                // value of 20 gives 500 ms and 40 gives 250 ms.
                                clockRate = 10000 / content.onDemandLightBulbMetaDataValue;
                                clockPauseFlag = false;
                            }
                        }                 
                        break;
                    }

                // Lights the eight outputs as a bar graph. A range including negatives splits them
                // into two four-lamp bars: even outputs for negative values and odd outputs for
                // positive ones.
                case FLOWERBOX:
                    {
                        if (content.onDemandContinuousMin == content.onDemandContinuousMax)
                        {
                            for (i = 0; i < interfaceKit1.Outputs.Count; ++i)
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                            break;
                        }
                        else if (content.onDemandContinuousMin < 0)
                        {
                            // For a negative value, all odd outputs go off, then even outputs
                            // light from 0 upward. With min -10 and value -5, conversion is 0.4
                            // and outputRange is 2, so outputs 0 and 2 go on and outputs 4 and 6
                            // go off.
                            if (content.onDemandContinuousValue < 0)
                            {

                                // 0 < range <= 4. Convert it into a range of 0<=8
                                float conversion = (float)(4.0 / -content.onDemandContinuousMin);
                                // Ceiling lights at least one lamp for any nonzero negative value.
                                int outputRange = (int)Math.Ceiling(-content.onDemandContinuousValue * conversion);
                                int startPoint = 0;


                                for (i = 1; i < 8; i = i + 2)
                                {

                                    // Each visited output index is echoed to the console.
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }

                                for (i = 0; i < outputRange * 2; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (i = startPoint; i < 8; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }


                            }
                            else
                            {
                                // For a value of zero or above, all even outputs go off and odd
                                // outputs light from 1 upward. With max 10 and value 5,
                                // outputRange is 2, so outputs 1 and 3 go on. A value of 0 lights
                                // none, and startPoint stays 1 so every odd output goes off.
                                float conversion = (float)(4.0 / content.onDemandContinuousMax);
                                int outputRange = (int)Math.Ceiling(content.onDemandContinuousValue * conversion);
                                int startPoint = 1;

                                for (i = 0; i < 8; i = i + 2)
                                {

                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }
                                for (i = 1; i < outputRange * 2; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (i = startPoint; i < 8; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }


                            }

                            break;

                        }
                        else
                        {

                            // For a minimum of zero or above, all outputs form one bar of eight
                            // steps. With min 0, max 100 and value 30, conversion is 0.08, giving
                            // 2.4, so Ceiling gives 3. Outputs 0 to 2 go on and the rest go off up
                            // to Outputs.Count.
                            int range = content.onDemandContinuousMax - content.onDemandContinuousMin;
                            float conversion = (float)(8.0 / range);

                            int outputRange = (int)Math.Ceiling((content.onDemandContinuousValue - content.onDemandContinuousMin) * conversion);

                            int startPoint = 0;

                            for (i = 0; i < outputRange; ++i)
                            {
                                interfaceKit1.Outputs[i].State = true;
                                startPoint++;
                            }


                            for (i = startPoint; i < interfaceKit1.Outputs.Count; ++i)
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                            break;

                        }

                    }
            }
        }

        /// <summary>
        /// Renders the regular, non-on-demand fields of the current content. It is called when a
        /// device tag arrives and on every second input change. Its cases mirror
        /// DisplayOnDemandData, except that the picture frame gets SetContent instead of
        /// SetOnDemandContent.
        /// </summary>
        private void DisplayData()
        {
            clockPauseFlag = true;
            scrollAmount = 0;
            int i;
            switch (displaySystemType)
            {
                case TEXTVIEWER:
                    {
                        textLCD1.Display = content.textData;

                        if (content.containsTextScreenMetaData)
                        {
                            // Either metadata string containing "SCROLL" enables scrolling here.
                            // The on-demand check only looks at its own metadata.
                            if (content.onDemandTextScreenMetaData.Contains("SCROLL") || content.textScreenMetaData.Contains("SCROLL"))
                            {
                                clockRate = 500;
                                clockPauseFlag = false;
                            }
                        }
                       break;
                    }

                case SERVOFLOWER:

                    {
                        if (content.continuousMin == content.continuousMax)
                        {
                            for (i = 0; i < interfaceKit1.Outputs.Count; ++i)
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                        }

                        else
                        {
                            int range = content.continuousMax - content.continuousMin;
                            float conversion = (float)(180.0 / range);
                            // Same 0 to 180 linear mapping as the on-demand servo case, using
                            // continuousValue against continuousMin and continuousMax.
                            servo1.Motors[0].Position = (content.continuousValue - content.continuousMin) * conversion;
                        }
                        break;

                    }
                case PICTUREFRAME:
                    {
                        mmv.SetContent(content);
                        break;
                    }

                case LIGHTBULB:
                    {
                        if (content.binaryData)
                        {
                            interfaceKit1.Outputs[0].State = true;
                            interfaceKit1.Outputs[1].State = true;
                            interfaceKit1.Outputs[2].State = true;
                        }
                        else
                        {

                            interfaceKit1.Outputs[0].State = false;
                            interfaceKit1.Outputs[1].State = false;
                            interfaceKit1.Outputs[2].State = false;
                        }
                        if (content.containsLightBulbMetaData)
                        {
                            if (content.lightBulbMetaData == "FLASHRATE")
                            {
                                // Same integer conversion as the on-demand case. For example, a
                                // lightBulbMetaDataValue of 50 yields 200 ms ticks.
                                clockRate = 10000 / content.lightBulbMetaDataValue;
                                clockPauseFlag = false;
                            }
                        }
                        break;
                    }

                case FLOWERBOX:
                    {
                        if (content.continuousMin == content.continuousMax)
                        {
                            Console.WriteLine("hurrah!!");
                            for (i = 0; i < interfaceKit1.Outputs.Count; ++i)
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                            break;
                        }
                        else if (content.continuousMin < 0)
                        {
                            // Same split bar as the on-demand flower box: negative values light
                            // even outputs scaled by 4 / -continuousMin, and others light odd
                            // outputs scaled by 4 / continuousMax.
                            if (content.continuousValue < 0)
                            {

                                // 0 < range <= 4. Convert it into a range of 0<=8
                                float conversion = (float)(4.0 / -content.continuousMin);
                                int outputRange = (int)Math.Ceiling(-content.continuousValue * conversion);
                                int startPoint = 0;


                                for (i = 1; i < 8; i = i + 2)
                                {

                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }

                                for (i = 0; i < outputRange * 2; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (i = startPoint; i < 8; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }


                            }
                            else
                            {
                                float conversion = (float)(4.0 / content.continuousMax);
                                int outputRange = (int) Math.Ceiling(content.continuousValue * conversion);
                                int startPoint = 1;

                                for (i = 0; i < 8; i = i + 2)
                                {

                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }
                                for (i = 1; i < outputRange * 2; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (i = startPoint; i < 8; i = i + 2)
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }


                            }

                            break;

                        }
                        else
                        {

                            // Single eight-step bar from continuousMin to continuousMax; outputs
                            // from outputRange onward are cleared.
                            int range = content.continuousMax - content.continuousMin;
                            float conversion = (float)(8.0 / range);
                            int outputRange = (int) Math.Ceiling((content.continuousValue - content.continuousMin) * conversion);

                            int startPoint = 0;

                            for (i = 0; i < outputRange; ++i)
                            {
                                interfaceKit1.Outputs[i].State = true;
                                startPoint++;
                            }


                            for (i = startPoint; i < interfaceKit1.Outputs.Count; ++i)
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                            break;

                        }

                    }
            }
        }

        /// <summary>
        /// Runs every clock.Interval ms. While paused it does nothing. When clockRate has changed,
        /// that tick only restarts the timer at the new interval, so the first scroll step or blink
        /// comes one interval later.
        /// </summary>
        private void clock_Tick(object sender, EventArgs eArgs)
        {
            // Text data can scroll, or light bulbs can blink. 
            // This clock either shifts letters to the left (text) or turns on and off the lights (bulbs)
            if (clockPauseFlag)
            {
                return;
            }

            else
            {
                if (clock.Interval != clockRate)
                {
                    clock.Stop();
                    clock.Interval = clockRate;
                    clock.Start();
                }
                else
                {
                    // The text shown comes from flip. True means the last input change showed
                    // on-demand data, so the on-demand text is rotated; false rotates the regular
                    // text.
                    if (displaySystemType == TEXTVIEWER && (content.textScreenMetaData.Contains("SCROLL") || content.onDemandTextScreenMetaData.Contains("SCROLL")))
                    {
                        string scrollMsg = flip ? content.onDemandTextData : content.textData;
                        // Messages shorter than 41 characters are left still on the LCD.
                        if (scrollMsg.Length < 41)
                        {
                            return;
                        }

                        if (scrollAmount >= scrollMsg.Length)
                        {
                            scrollAmount = 0;
                        }

                        // Rotates the string left by scrollAmount. With "ABCDE" and scrollAmount 2
                        // it shows "CDEAB". The counter wraps to 0 once it reaches the length.
                        textLCD1.Display = scrollMsg.Substring(scrollAmount) + scrollMsg.Substring(0, scrollAmount);
                        scrollAmount++;
                    }

                    
                    if (displaySystemType == LIGHTBULB && content.lightBulbMetaData.Contains("FLASHRATE"))
                    {

                        // Output 0 serves as the current on/off state of the bulb, and all three
                        // outputs flip to its opposite on each tick.
                        if (!interfaceKit1.Outputs[0].State)
                        {
                            interfaceKit1.Outputs[0].State = true;

                            interfaceKit1.Outputs[1].State = true;
                            interfaceKit1.Outputs[2].State = true;
                        }
                        else
                        {
                            interfaceKit1.Outputs[0].State = false;
                            interfaceKit1.Outputs[1].State = false;
                            interfaceKit1.Outputs[2].State = false;

                        }


                    }
                }
            }
        }
        
        /// <summary>
        /// Handles every tag read. A tag is either a device tag, found under "/devices/", which
        /// selects the display type, or a data tag, found under "/data/", which selects the stream.
        /// </summary>
        private void rfid1_Tag(object sender, RFIDTagEventArgs e)
        {
            
            // A tag equal to the last processed one is ignored. Repeated reads of the same tag run
            // nothing until a different tag has been seen.
            if (lastTag == e.Tag)
            {
                return;
            }
            else
            {
                lastTag = e.Tag;
            }

            try
            {
                // A tag missing from "/devices/" throws KeyNotFoundException, and the catch below
                // then treats it as a data tag.
                string deviceString = (string) SD[@"/devices/" + e.Tag];            
                System.Console.WriteLine(deviceString);

                // A device string matching none of the names leaves displaySystemType as it was,
                // but the stream is still loaded and displayed.
                if (deviceString == FLOWERBOXSTRING)
                {
                   displaySystemType = FLOWERBOX;
               }
               else if (deviceString == TEXTVIEWERSTRING)
               {
                   displaySystemType = TEXTVIEWER;
               }
               else if (deviceString == PICTUREFRAMESTRING)
               {
                    // Each picture frame tag read creates and shows a new MultiMediaViewer window.
                    mmv = new MultiMediaViewer();
                    mmv.Show();
                   displaySystemType = PICTUREFRAME;
               }
               else if (deviceString == LIGHTBULBSTRING)
               {
                   displaySystemType = LIGHTBULB;
               }
               else if (deviceString == SERVOFLOWERSTRING)
               {
                   displaySystemType = SERVOFLOWER;
               }
               System.Console.WriteLine("argh2");

               // Nothing is shown until a data tag has set streampath. After that, the content
               // under "/streams/" plus that path replaces the current content and is rendered in
               // regular mode.
               if (streampath != null)  // we are subscribing to something!
               {
                   System.Console.WriteLine("argh3");
                   content = (ContentObject) SD[@"/streams/" + streampath];
                   DisplayData();
               }
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                try
                {
                    // The data tag's dictionary value is kept as the stream path for later device
                    // tags. Reading a data tag does not itself load or display anything.
                    streampath = (string) SD[@"/data/" + e.Tag];            
                    System.Console.WriteLine(streampath);
                }
                catch (Exception)
                {
                   // A failed data lookup is only logged to the console, and streampath keeps its
                   // previous value.
                   System.Console.Out.WriteLine("WHY???");
                }
            }
         }


	private void interfaceKit1_InputChange(object sender, GroupLab.SharedPhidgets.BitStateChangeEventArgs e)
	{	
        // Every input change event toggles flip, so successive events alternate between on-demand
        // and regular content. The current flip value is also read by clock_Tick to choose the
        // text to scroll.
        flip = !flip;
        if (flip)
            DisplayOnDemandData();
        else
            DisplayData();
    }

        private void interfaceKit1_Detach(object sender, EventArgs e)
        {
            // Pausing stops scrolling and blinking while the interface kit is detached. The clock
            // stays paused until a display method unpauses it again.
            clockPauseFlag = true;
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container holds the dictionary, the subscription and the hardware components
            // created in InitializeComponent with this.components, so disposing it releases them
            // along with the form.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.SD = new GroupLab.Networking.SharedDictionary(this.components);
			this.subscription1 = new GroupLab.Networking.Subscription(this.components);
			this.connectionManagerSkin1 = new GroupLab.SharedPhidgets.ConnectionManagerSkin();
			this.connectionManager1 = new GroupLab.SharedPhidgets.ConnectionManager(this.components);
			this.interfaceKit1 = new GroupLab.SharedPhidgets.InterfaceKit(this.components);
			this.textLCD1 = new GroupLab.SharedPhidgets.TextLCD(this.components);
            this.rfid1 = new GroupLab.SharedPhidgets.RFID(this.components);
			this.servo1 = new GroupLab.SharedPhidgets.Servo(this.components);
			((System.ComponentModel.ISupportInitialize)(this.subscription1)).BeginInit();
			this.SuspendLayout();
			// 
			// SD
			// 
			this.SD.SynchronizingObject = this;
			// 
			// subscription1
			// 
			this.subscription1.Dictionary = this.SD;
			// 
			// connectionManagerSkin1
			// 
			this.connectionManagerSkin1.Location = new System.Drawing.Point(12, 1);
			this.connectionManagerSkin1.Name = "connectionManagerSkin1";
			this.connectionManagerSkin1.SharedDictionaryURL = "tcp://203.0.113.7:sp";
			this.connectionManagerSkin1.Size = new System.Drawing.Size(320, 192);
			this.connectionManagerSkin1.TabIndex = 0;
			// 
			// connectionManager1
			// 
			this.connectionManager1.SharedDictionaryURL = "tcp://localhost:sp";
			// 
			// interfaceKit1
			// 
			this.interfaceKit1.AutoAttach = true;
			this.interfaceKit1.PhidgetDevice = null;
			this.interfaceKit1.InputChange += new GroupLab.SharedPhidgets.BitStateChangeEventHandler(this.interfaceKit1_InputChange);
            this.interfaceKit1.Detach += new EventHandler(this.interfaceKit1_Detach);
			// 
			// textLCD1
			// 
			this.textLCD1.AutoAttach = true;
			this.textLCD1.Backlight = false;
			this.textLCD1.CursorBlink = false;
			this.textLCD1.Display = "";
			this.textLCD1.PhidgetDevice = null;
			// 
			// rfid1
			// 
			this.rfid1.AutoAttach = true;
			this.rfid1.DelayTime = 1F;
			this.rfid1.PhidgetDevice = null;
			this.rfid1.UseDelayTime = false;
			this.rfid1.Tag += new GroupLab.SharedPhidgets.RFIDTagEventHandler(this.rfid1_Tag);
			// 
			// servo1
			// 
			this.servo1.AutoAttach = true;
			this.servo1.PhidgetDevice = null;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(340, 203);
			this.Controls.Add(this.connectionManagerSkin1);
			this.Name = "Form1";
			this.Text = "Display Device";
			((System.ComponentModel.ISupportInitialize)(this.subscription1)).EndInit();
			this.ResumeLayout(false);
        }
        #endregion
    }
}
