/*
 * Wraps one fingerprint reader: the constructor opens the first device found, and StartListening
 * starts asynchronous capture. Each captured image reaches reader_On_Captured, which raises
 * FingerScanCaptured with the raw bytes and, during enrollment, also queues the capture.
 * StartEnrollment blocks in a polling loop over that queue, turns each image into a feature set,
 * and after four good ones builds a template and saves it on the employee record, reporting
 * progress through EnrollmentMessage. The Enrolling flag and the scan list are shared between that
 * loop and the capture handler, and StopEnrollment ends the loop from outside. FindMatch turns
 * given image bytes into a feature set and searches a list of stored templates for it, while
 * ReaderAttached checks for devices without opening one.
 */
using DPUruNet;
using System;
using System.Collections.Generic;
using StaticLogger = ValviVik.PrireZa.Util.StaticLogger<ValviVik.PrireZa.BOL.Diagnostics.Debug>;

namespace ValviVik.PrireZa.BOL.Biometrics
{
    /// <summary>
    /// Based on the sample code provided by Digital Persona:
    /// https://github.com/DigitalPersona/DigitalPersonaLabs/blob/master/Code-Samples/DPUruNetSamples/CS-DPFP2.0.5.5-Capture-Verify-and-Identify/FormMain.cs
    /// </summary>
    public class FingerPrintReader : IDisposable
    {
        /// <summary>
        /// Set only by the constructor to the first reader found, and every capture call below goes
        /// through it.
        /// </summary>
        private Reader reader { get; set; }

        // Members used for enrolling a new template
        private List<Fmd> enrollmentList;
        /// <summary>
        /// Raw captures queued by the capture handler while Enrolling is true; StartEnrollment
        /// reads them in order by index and drops any that fail feature extraction.
        /// </summary>
        private List<CaptureResult> enrollmentScans;
        /// <summary>
        /// Switch shared by the enrollment loop and the capture handler: while it is true, captures
        /// are queued and the loop keeps polling. Clearing it, from StopEnrollment or from the loop
        /// itself, ends StartEnrollment after its current pass.
        /// </summary>
        private bool Enrolling { get; set; }

        public String ActiveReaderName
        {
            get
            {
                if (reader == null)
                {
                    return ("No Reader Detected");
                }
                else
                {
                    return (reader.Description.Name);
                }
            }
        }

        public delegate void EnrollmentMessageDelegate(string message);
        public event EnrollmentMessageDelegate EnrollmentMessage;
        /// <summary>
        /// Raises EnrollmentMessage only when there are subscribers, so progress messages are
        /// dropped if nobody listens.
        /// </summary>
        private void OnEnrollmentMessage(string message)
        {
            if (EnrollmentMessage != null)
            {
                EnrollmentMessage(message);
            }
        }

        public FingerPrintReader()
        {
            var readers = ReaderCollection.GetReaders();
            if (readers != null && readers.Count > 0)
            {
                // grab the first reader
                reader = readers[0];
                // Opens the reader in cooperative priority; the result code is written to the
                // debug log.
                Constants.ResultCode result = reader.Open(Constants.CapturePriority.DP_PRIORITY_COOPERATIVE);
                StaticLogger.LogDebug("Reader {0} detected and initialized! - Result '{1}'", reader.Description.Name, result.ToString());
            }
            else
            {
                // With no device the object cannot be built, whereas ReaderAttached only reports
                // false in that case.
                throw new InvalidOperationException("No compatible readers detected!");
            }
        }

        public void StopEnrollment()
        {
            Enrolling = false;
        }

