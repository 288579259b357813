/*
 * Drives one chosen output device (a text LCD, the interface-kit outputs, a servo or a multimedia
 * window) from content objects held in a networked shared dictionary. The user picks a device type
 * and presses Okay, which sets displaySystemType and ready. An RFID tag read then resolves tag to
 * location to data path, loads that ContentObject, subscribes to the path and renders it.
 * Dictionary notifications reload and re-render, while any interface-kit sensor or input change
 * toggles flip between the regular and on-demand fields. A form timer, idle until a render
 * unpauses it, scrolls LCD text and flashes outputs at the rate the render last stored in
 * clockRate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GroupLab.SharedPhidgets;
using LocationAwareSystem;
using GroupLab.Networking;
namespace DisplayData
{
    public class DataDisplayer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Combo box entries; Select_Click matches the selected item against these by string value,
        /// so each text is both the list label and the match key.
        /// </summary>
        static string FLOWERBOXSTRING = "Flower Box";
        static string TEXTVIEWERSTRING = "Text Viewer";
        static string PICTUREFRAMESTRING = "Picture Frame";
        static string LIGHTBULBSTRING = "Light Bulb";
        static string SERVOFLOWERSTRING = "Servo Flower";
        
        /// <summary>
        /// Codes stored in displaySystemType and switched on by both render methods; they are
        /// independent of the combo box order.
        /// </summary>
        const int FLOWERBOX = 1;
        const int TEXTVIEWER = 2;
        const int PICTUREFRAME = 3;
        const int LIGHTBULB = 4;
        const int SERVOFLOWER = 5;


        /// <summary>
        /// Owns the components created with it in InitializeComponent, so Dispose releases them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupLab.SharedPhidgets.ConnectionManager connectionManager1;
        private GroupLab.SharedPhidgets.ConnectionManagerSkin connectionManagerSkin1;
        private GroupLab.SharedPhidgets.InterfaceKit interfaceKit1;
        private GroupLab.SharedPhidgets.TextLCD textLCD1;
        /// <summary>
        /// SD's Url set here is replaced in the constructor by the LocationServerUrl application
        /// setting before Open is called.
        /// </summary>
        private GroupLab.Networking.SharedDictionary SD;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button Select;
        private GroupLab.SharedPhidgets.RFID rfid1;
        private GroupLab.Networking.Subscription subscription1;
        private GroupLab.Networking.Subscription subscription2;
        private GroupLab.SharedPhidgets.Servo servo1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox2;
        private TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Timer clock;
        /// <summary>
        /// Created only by selecting Picture Frame, so the PICTUREFRAME cases depend on that
        /// selection having been made first.
        /// </summary>
        MultiMediaViewer mmv;

        /// <summary>
        /// Stays 0 until Select_Click runs; 0 matches no case, so the render methods then change
        /// nothing.
        /// </summary>
        int displaySystemType;
        /// <summary>
        /// Gates RFID handling and notifications; both SD_Opened and Select_Click set it, and the
        /// handlers also require a combo box selection.
        /// </summary>
        bool ready;
        /// <summary>
        /// While true, clock_Tick returns at once; every render sets it true and only the scroll
        /// and flash cases clear it again.
        /// </summary>
        bool clockPauseFlag;
        /// <summary>
        /// Desired tick interval in milliseconds; clock_Tick applies it to the timer when it
        /// differs.
        /// </summary>
        int clockRate;
        /// <summary>
        /// Last loaded content, or null until a tag resolves to a written stream; the render
        /// methods return early on null.
        /// </summary>
        LocationAwareSystem.ContentObject content;
        private string datapath;
        private string tag;
        /// <summary>
        /// false renders the regular fields of content, true the on-demand fields; it is flipped by
        /// interface-kit events.
        /// </summary>
        private bool flip;
        /// <summary>
        /// Character offset of the LCD scroll rotation, reset to 0 by each render.
        /// </summary>
        private int scrollAmount;

        /// <summary>
        /// Releases the container's components only on an explicit dispose, then lets the base form
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and device component, sets layout and wires the event handlers this
        /// form reacts to, with layout suspended until all controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.connectionManager1 = new GroupLab.SharedPhidgets.ConnectionManager(this.components);
            this.connectionManagerSkin1 = new GroupLab.SharedPhidgets.ConnectionManagerSkin();
            this.interfaceKit1 = new GroupLab.SharedPhidgets.InterfaceKit(this.components);
            this.textLCD1 = new GroupLab.SharedPhidgets.TextLCD(this.components);
            this.SD = new GroupLab.Networking.SharedDictionary(this.components);
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Select = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.rfid1 = new GroupLab.SharedPhidgets.RFID(this.components);
            this.subscription1 = new GroupLab.Networking.Subscription(this.components);
            this.subscription2 = new GroupLab.Networking.Subscription(this.components);
            this.servo1 = new GroupLab.SharedPhidgets.Servo(this.components);
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subscription1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subscription2)).BeginInit();
            this.SuspendLayout();
            // 
            // connectionManager1
            // 
            this.connectionManager1.SharedDictionaryURL = "tcp://203.0.113.18:sp";
            // 
            // connectionManagerSkin1
            // 
            this.connectionManagerSkin1.Location = new System.Drawing.Point(12, 12);
            this.connectionManagerSkin1.Name = "connectionManagerSkin1";
            this.connectionManagerSkin1.SharedDictionaryURL = "tcp://203.0.113.18:sp";
            this.connectionManagerSkin1.Size = new System.Drawing.Size(320, 192);
            this.connectionManagerSkin1.TabIndex = 0;
            // 
            // interfaceKit1
            // 
            this.interfaceKit1.AutoAttach = true;
            this.interfaceKit1.PhidgetDevice = null;
            this.interfaceKit1.SensorChange += new GroupLab.SharedPhidgets.IndexSensorChangeEventHandler(this.interfaceKit1_SensorChange);
            this.interfaceKit1.InputChange += new GroupLab.SharedPhidgets.BitStateChangeEventHandler(this.interfaceKit1_InputChange);
            // 
            // textLCD1
            // 
            this.textLCD1.AutoAttach = true;
            this.textLCD1.Backlight = false;
            this.textLCD1.CursorBlink = false;
            this.textLCD1.Display = "";
            this.textLCD1.PhidgetDevice = null;
            // 
            // SD
            // 
            this.SD.SynchronizingObject = this;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(192, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.Select);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Location = new System.Drawing.Point(12, 210);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 141);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Configure Device";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(9, 112);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(114, 17);
            this.checkBox2.TabIndex = 8;
            this.checkBox2.Text = "Use Serial Number";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(192, 59);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(121, 20);
            this.textBox1.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Device Serial Number";
            // 
            // Select
            // 
            this.Select.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Select.Location = new System.Drawing.Point(238, 108);
            this.Select.Name = "Select";
            this.Select.Size = new System.Drawing.Size(75, 23);
            this.Select.TabIndex = 3;
            this.Select.Text = "Okay!";
            this.Select.UseVisualStyleBackColor = true;
            this.Select.Click += new System.EventHandler(this.Select_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select Display Object";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(21, 366);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(97, 17);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "Disable Sensor";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // rfid1
            // 
            this.rfid1.AutoAttach = true;
            this.rfid1.DelayTime = 1F;
            this.rfid1.PhidgetDevice = null;
            this.rfid1.UseDelayTime = false;
            this.rfid1.Tag += new GroupLab.SharedPhidgets.RFIDTagEventHandler(this.rfid1_Tag);
            // 
            // subscription1
            // 
            this.subscription1.Dictionary = this.SD;
            // 
            // subscription2
            // 
            this.subscription2.Dictionary = this.SD;
            this.subscription2.Notified += new GroupLab.Networking.SubscriptionEventHandler(this.subscription2_Notified);
            // 
            // servo1
            // 
            this.servo1.AutoAttach = true;
            this.servo1.PhidgetDevice = null;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(132, 387);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 20);
            this.textBox2.TabIndex = 5;
            // 
            // button1
            // 
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(250, 385);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Okay!";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 391);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "RFID Serial Number";
            // 
            // DataDisplayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 449);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.connectionManagerSkin1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBox1);
            this.Name = "DataDisplayer";
            this.Text = "DisplayPanel";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subscription1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subscription2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DataDisplayer()
        {
            flip = false;
            // Turns off the cross-thread check so device and network handlers may update controls
            // without raising an exception.
            Control.CheckForIllegalCrossThreadCalls = false;
             
            ready = false;
            tag = "";

            InitializeComponent();
            // Insertion order is only the on-screen order; selection is matched by string, not by
            // index.
            comboBox1.Items.Add(FLOWERBOXSTRING);
            comboBox1.Items.Add(TEXTVIEWERSTRING);
            comboBox1.Items.Add(SERVOFLOWERSTRING);
            comboBox1.Items.Add(LIGHTBULBSTRING);
            comboBox1.Items.Add(PICTUREFRAMESTRING);

            // set up the clock
            clockPauseFlag = true;
            // Start at 50 ms; the timer runs from here but ticks do nothing while clockPauseFlag
            // is true.
            clockRate = 50;
            clock = new System.Windows.Forms.Timer();
            clock.Interval = clockRate;
            clock.Start();
            // Attaching after Start loses no ticks, since form timer ticks only arrive once the
            // message loop runs.
            clock.Tick += new EventHandler(clock_Tick);
            
            // configure the sharedDictionary

            
            SD.Url = System.Configuration.ConfigurationManager.AppSettings["LocationServerUrl"];
            // Handlers are attached before Open so the Opened event cannot be missed.
            SD.Opened += new EventHandler(SD_Opened);
            SD.Closed += new EventHandler(SD_Closed);
            // Once connected, SD_Opened marks the form ready.
            SD.Open();

        }

        /// <summary>
        /// Configures subscription1 to watch every key, bracketing the settings with
        /// BeginInit/EndInit so Dictionary and Pattern take effect together, then sets ready even
        /// if no device type is chosen yet.
        /// </summary>
        private void SD_Opened(object sender, EventArgs args)
        {
            Console.WriteLine("what the hell???");

            subscription1.BeginInit();
            subscription1.Dictionary = SD;
            subscription1.Pattern = "/*";
            subscription1.EndInit();
            ready = true;
        }

        /// <summary>
        /// Does nothing, so ready keeps its value after a disconnect.
        /// </summary>
        private void SD_Closed(object sender, EventArgs args)
        {
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies any new clockRate by restarting the timer and skipping work for that tick.
        /// Example: a render sets 500 while Interval is 50, so the next tick after 50 ms only
        /// installs 500 and the scroll starts on the tick after. Otherwise it advances the LCD
        /// scroll or flash toggle.
        /// </summary>
        private void clock_Tick(object sender, EventArgs eArgs)
        {
            if (clockPauseFlag) return;

            if (clock.Interval != clockRate)
            {
                clock.Stop();
                clock.Interval = clockRate;
                clock.Start();
            }
            else
            {
                // Scrolls when either metadata string contains SCROLL; content is non-null here
                // because only a render that passed its null check unpauses the clock.
                if (displaySystemType == TEXTVIEWER && (content.textScreenMetaData.Contains("SCROLL") || content.onDemandTextScreenMetaData.Contains("SCROLL")))
                {
                    string scrollMsg;
                    // The side shown follows flip, matching whichever render ran last.
                    if (!flip)
                        scrollMsg = content.textData;
                    else
                        scrollMsg = content.onDemandTextData;

                    // Messages shorter than 41 characters are left as rendered and not rotated.
                    if (scrollMsg.Length < 41) return;

                    if (scrollAmount >= scrollMsg.Length)
                        scrollAmount = 0;

                    // Rotates the message left by scrollAmount. Example: "ABCDEF" with
                    // scrollAmount 2 shows "CDEFAB"; once the offset reaches the length it wraps
                    // to 0.
                    textLCD1.Display = scrollMsg.Substring(scrollAmount) + scrollMsg.Substring(0, scrollAmount);
                    scrollAmount++;
                }

                // Contains matches here, while the render methods unpause only on an exact
                // "FLASHRATE"; each tick inverts outputs 0 to 2 according to output 0, so one on
                // or off phase lasts one interval.
                if (displaySystemType == LIGHTBULB && content.lightBulbMetaData.Contains("FLASHRATE"))
                {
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
        /// <summary>
        /// Does nothing without a selection. Each branch records the device type and sets ready; a
        /// serial filter is added only when Use Serial Number is checked and the text parses as an
        /// integer. The current content is then rendered with its regular fields.
        /// </summary>
        private void Select_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex < 0) return;

            string item = (string)comboBox1.Items[comboBox1.SelectedIndex];

            if (item == FLOWERBOXSTRING)
            {
                ready = true;
                displaySystemType = FLOWERBOX;
                if(checkBox2.Checked && Int32.TryParse(textBox1.Text.Trim(), out int serial))
                    interfaceKit1.FilterSerialNumbers.Add(serial);
            }
            else if (item == TEXTVIEWERSTRING)
            {
                ready = true;
                displaySystemType = TEXTVIEWER;
                if (checkBox2.Checked && Int32.TryParse(textBox1.Text.Trim(), out int serial))
                    textLCD1.FilterSerialNumbers.Add(serial);
            }
            else if (item == PICTUREFRAMESTRING)
            {
                
                // Every Picture Frame selection opens a new viewer window, and mmv then refers to
                // the newest one.
                mmv = new MultiMediaViewer();
                mmv.Show();

                ready = true;
                displaySystemType = PICTUREFRAME;
            }
            else if (item == LIGHTBULBSTRING)
            {
                ready = true;
                displaySystemType = LIGHTBULB;
                if (checkBox2.Checked && Int32.TryParse(textBox1.Text.Trim(), out int serial))
                    interfaceKit1.FilterSerialNumbers.Add(serial);
            }
            else if (item == SERVOFLOWERSTRING)
            {
                ready = true;
                displaySystemType = SERVOFLOWER;
                if (checkBox2.Checked && Int32.TryParse(textBox1.Text.Trim(), out int serial))
                    interfaceKit1.FilterSerialNumbers.Add(serial);
            }
            // Renders regular fields even when flip is true; the next flip event switches sides.
            this.DisplayData();

            
        }

        /// <summary>
        /// Renders content's on-demand fields on the chosen device. It first pauses the clock and
        /// resets the scroll so an earlier scroll or flash stops, then returns on null content,
        /// leaving device state as it was.
        /// </summary>
        private void DisplayOnDemandData()
        {
            clockPauseFlag = true;
            scrollAmount = 0;
            if (content == null) return;
            switch (displaySystemType)
            {
                case TEXTVIEWER:
                    textLCD1.Display = content.onDemandTextData;

                    // Scrolling here depends on containsTextScreenMetaData and on the on-demand
                    // metadata alone.
                    if (content.containsTextScreenMetaData)
                    {
                        if (content.onDemandTextScreenMetaData.Contains("SCROLL"))
                        {
                            // Each tick at this rate shifts the LCD text by one character.
                            clockRate = 500;
                            clockPauseFlag = false;
                        }
                    }
                    break;

                case PICTUREFRAME:
                    mmv.SetOnDemandContent(content);
                    break;

                case SERVOFLOWER:
                    // Equal bounds turn every output off instead of moving the servo, which also
                    // keeps the division below from dividing by zero.
                    if (content.onDemandContinuousMin == content.onDemandContinuousMax)
                    {
                        for (int i = 0; i < interfaceKit1.Outputs.Count; i++)
                        {
                            interfaceKit1.Outputs[i].State = false;
                        }
                    }
                    else
                    {
                        int dif = content.onDemandContinuousMax - content.onDemandContinuousMin;
                        float m = 180 / (float)dif;
                        // Maps the value linearly onto 0 to 180. Example: min 0, max 50, value 25
                        // gives m 3.6 and position 90.
                        servo1.Motors[0].Position = (content.onDemandContinuousValue - content.onDemandContinuousMin) * m;

                    }
                    break;

                case LIGHTBULB:

                    // Outputs 0 to 2 follow the on-demand binary value.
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
                            // Integer division of 5000 by the metadata value gives the phase
                            // length. Example: value 10 gives 500 ms on and 500 ms off.
                            clockRate = 5000 / content.onDemandLightBulbMetaDataValue;
                            clockPauseFlag = false;
                        }
                    }
                    break;

                // Treats outputs 0 to 7 as a bar graph; a range with equal bounds turns everything
                // off.
                case FLOWERBOX:

                    if (content.onDemandContinuousMin == content.onDemandContinuousMax)
                    {
                        for (int i = 0; i < interfaceKit1.Outputs.Count; i++)
                        {
                            interfaceKit1.Outputs[i].State = false;
                        }
                    }
                    else
                    {

                        // A negative minimum gives a two-sided scale: negative values light up to
                        // four even outputs and positive values up to four odd ones, each side
                        // scaled by its own bound.
                        if (content.onDemandContinuousMin < 0)
                        {
                            if (content.onDemandContinuousValue < 0)
                            {
                                float mul = (float)(4.0 / -content.onDemandContinuousMin);
                                // Example: min -20, value -7 gives mul 0.2 and Ceiling(1.4) = 2,
                                // so outputs 0 and 2 turn on while 4 and 6 and all odd outputs
                                // turn off.
                                int amountOn = (int)System.Math.Ceiling(-content.onDemandContinuousValue * mul);
                                // Stays 0 when amountOn is 0, so the last loop then turns all even
                                // outputs off.
                                int startPoint = 0;

                                for (int i = 1; i < 8; i += 2) // turn off odds
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }

                                for (int i = 0; i < amountOn * 2; i += 2) // turn on evens
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (int i = startPoint; i < 8; i += 2) // turn off the remaining evens
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }
                            }
                            else
                            {
                                float mul = (float)(4.0 / content.onDemandContinuousMax);
                                // Example: max 20, value 11 gives mul 0.2 and Ceiling(2.2) = 3, so
                                // outputs 1, 3 and 5 light and 7 stays off along with all even
                                // outputs.
                                int amountOn = (int)System.Math.Ceiling(content.onDemandContinuousValue * mul);
                                int startPoint = 1;

                                for (int i = 0; i < 8; i += 2) // turn off evens
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }

                                for (int i = 1; i < amountOn * 2; i += 2) // turn on odds
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (int i = startPoint; i < 8; i += 2) // turn off odds
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }
                            }
                        }

                        else
                        {
                            // A non-negative minimum spreads the range over eight outputs lit from
                            // index 0 upward.
                            int dif = content.onDemandContinuousMax - content.onDemandContinuousMin;
                            float mul = (float)(8.0 / dif);
                            // Example: min 0, max 100, value 40 gives mul 0.08 and Ceiling(3.2) =
                            // 4, so outputs 0 to 3 turn on and the rest turn off.
                            int amountOn = (int)System.Math.Ceiling((content.onDemandContinuousValue - content.onDemandContinuousMin) * mul);
                            // Counts the lit outputs so the following loop starts clearing right
                            // after them.
                            int j = 0;

                            for (int i = 0; i < amountOn; i++)
                            {
                                interfaceKit1.Outputs[i].State = true;
                                j++;
                            }
                            for (int i = j; i < interfaceKit1.Outputs.Count; i++) // turn off the rest
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                        }
                    }


                    break;

            }
        }

        /// <summary>
        /// Renders the regular fields with the same steps and arithmetic as DisplayOnDemandData,
        /// again pausing the clock and resetting the scroll before the null check.
        /// </summary>
        private void DisplayData()
        {
            clockPauseFlag = true;
            scrollAmount = 0;
            if (content == null) return;
            switch (displaySystemType)
            {
                case TEXTVIEWER:
                    textLCD1.Display = content.textData;

                    if (content.containsTextScreenMetaData)
                    {
                        // Unlike the on-demand path, SCROLL in either metadata string starts
                        // scrolling here.
                        if (content.onDemandTextScreenMetaData.Contains("SCROLL") || content.textScreenMetaData.Contains("SCROLL"))
                        {
                            clockRate = 500;
                            clockPauseFlag = false;
                        }
                    }
                    break;

                case SERVOFLOWER:
                    if (content.continuousMin == content.continuousMax)
                    {
                        for (int i = 0; i < interfaceKit1.Outputs.Count; i++)
                        {
                            interfaceKit1.Outputs[i].State = false;
                        }
                    }
                    else
                    {
                        int dif = content.continuousMax - content.continuousMin;
                        float m = 180 / (float)dif;
                        servo1.Motors[0].Position = (content.continuousValue - content.continuousMin) * m;

                    }
                    break;

                case PICTUREFRAME:
                    mmv.SetContent(content);
                    break;

                case LIGHTBULB:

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
                            clockRate = 5000 / content.lightBulbMetaDataValue;
                            clockPauseFlag = false;
                        }
                    }
                    break;

                case FLOWERBOX:

                    // Equal bounds leave no range to scale, so every output is cleared.
                    if (content.continuousMin == content.continuousMax)
                    {
                        Console.WriteLine("hurrah!!");
                        for (int i = 0; i < interfaceKit1.Outputs.Count; i++)
                        {
                            interfaceKit1.Outputs[i].State = false;
                        }
                    }
                    else
                    {

                        if (content.continuousMin < 0)
                        {
                            if (content.continuousValue < 0)
                            {
                                float mul = (float)(4.0 / -content.continuousMin);
                                int amountOn = (int)System.Math.Ceiling(-content.continuousValue * mul);
                                int startPoint = 0;

                                for (int i = 1; i < 8; i += 2) // turn off odds
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }

                                for (int i = 0; i < amountOn * 2; i += 2) // turn on evens
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (int i = startPoint; i < 8; i += 2) // turn off the remaining evens
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }
                            }
                            else
                            {
                                float mul = (float)(4.0 / content.continuousMax);
                                int amountOn = (int)System.Math.Ceiling(content.continuousValue * mul);
                                int startPoint = 1;

                                for (int i = 0; i < 8; i += 2) // turn off evens
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }

                                for (int i = 1; i < amountOn * 2; i += 2) // turn on odds
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = true;
                                    startPoint = i + 2;
                                }

                                for (int i = startPoint; i < 8; i += 2) // turn off odds
                                {
                                    Console.WriteLine(i);
                                    interfaceKit1.Outputs[i].State = false;
                                }
                            }
                        }

                        else
                        {
                            int dif = content.continuousMax - content.continuousMin;
                            float mul = (float)(8.0 / dif);
                            int amountOn = (int)System.Math.Ceiling((content.continuousValue - content.continuousMin) * mul);
                            int j = 0;

                            for (int i = 0; i < amountOn; i++)
                            {
                                interfaceKit1.Outputs[i].State = true;
                                j++;
                            }
                            for (int i = j; i < interfaceKit1.Outputs.Count; i++) // turn off the rest
                            {
                                interfaceKit1.Outputs[i].State = false;
                            }
                        }
                    }


                    break;

            }
        }

        /// <summary>
        /// Ignored while Disable Sensor is checked. Before ready, the read only clears outputs 0 to
        /// 7. Once ready with a device chosen, a new tag is resolved through /RFIDS/&lt;tag&gt; to
        /// a location and /locations/&lt;location&gt; to a data path. That path's content is then
        /// loaded, subscribed and rendered.
        /// </summary>
        private void rfid1_Tag(object sender, GroupLab.SharedPhidgets.RFIDTagEventArgs e)
        {

            if (checkBox1.Checked)
                return;

            if (!ready)
            {
                if (interfaceKit1 != null)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        interfaceKit1.Outputs[i].State = false;
                    }
                }

            }

            if (ready && comboBox1.SelectedIndex > -1)
            {

                // A repeat read of the last tag is ignored, so holding a tag on the reader does
                // not reload.
                if (tag == e.Tag) return;

                // Recorded before the lookups, so a tag whose keys are missing is also ignored
                // until a different tag is read.
                tag = e.Tag;

                try
                {
                    string loc = SD["/RFIDS/" + e.Tag].ToString();
                    datapath = SD["/locations/" + loc].ToString();
                }
                catch (KeyNotFoundException)
                {
                    return;
                }

                try
                {
                    content = (LocationAwareSystem.ContentObject)SD[datapath];
                }
                catch (KeyNotFoundException)
                {
                    // Content becomes null but the subscription below is still set, so the first
                    // write to the path triggers a notification and a render.
                    content = null; // shown once the stream is first written
                }

                // Re-points subscription2 at the new data path, with BeginInit/EndInit applying
                // Dictionary and Pattern together.
                subscription2.BeginInit();
                subscription2.Dictionary = SD;
                subscription2.Pattern = datapath;
                subscription2.EndInit();
                this.DisplayData();
            }
        }

        /// <summary>
        /// Reloads the content at the subscribed path on every notification and renders the side
        /// that flip selects.
        /// </summary>
        private void subscription2_Notified(object sender, SubscriptionEventArgs e)
        {

            if (ready && comboBox1.SelectedIndex > -1)
            {
                content = (LocationAwareSystem.ContentObject)SD[datapath];
                if (flip)
                    this.DisplayOnDemandData();
                else
                    this.DisplayData();
            }
        }

        /// <summary>
        /// Every sensor change toggles flip, so two changes in a row return to the regular view.
        /// </summary>
        private void interfaceKit1_SensorChange(object sender, IndexSensorChangeEventArgs e)
        {
            flip = !flip;

            if (flip)
                this.DisplayOnDemandData();
            else
                this.DisplayData();
        }



        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Digital input changes toggle flip the same way sensor changes do.
        /// </summary>
        private void interfaceKit1_InputChange(object sender, BitStateChangeEventArgs e)
        {
            flip = !flip;

            if (flip)
                this.DisplayOnDemandData();
            else
                this.DisplayData();
        }

        /// <summary>
        /// Limits the RFID reader to the serial number typed in textBox2; text that does not parse
        /// as an integer is ignored.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (Int32.TryParse(textBox2.Text.Trim(), out int serial))
            {
                rfid1.FilterSerialNumbers.Add(serial);
            }
        }


    }
}
