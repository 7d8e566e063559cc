using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

using WelsaZa;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// One label of a printed label sheet (BINLABEL row): the employee it shows (an employee
    /// card), none for a blank label, its place on the sheet, and the run (batch) of labels it
    /// belongs to, which the label report selects (RangerBO.BinLabelBatchID).
    /// </summary>
    [Serializable()]
    [DataContract]
    public partial class BinLabel : PersistBase<BinLabel>, IObjectHelper
    {
        private Int32 _binLabelNo;
        private Int32? _uniqueLabelRun;
        private Int32? _labelSequence;
        private String _employeeID;

        /// <summary>A label showing the employee (a blank label when emp is null).</summary>
        public static BinLabel Create(EMPLOYEE emp)
        {
            BinLabel label = Create();
            label.EmployeeID = emp == null ? null : emp.Id;
            return label;
        }

        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 BinLabelNo
        {
            get { return _binLabelNo; }
        }

        [DataMember]
        public Int32? UniqueLabelRun
        {
            get { return _uniqueLabelRun; }
            set
            {
                if (_uniqueLabelRun != value)
                {
                    OnPropertyChanging("UniqueLabelRun", _uniqueLabelRun, "_uniqueLabelRun");
                    _uniqueLabelRun = value;
                    PropertyHasChanged("UniqueLabelRun");
                }
            }
        }

        [DataMember]
        public Int32? LabelSequence
        {
            get { return _labelSequence; }
            set
            {
                if (_labelSequence != value)
                {
                    OnPropertyChanging("LabelSequence", _labelSequence, "_labelSequence");
                    _labelSequence = value;
                    PropertyHasChanged("LabelSequence");
                }
            }
        }

        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging("EmployeeID", _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged("EmployeeID");
                }
            }
        }

        public override object GetPrimaryKeyValue()
        {
            return _binLabelNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_binLabelNo";
        }

        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_binLabelNo":
                        return _binLabelNo;
                    case "_uniqueLabelRun":
                        return _uniqueLabelRun;
                    case "_labelSequence":
                        return _labelSequence;
                    case "_employeeID":
                        return _employeeID;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_binLabelNo":
                        _binLabelNo = (Int32)value;
                        break;
                    case "_uniqueLabelRun":
                        _uniqueLabelRun = (Int32?)value;
                        break;
                    case "_labelSequence":
                        _labelSequence = (Int32?)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// A run of labels to print: the blank labels that skip the used places of the first sheet,
    /// then the labels added. Saving gives the run the next free number (BatchId) and writes its
    /// labels in sheet order.
    /// </summary>
    [Serializable()]
    public class BinLabelList : WORMapperBusinessListBase<BinLabel>
    {
        private int? _batchId;

        /// <summary>A run starting with blankLabels blank labels.</summary>
        public static BinLabelList Create(int blankLabels)
        {
            BinLabelList list = new BinLabelList();
            for (int i = 0; i < blankLabels; i++)
                list.Add(BinLabel.Create((EMPLOYEE)null));
            return list;
        }

        /// <summary>The run's number once saved (BINLABEL.UNIQUELABELRUN); null before.</summary>
        public int? BatchId
        {
            get { return _batchId; }
        }

        public new void Update(TransactionContext context)
        {
            if (Count > 0)
            {
                int? last = context.GetScalar<int?>("SELECT MAX(UNIQUELABELRUN) FROM BINLABEL");
                _batchId = last.GetValueOrDefault() + 1;
                for (int i = 0; i < Count; i++)
                {
                    this[i].UniqueLabelRun = _batchId;
                    this[i].LabelSequence = i + 1;
                }
            }
            base.Update(context);
        }

        protected override void DataPortal_Update()
        {
            TransactionContext.ExecuteInTransaction(WORMapperBusinessBase<BinLabel>.DatabaseKey, Update);
        }
    }
}
