// Stand-in for the fingerprint reader SDK (DPUruNet): result codes and format/priority constants
// that FingerPrintReader passes and checks.
namespace DPUruNet
{
    public static class Constants
    {
        public enum ResultCode
        {
            DP_SUCCESS = 0,
            /// <summary>The operation failed.</summary>
            DP_FAILURE = 1,
            /// <summary>No reader, or the reader is not open.</summary>
            DP_DEVICE_FAILURE = 2,
            /// <summary>The data is not of the format given or is empty.</summary>
            DP_INVALID_PARAMETER = 3,
            /// <summary>The stand-in has no feature extraction or matching.</summary>
            DP_NOT_IMPLEMENTED = 4,
        }

        public enum CapturePriority
        {
            DP_PRIORITY_COOPERATIVE = 1,
            DP_PRIORITY_EXCLUSIVE = 2,
        }

        public enum CaptureProcessing
        {
            DP_IMG_PROC_DEFAULT = 0,
        }

        public static class Formats
        {
            /// <summary>Fingerprint image data formats.</summary>
            public enum Fid
            {
                ANSI = 0x001B0401,
                ISO = 0x01010007,
            }

            /// <summary>Fingerprint minutiae data formats.</summary>
            public enum Fmd
            {
                ANSI = 0x001B0001,
                ISO = 0x01010001,
            }
        }
    }
}
