/*
 * Holds one pending serial ID row and writes it inside a caller-supplied transaction. The row has
 * a serial ID, a target crib-bin, an item number and an optional status reason code. Update acts
 * only on new rows and runs three steps in order. It first reassigns the bin's item if it differs,
 * then saves a new ItemSerial, then saves a status setter placing that serial in the bin with
 * status New. All three writes receive the same TransactionContext. The validation rules require a
 * unique serial ID, an existing bin and an existing reason code, and a non-empty ID and bin.
 */
using System;

using Csla;
using Csla.Core;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// This object object is used in multiple record creation.
    /// </summary>
    [Serializable]
    public class NewSerialId : TransactionableObject<NewSerialId>
    {
        #region Consructors

        /// <summary>
        /// Constructor    
        /// </summary>
        protected NewSerialId()
        {
            this.DisableIEditableObject = true;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Gets and sets the value for SerialId property
        /// </summary>
        public string SerialId
        {
            get { return GetProperty(SerialIdProperty); }
            set { SetProperty(SerialIdProperty, value); }
        }

        /// <summary>
        /// Gets and sets the value for CribBin property
        /// </summary>
        public string CribBin
        {
            get { return GetProperty(CribBinProperty); }
            set { SetProperty(CribBinProperty, value); }
        }

        /// <summary>
        /// Gets and sets the value for ItemNumber property
        /// </summary>
        public string ItemNumber
        {
            get { return GetProperty(ItemNumberProperty); }
            set { SetProperty(ItemNumberProperty, value); }
        }

        /// <summary>
        /// Gets and sets the value for StatusReasonCode property
        /// </summary>
        public string StatusReasonCode
        {
            get { return GetProperty(StatusReasonCodeProperty); }
            set { SetProperty(StatusReasonCodeProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enables saving of serial id or any future updates.
        /// </summary>
        /// <param name="transaction">Parameter used for saving.</param>
        public override void Update(TransactionContext transaction)
        {
            // Rows that are not new are left untouched; this object has no update or delete path
            // for existing serials.
            if (IsNew)
            {
                // The bin must carry this item before a serial can be placed there. The static
                // string.Equals also treats a bin with no item as different.
                var queryforStation = STATION.Get(CribBin);
                if (!string.Equals(queryforStation.Item, ItemNumber))
                {
                    // If the bin's item cannot be changed, the exception stops Update before any
                    // ItemSerial is written.
                    if (!queryforStation.CanChangeItemNumber(false))
                        throw new InvalidOperationException(string.Format("Cannot change item number for bin {0}", queryforStation.CribBin));
                    queryforStation.Item = ItemNumber;
                    queryforStation.Update(transaction);
                }

                var newSid = ItemSerial.Create();
                newSid.SerialID = SerialId;
                newSid.ItemNumber = ItemNumber;
                // DateInService and StatusDate share one timestamp.
                newSid.DateInService = newSid.StatusDate = DateTimeHelper.Now;
                newSid.Status = 0;
                newSid.Update(transaction);
                // The status setter is built and saved only after the ItemSerial row has been
                // written in the same transaction. It carries GaugeStatuses.New and the target
                // crib-bin.
                newSid.StatusSetter = StatusSetter.Create(newSid.SerialID, GaugeStatuses.New, CribBin);
                // A null or empty reason code leaves the setter's own reason code as it is.
                if (!string.IsNullOrEmpty(StatusReasonCode))
                {
                    newSid.StatusSetter.StatusReasonCode = StatusReasonCode;
                }
                ((ISimpleTransaction)newSid.StatusSetter).Update(transaction);
            }
        }

        /// <summary>
        /// Checks ValidationRules
        /// </summary>
        public void CheckRules()
        {
            // This is a public entry point that reruns every rule registered in AddBusinessRules.
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Business Rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // SerialId must not already exist as an ItemSerial name and must be non-empty. CribBin
            // must be a non-empty existing STATION key. StatusReasonCode must be an existing
            // StatusReasonCode key.
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.UniqueName<ItemSerial>, SerialIdProperty);
            ValidationRules.AddRule(WORMapperBusinessBase<STATION>.KeyValueExists, CribBinProperty);
            ValidationRules.AddRule<NewSerialId>(Csla.Validation.CommonRules.StringRequired, SerialIdProperty);
            ValidationRules.AddRule<NewSerialId>(Csla.Validation.CommonRules.StringRequired, CribBinProperty);
            ValidationRules.AddRule(WORMapperBusinessBase<ValviVik.PrireZa.Data.StatusReasonCode>.KeyValueExists, StatusReasonCodeProperty);
        }

        #endregion 

        #region Property Infos

        private static PropertyInfo<string> SerialIdProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialId"));
        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
        private static PropertyInfo<string> StatusReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusReasonCode"));

        #endregion

    }
}
