// Stand-in for the fingerprint reader SDK (DPUruNet): the data types FingerPrintReader handles
// (image Fid, minutiae Fmd, capture and identify results, result-with-data).
using System;

namespace DPUruNet
{
    /// <summary>A fingerprint image in a given format.</summary>
    public class Fid
    {
        public Fid(byte[] bytes, Constants.Formats.Fid format)
        {
            Bytes = bytes ?? new byte[0];
            Format = format;
        }

        public byte[] Bytes { get; private set; }
        public Constants.Formats.Fid Format { get; private set; }
    }

    /// <summary>Fingerprint minutiae (a template) in a given format.</summary>
    public class Fmd
    {
        public Fmd(byte[] bytes, Constants.Formats.Fmd format)
        {
            Bytes = bytes ?? new byte[0];
            Format = format;
        }

        public byte[] Bytes { get; private set; }
        public Constants.Formats.Fmd Format { get; private set; }
    }

    /// <summary>A result code and, on success, its data.</summary>
    public class DataResult<T>
    {
        public DataResult(Constants.ResultCode resultCode, T data)
        {
            ResultCode = resultCode;
            Data = data;
        }

        public Constants.ResultCode ResultCode { get; private set; }
        public T Data { get; private set; }
    }

    /// <summary>What a reader reports for one capture.</summary>
    public class CaptureResult
    {
        public CaptureResult(Constants.ResultCode resultCode, Fid data)
        {
            ResultCode = resultCode;
            Data = data;
        }

        public Constants.ResultCode ResultCode { get; private set; }
        public Fid Data { get; private set; }
    }

    /// <summary>Indexes of the candidate templates that matched (one array per match).</summary>
    public class IdentifyResult
    {
        public IdentifyResult(Constants.ResultCode resultCode, int[][] indexes)
        {
            ResultCode = resultCode;
            Indexes = indexes ?? new int[0][];
        }

        public Constants.ResultCode ResultCode { get; private set; }
        public int[][] Indexes { get; private set; }
    }
}
