/*
 * CheckList is a persistable record for one step of an item's check list, keyed by its check list
 * number. Each property wraps a private field. Each setter reports the change through
 * OnPropertyChanging and PropertyHasChanged, naming the property by a CheckListSchema constant.
 * The mapper reaches the fields by member name through the IObjectHelper indexer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// One step of the check list an item goes through in a process (receiving, receiving to inspection).
    /// </summary>
    [Serializable()]
    [DataContract]
    public partial class CheckList : PersistBase<CheckList>,
        WelsaZa.IObjectHelper
    {
        [DataMember]
        public Int32 CheckListNo
        {
            get { return _checkListNo; }
            set
            {
                // Equal values return early, so rewriting the same value raises no notification.
                // OnPropertyChanging must run before the assignment so that it receives the old
                // value.
                if (_checkListNo != value)
                {
                    OnPropertyChanging(CheckListSchema.FIELDCHECKLISTNO_PROP, _checkListNo, "_checkListNo");
                    _checkListNo = value;
                    PropertyHasChanged(CheckListSchema.FIELDCHECKLISTNO_PROP);
                }
            }
        }

        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(CheckListSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(CheckListSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        /// <summary>
        /// Nullable, so a row with no process holds null rather than 0.
        /// </summary>
        [DataMember]
        public Int32? CheckListProcess
        {
            get { return _checkListProcess; }
            set
            {
                if (_checkListProcess != value)
                {
                    OnPropertyChanging(CheckListSchema.FIELDCHECKLISTPROCESS_PROP, _checkListProcess, "_checkListProcess");
                    _checkListProcess = value;
                    PropertyHasChanged(CheckListSchema.FIELDCHECKLISTPROCESS_PROP);
                }
            }
        }

        /// <summary>
        /// Nullable like CheckListProcess, so an unsequenced step reads as null, not 0.
        /// </summary>
        [DataMember]
        public Int32? CheckListSequence
        {
            get { return _checkListSequence; }
            set
            {
                if (_checkListSequence != value)
                {
                    OnPropertyChanging(CheckListSchema.FIELDCHECKLISTSEQUENCE_PROP, _checkListSequence, "_checkListSequence");
                    _checkListSequence = value;
                    PropertyHasChanged(CheckListSchema.FIELDCHECKLISTSEQUENCE_PROP);
                }
            }
        }

        [DataMember]
        public String CheckListText
        {
            get { return _checkListText; }
            set
            {
                if (_checkListText != value)
                {
                    OnPropertyChanging(CheckListSchema.FIELDCHECKLISTTEXT_PROP, _checkListText, "_checkListText");
                    _checkListText = value;
                    PropertyHasChanged(CheckListSchema.FIELDCHECKLISTTEXT_PROP);
                }
            }
        }

        private Int32 _checkListNo;
        private String _itemNumber;
        private Int32? _checkListProcess;
        private Int32? _checkListSequence;
        private String _checkListText;

        /// <summary>
        /// The key is the CheckListNo field, returned boxed as an Int32.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _checkListNo;
        }

        /// <summary>The mapper reads and writes the persistent fields by their names.</summary>
        object WelsaZa.IObjectHelper.this[string memberName]
        {
            // Every member name, the five field names included, is passed on to
            // IObjectHelperUnknownGet rather than matched here. Reading and writing a field by
            // name therefore depends wholly on the base class.
            get { return IObjectHelperUnknownGet(memberName); }
            set { IObjectHelperUnknownSet(memberName, value); }
        }

        public CheckList()
        {
        }

        /// <summary>The process a check list belongs to (CHECKLISTPROCESS).</summary>
        public enum CheckListProcessTypes
        {
            /// <summary>
            /// The numbers are set explicitly, so reordering the members does not change the value
            /// of either one.
            /// </summary>
            Receive = 1,
            ReceiveToInspection = 2
        }
    }

    public static partial class CheckListSchema
    {
        /// <summary>
        /// These strings must match the property names exactly, because the setters pass them as
        /// the names of the changed properties.
        /// </summary>
        public const string FIELDCHECKLISTNO_PROP = "CheckListNo";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDCHECKLISTPROCESS_PROP = "CheckListProcess";
        public const string FIELDCHECKLISTSEQUENCE_PROP = "CheckListSequence";
        public const string FIELDCHECKLISTTEXT_PROP = "CheckListText";
    }
}
