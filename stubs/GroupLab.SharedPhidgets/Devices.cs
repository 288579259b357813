// Stand-in for the Phidget devices of GroupLab.SharedPhidgets (neither is to be had here):
// see Phidget.cs for how they are played.
using System;
using System.ComponentModel;

namespace GroupLab.SharedPhidgets
{
    /// <summary>
    /// Imitates Phidget devices driven by text words: OnInput turns a first word of input, sensor
    /// or detach into the InterfaceKit events, and tag followed by a second word into an RFID Tag
    /// event. Setting an output state, the LCD text or a servo position to a new value passes one
    /// line to Show. The event arguments carry no data except the tag.
    /// </summary>
    public class BitStateChangeEventArgs : EventArgs
    {
    }

    public delegate void BitStateChangeEventHandler(object sender, BitStateChangeEventArgs e);

    public class IndexSensorChangeEventArgs : EventArgs
    {
    }

    public delegate void IndexSensorChangeEventHandler(object sender, IndexSensorChangeEventArgs e);

    public class RFIDTagEventArgs : EventArgs
    {
        public RFIDTagEventArgs(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; private set; }
    }

    public delegate void RFIDTagEventHandler(object sender, RFIDTagEventArgs e);

    public class InterfaceKit : Phidget
    {
        public InterfaceKit(IContainer container) : base(container)
        {
            Outputs = new OutputCollection(this);
        }

        public OutputCollection Outputs { get; private set; }

        public event BitStateChangeEventHandler InputChange;
        public event IndexSensorChangeEventHandler SensorChange;
        public event EventHandler Detach;

        protected override void OnInput(string[] words)
        {
            if (words[0] == "input" && InputChange != null) InputChange(this, new BitStateChangeEventArgs());
            if (words[0] == "sensor" && SensorChange != null) SensorChange(this, new IndexSensorChangeEventArgs());
            if (words[0] == "detach" && Detach != null) Detach(this, EventArgs.Empty);
        }

        public class OutputCollection
        {
            private readonly Output[] outputs = new Output[8];

            internal OutputCollection(InterfaceKit kit)
            {
                for (int i = 0; i < outputs.Length; i++) outputs[i] = new Output(kit, i);
            }

            public int Count
            {
                get { return outputs.Length; }
            }

            public Output this[int index]
            {
                get { return outputs[index]; }
            }
        }

        public class Output
        {
            private readonly InterfaceKit kit;
            private readonly int index;
            private bool state;

            internal Output(InterfaceKit kit, int index)
            {
                this.kit = kit;
                this.index = index;
            }

            public bool State
            {
                get { return state; }
                set
                {
                    if (state != value) kit.Show("output " + index + (value ? " on" : " off"));
                    state = value;
                }
            }
        }
    }

    public class TextLCD : Phidget
    {
        private string display = "";

        public TextLCD(IContainer container) : base(container)
        {
        }

        public bool Backlight { get; set; }

        public bool CursorBlink { get; set; }

        public string Display
        {
            get { return display; }
            set
            {
                if (display != value) Show("\"" + value + "\"");
                display = value;
            }
        }
    }

    public class RFID : Phidget
    {
        public RFID(IContainer container) : base(container)
        {
        }

        public float DelayTime { get; set; }

        public bool UseDelayTime { get; set; }

        public event RFIDTagEventHandler Tag;

        protected override void OnInput(string[] words)
        {
            if (words[0] == "tag" && words.Length > 1 && Tag != null) Tag(this, new RFIDTagEventArgs(words[1]));
        }
    }

    public class Servo : Phidget
    {
        public Servo(IContainer container) : base(container)
        {
            Motors = new Motor[] { new Motor(this) };
        }

        public Motor[] Motors { get; private set; }

        public class Motor
        {
            private readonly Servo servo;
            private float position;

            internal Motor(Servo servo)
            {
                this.servo = servo;
            }

            public float Position
            {
                get { return position; }
                set
                {
                    if (position != value) servo.Show("position " + value);
                    position = value;
                }
            }
        }
    }
}
