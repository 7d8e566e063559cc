// Stand-in for the fingerprint reader SDK (DPUruNet): import, feature extraction, enrollment and
// comparison. Import wraps the bytes given (failing on empty data); extraction, enrollment and
// identification need the SDK's fingerprint algorithms, which are not here, so they report
// DP_NOT_IMPLEMENTED and FingerPrintReader.FindMatch/StartEnrollment fail as on a bad scan.
using System.Collections.Generic;

namespace DPUruNet
{
    public static class Importer
    {
        public static DataResult<Fid> ImportFid(byte[] data, Constants.Formats.Fid format)
        {
            if (data == null || data.Length == 0)
                return new DataResult<Fid>(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            return new DataResult<Fid>(Constants.ResultCode.DP_SUCCESS, new Fid(data, format));
        }

        public static DataResult<Fmd> ImportFmd(byte[] data, Constants.Formats.Fmd sourceFormat, Constants.Formats.Fmd targetFormat)
        {
            if (data == null || data.Length == 0)
                return new DataResult<Fmd>(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            if (sourceFormat != targetFormat)
                return new DataResult<Fmd>(Constants.ResultCode.DP_NOT_IMPLEMENTED, null);
            return new DataResult<Fmd>(Constants.ResultCode.DP_SUCCESS, new Fmd(data, targetFormat));
        }
    }

    public static class FeatureExtraction
    {
        public static DataResult<Fmd> CreateFmdFromFid(Fid fid, Constants.Formats.Fmd format)
        {
            if (fid == null || fid.Bytes.Length == 0)
                return new DataResult<Fmd>(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            return new DataResult<Fmd>(Constants.ResultCode.DP_NOT_IMPLEMENTED, null);
        }
    }

    public static class Enrollment
    {
        public static DataResult<Fmd> CreateEnrollmentFmd(Constants.Formats.Fmd format, IEnumerable<Fmd> fmds)
        {
            return new DataResult<Fmd>(Constants.ResultCode.DP_NOT_IMPLEMENTED, null);
        }
    }

    public static class Comparison
    {
        public static IdentifyResult Identify(Fmd fmd, int fingerPosition, IEnumerable<Fmd> fmds, int thresholdScore, int candidateCount)
        {
            if (fmd == null || fmds == null)
                return new IdentifyResult(Constants.ResultCode.DP_INVALID_PARAMETER, null);
            return new IdentifyResult(Constants.ResultCode.DP_NOT_IMPLEMENTED, null);
        }
    }
}
