/*
 * A plain record of public fields with no methods, so both serializers here write every field. The
 * JSON helper's options include fields, and XmlSerializer writes the public fields of a public
 * class with a parameterless constructor. Fields never assigned keep their defaults: 0, false or
 * null.
 */
namespace Crosstales.Models.V1_0
{
    /// <summary>A snapshot of the device, its display and hardware, and play and run time, for the statistic service.</summary>
    public class Statistic
    {
        /// <summary>
        /// gameId and deviceUniqueIdentifier also open Log and Trace, tying each record to a game
        /// and a device.
        /// </summary>
        public int gameId;

        public string deviceUniqueIdentifier;

        public string unityVersion;

        public bool genuine;

        /// <summary>
        /// playtime and runtime are floats, so fractional seconds survive serialization.
        /// </summary>
        public float playtime;

        public float runtime;

        public string platform;

        public string ipInternal;

        public string systemLanguage;

        public string deviceModel;

        public string operatingSystem;

        public int processorCount;
        public string processorType;
        public int systemMemorySize;

        public string graphicsDeviceName;
        public string graphicsDeviceVersion;
        public int graphicsMemorySize;
        public int graphicsPixelFillrate;
        public int graphicsShaderLevel;

        public int displayNumber;
        public int systemWidth;
        public int systemHeight;
        public int renderingWidth;
        public int renderingHeight;

        /// <summary>
        /// A quality level index as an int, not a name.
        /// </summary>
        public int quality;

        public bool supports3DTextures;
        public bool supportsAccelerometer;
        public bool supportsComputeShaders;
        public bool supportsGyroscope;
        public bool supportsImageEffects;
        public bool supportsInstancing;
        public bool supportsLocationService;
        public bool supportsRenderTextures;
        public bool supportsRenderToCubemap;
        public bool supportsShadows;
        public bool supportsStencil;
        public bool supportsVibration;

        public float latitude;
        public float longitude;
        public float altitude;
    }
}
