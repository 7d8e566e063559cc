using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// One saved step of a report selection written by the older report scheduler: an action and
    /// its numbers (L1..L6), texts (S1..S6) and dates (DT1, DT2), whose meaning depends on the
    /// action.
    /// </summary>
    [Serializable]
    public class ActionItem
    {
        public enum AIAction
        {
            RangerData = 1,
            RangerListSelections = 2,
            RptDlgData = 3,
            ActionReport = RangerData,
            ActionCheck = RangerListSelections,
            ActionReportParams = RptDlgData
        }

        public enum AIActionType
        {
            AIRedFlagFalse = 0,
            ActionReportTypeSelected = 0,
            ActionReportSortCriteria = 1,
            ActionReportSequenceCriteria = 2,
            ActionReportAdditionalCriteria = 3,
            ActionPrintRecordCriteria = 4,
            ActionPrintDateCriteria = 5,
            ActionPrintSection = 6,
            ActionPrintWarehouse = 7,
            ActionPrintDateLabelCriteria = 9,
            ActionUserReportFilesOnly = 1,
            ActionUserReportGauge = 2
        }

        public enum AIActionChecked
        {
            AIActionChecked_False = 0,
            AIActionChecked_True = 1
        }

        public AIAction Action;
        public int L1, L2, L3, L4, L5, L6;
        public string S1, S2, S3, S4, S5, S6;
        public DateTime? DT1, DT2;

        /// <summary>
        /// Reads one item: action and L1..L6 (Int32 each), S1..S6 (length-prefixed UTF-8 strings),
        /// DT1 and DT2 (a Boolean "has value", then Int64 ticks when it has).
        /// </summary>
        internal static ActionItem Read(BinaryReader r)
        {
            ActionItem ai = new ActionItem();
            ai.Action = (AIAction)r.ReadInt32();
            ai.L1 = r.ReadInt32(); ai.L2 = r.ReadInt32(); ai.L3 = r.ReadInt32();
            ai.L4 = r.ReadInt32(); ai.L5 = r.ReadInt32(); ai.L6 = r.ReadInt32();
            ai.S1 = r.ReadString(); ai.S2 = r.ReadString(); ai.S3 = r.ReadString();
            ai.S4 = r.ReadString(); ai.S5 = r.ReadString(); ai.S6 = r.ReadString();
            ai.DT1 = r.ReadBoolean() ? new DateTime(r.ReadInt64()) : (DateTime?)null;
            ai.DT2 = r.ReadBoolean() ? new DateTime(r.ReadInt64()) : (DateTime?)null;
            return ai;
        }
    }

    /// <summary>
    /// The steps of a saved report selection, as the older scheduler stored them in BINARYIMAGE
    /// (ImageSourceType ScheduledReportFile) after a ProcessingNeeded block.
    /// </summary>
    [Serializable]
    public class ActionItems : List<ActionItem>
    {
        /// <summary>
        /// Reads an Int32 count and that many items (see ActionItem.Read) from the stream's current
        /// position.
        /// </summary>
        public void ReadStream(Stream stream)
        {
            BinaryReader r = new BinaryReader(stream, Encoding.UTF8);
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Add(ActionItem.Read(r));
            }
        }
    }

    /// <summary>
    /// The header of a scheduled-report block: what must be done before the report runs, as an
    /// Int32 count of steps, each an Int32 code and a length-prefixed UTF-8 text.
    /// </summary>
    [Serializable]
    public class ProcessingNeeded
    {
        private readonly List<KeyValuePair<int, string>> _steps = new List<KeyValuePair<int, string>>();

        public IList<KeyValuePair<int, string>> Steps
        {
            get { return _steps; }
        }

        public void ReadStream(Stream stream)
        {
            BinaryReader r = new BinaryReader(stream, Encoding.UTF8);
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                int code = r.ReadInt32();
                _steps.Add(new KeyValuePair<int, string>(code, r.ReadString()));
            }
        }
    }
}
