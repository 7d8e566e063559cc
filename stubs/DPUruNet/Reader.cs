// Stand-in for the fingerprint reader SDK (DPUruNet): the reader list and the reader. No reader
// is attached here, so ReaderCollection.GetReaders() is always empty; a Reader object can only
// report that its device is missing.
using System;
using System.Collections.Generic;

namespace DPUruNet
{
    public class ReaderCollection : List<Reader>
    {
        private ReaderCollection()
        {
        }

        /// <summary>The readers attached: none.</summary>
        public static ReaderCollection GetReaders()
        {
            return new ReaderCollection();
        }
    }

    public class Reader : IDisposable
    {
        public delegate void CaptureCallback(CaptureResult result);

        public class ReaderDescription
        {
            public ReaderDescription(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        public class ReaderCapabilities
        {
            public ReaderCapabilities(int[] resolutions)
            {
                Resolutions = resolutions ?? new int[0];
            }

            public int[] Resolutions { get; private set; }
        }

        private bool _open;

        internal Reader(string name, int[] resolutions)
        {
            Description = new ReaderDescription(name);
            Capabilities = new ReaderCapabilities(resolutions);
        }

        public ReaderDescription Description { get; private set; }
        public ReaderCapabilities Capabilities { get; private set; }

        /// <summary>Raised for each capture while CaptureAsync runs.</summary>
        public event CaptureCallback On_Captured;

        /// <summary>The device is not there: fails.</summary>
        public Constants.ResultCode Open(Constants.CapturePriority priority)
        {
            _open = false;
            return Constants.ResultCode.DP_DEVICE_FAILURE;
        }

        /// <summary>Nothing can be captured without the device: fails.</summary>
        public Constants.ResultCode CaptureAsync(Constants.Formats.Fid format, Constants.CaptureProcessing processing, int resolution)
        {
            return _open ? Constants.ResultCode.DP_FAILURE : Constants.ResultCode.DP_DEVICE_FAILURE;
        }

        public Constants.ResultCode CancelCapture()
        {
            return _open ? Constants.ResultCode.DP_SUCCESS : Constants.ResultCode.DP_DEVICE_FAILURE;
        }

        public void Dispose()
        {
            _open = false;
            On_Captured = null;
        }
    }
}
