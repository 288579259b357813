using System;

namespace LocationAwareSystem
{
    /// <summary>
    /// The content of one stream, as an updater stores it in the shared dictionary
    /// and a display reads it: the regular data and the on-demand data.
    /// </summary>
    [Serializable]
    public class ContentObject
    {
        public string dataType;

        public bool binaryData;
        public int continuousMax;
        public int continuousMin;
        public int continuousValue;
        public string textData;
        public string multimediaData;

        public bool onDemandBinaryData;
        public int onDemandContinuousMax;
        public int onDemandContinuousMin;
        public int onDemandContinuousValue;
        public string onDemandTextData;
        public string onDemandMultimediaData;

        public bool containsLightBulbMetaData;
        public string lightBulbMetaData;
        public int lightBulbMetaDataValue;
        public int onDemandLightBulbMetaDataValue;

        public bool containsTextScreenMetaData;
        public string textScreenMetaData;
        public string onDemandTextScreenMetaData;
    }
}