        /// This method will attempt to create a template from 4 scanned fingerprints
        public bool StartEnrollment(string enrolledID, string previousResult)
        {
            enrollmentList = new List<Fmd>();
            enrollmentScans = new List<CaptureResult>();
            // Four feature sets are needed before a template is attempted. currentClicks counts
            // the good ones and is also the index of the next unprocessed scan in enrollmentScans.
            int requiredClicks = 4;
            int currentClicks = 0;
            bool success = false;

            Enrolling = true;

            if (String.IsNullOrEmpty(previousResult))
            {
                OnEnrollmentMessage(Properties.Resources.BIOMETRIC_BEGIN_REGISTRATION);
            }
            else
            {
                // A non-empty previousResult, such as the failure message of an earlier attempt,
                // is shown ahead of the retry prompt.
                OnEnrollmentMessage(String.Format("{0}\r\n{1}", previousResult, Properties.Resources.BIOMETRIC_RETRY));
            }

            // Capture starts only after Enrolling is set, so the handler queues the very first
            // scan.
            StartListening();
            
            while (Enrolling)
            {
                // Check if there are some fingerscan results
                if (currentClicks < enrollmentScans.Count)
                {
                    StaticLogger.LogDebug("Enrollment Capture occurred!");
                    // We were able to capture and pull a fingerprint image
                    // Let's test the quality of the scan to determine if it can be used
                    DataResult<Fmd> resultConversion = FeatureExtraction.CreateFmdFromFid(enrollmentScans[currentClicks].Data, Constants.Formats.Fmd.ANSI);

                    //  Add it to the list that will be used to generate a biometric
                    //  identification template.
                    if (resultConversion.ResultCode == Constants.ResultCode.DP_SUCCESS)
                    {
                        enrollmentList.Add(resultConversion.Data);
                        currentClicks = ++currentClicks;
                        // After the third good scan, remaining is 4 - 3 = 1, which selects the
                        // singular impression text; after the fourth it is 0, which also selects
                        // the singular text.
                        int remainingScans = requiredClicks - currentClicks;
                        OnEnrollmentMessage(string.Format(Properties.Resources.BIOMETRIC_SCANNER_HAS_CAPTURED_YOUR_PRINT, remainingScans, remainingScans > 1 ? Properties.Resources.BIOMETRIC_IMPRESSIONS : Properties.Resources.BIOMETRIC_IMPRESSION));
                    }
                    else
                    {
                        // Removing the bad scan keeps the index aligned, so the next capture takes
                        // its place at currentClicks. For example, with two good scans, a failed
                        // third is reported as impression 3 and the list drops back to two
                        // entries.
                        enrollmentScans.RemoveAt(currentClicks);
                        OnEnrollmentMessage(String.Format(Properties.Resources.BIOMETRIC_IMPRESSION_0_FAILED, currentClicks + 1));
                    }

                    // Checked only after a scan is handled, so the template is built on the pass
                    // that adds the fourth feature set.
                    if (enrollmentList.Count >= requiredClicks)
                    {
                        // Attempt to create a biometric identification template from the print scans
                        DataResult<Fmd> resultEnrollment = DPUruNet.Enrollment.CreateEnrollmentFmd(Constants.Formats.Fmd.ANSI, enrollmentList);

                        if (resultEnrollment.ResultCode == Constants.ResultCode.DP_SUCCESS)
                        {
                            // The loop ends on the first template success. A failure while saving
                            // still ends it, but with success reset to false.
                            Enrolling = false;
                            success = true;

                            // Pull the Employee BO
                            try
                            {
                                // Loads the employee by enrolledID, stores the template bytes and
                                // saves; the object returned by Save supplies the first name in
                                // the message.
                                var bo = Csla.WORMapper.WORMapperBusinessBase<ValviVik.PrireZa.Data.EMPLOYEE>.Get(enrolledID);
                                bo.FingerPrintTemplate = resultEnrollment.Data.Bytes;
                                bo = bo.Save();
                                OnEnrollmentMessage(String.Format(Properties.Resources.BIOMETRIC_REGISTRATION_SUCCEEDED_0_CAN_LOGIN, bo.FirstName));
                            }
                            catch (Exception ex)
                            {
                                success = false;
                                OnEnrollmentMessage(String.Format(Properties.Resources.BIOMETRIC_ENROLLMENT_ERROR_0, ex.Message));
                                StaticLogger.LogErrorException(ex.Message, ex);
                            }
                            
                        }
                        else
                        {
                            // A failed template also ends the loop, and its result code goes into
                            // the message, which a caller can pass back as previousResult.
                            success = false;
                            Enrolling = false;
                            OnEnrollmentMessage(String.Format(Properties.Resources.BIOMETRIC_ENROLLMENT_FAILED_0, resultEnrollment.ResultCode));
                        }
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            // Reached on every exit from the loop, including StopEnrollment, so the handler is
            // detached and capture is cancelled before returning.
            StopListening();
            return success;
        }

        public void StartListening()
        {
            if (this.reader != null)
            {
                // Subscribes before starting capture so the first image reaches the handler. Each
                // call adds one subscription, so calls should be paired with StopListening.
                this.reader.On_Captured += reader_On_Captured;
                // Captures ANSI images with default processing at the first resolution the device
                // reports.
                Constants.ResultCode result = this.reader.CaptureAsync(Constants.Formats.Fid.ANSI, Constants.CaptureProcessing.DP_IMG_PROC_DEFAULT, this.reader.Capabilities.Resolutions[0]);
                StaticLogger.LogDebug(String.Format("FingerReader {0} is ready for identification! - Result '{1}'", this.reader.Description, result.ToString()));
            }
        }

        public void StopListening()
        {
            if (this.reader != null)
            {
                this.reader.On_Captured -= reader_On_Captured;
                Constants.ResultCode result = this.reader.CancelCapture();
                StaticLogger.LogDebug(String.Format("FingerReader {0} has been stopped! - Result '{1}'", this.reader.Description, result.ToString()));
            }
        }

        public delegate void FingerScanDelegate(byte[] result);
        public event FingerScanDelegate FingerScanCaptured;
        private void reader_On_Captured(CaptureResult result)
        {
            // Captures without image data are ignored both by subscribers and by enrollment.
            if (result.Data == null)
            {
                return;
            }
            if (FingerScanCaptured != null)
            {
                FingerScanCaptured(result.Data.Bytes);
            }
            // Scans are queued only during enrollment; outside it they go only to
            // FingerScanCaptured subscribers.
            if (Enrolling)
            {
                enrollmentScans.Add(result);
            }
        }
        /// <summary>
        /// Compare a provided scanned FMD to a collection of EE templates, 
        /// returning the index of the fmd collection that matches the scanned FMD
        /// </summary>
        /// <param name="scannedFMD">The FMD the scanner detected</param>
        /// <param name="fmdCollection">Stored FMD templates to compare</param>
        /// <returns>Index of the matching Fmd</returns>
        public int FindMatch(byte[] scannedFMD, IEnumerable<byte[]> fmdCollection)
        {
            List<Fmd> fmds = new List<Fmd>();
            foreach (var fm in fmdCollection)
            {
                // Each stored template is imported as ANSI in order, so a list index maps back to
                // the same position in fmdCollection.
                fmds.Add(Importer.ImportFmd(fm, Constants.Formats.Fmd.ANSI, Constants.Formats.Fmd.ANSI).Data);
            }
            // The given bytes are imported as an ANSI image and then reduced to a feature set, so
            // the caller passes image data such as the bytes FingerScanCaptured delivers.
            var scannedSubjectResult = Importer.ImportFid(scannedFMD, Constants.Formats.Fid.ANSI);
            DataResult<Fmd> conversionResult = FeatureExtraction.CreateFmdFromFid(scannedSubjectResult.Data, Constants.Formats.Fmd.ANSI);

            if (conversionResult.ResultCode == Constants.ResultCode.DP_SUCCESS)
            {
                // FMD Template creation from fid was a success
                // Pass the data to the reader for identification
                int threshold = Int32.MaxValue / 100000;
                // Asks for at most four candidates; the 0 selects the first view of the scanned
                // feature set.
                IdentifyResult result = Comparison.Identify(conversionResult.Data, 0, fmds, threshold, 4);
                if (result.ResultCode == Constants.ResultCode.DP_SUCCESS)
                {
                    // An empty candidate list means no stored template scored within the
                    // threshold, and this is reported as -1.
                    if (result.Indexes.Length == 0)
                    {
                        // Not identified
                        StaticLogger.LogDebug("Scan Result - Identity not found");
                        return -1;
                    }
                    StaticLogger.LogDebug("Scan Result - Multiple identities matched, returning first one!");
                    // Each candidate entry holds the template index first, so this returns the
                    // position in fmdCollection of the first candidate.
                    return result.Indexes[0][0];
                }
                // Failures of identification or of feature extraction come out as exceptions
                // rather than -1, so callers can tell "no match" apart from an error.
                throw new Exception(String.Format("Identification attempt invalid! - {0}", result.ResultCode));
            }
            throw new Exception(String.Format("FMD search failed - {0}", conversionResult.ResultCode.ToString()));
        }

        public void Dispose()
        {
            if(this.reader != null)
            {
                // Capture is cancelled before the reader is released.
                this.reader.CancelCapture();
                this.reader.Dispose();
            }
        }

        /// <summary>
        /// Determines if a Fingerprint reader is attached and the DP SDK can connect
        /// </summary>
        /// <returns></returns>
        public static bool ReaderAttached()
        {
            try
            {
                // Unlike the constructor, this opens no reader and turns any exception into false.
                var readers = ReaderCollection.GetReaders();
                bool detected = (readers != null && readers.Count > 0);
                if (detected)
                {
                    StaticLogger.LogDebug(String.Format("Detected {0} Fingerprint reader(s)", readers.Count));
                }
                else
                {
                    StaticLogger.LogDebug(String.Format("No Fingerprint readers were detected"));
                }
                return detected;
            }
            catch (Exception e)
            {
                StaticLogger.LogDebug(String.Format("Failed to detect Fingerprint reader(s): {0}", e.Message));
                return false;
            }
        }
    }
}
