/*
 * Holds the settings for one kit transfer as a serializable CSLA object derived from
 * TransactionableObject: a transfer batch id, the kit's item number and serial id, a transfer
 * option, and three flags. The three Create overloads start from the parameterless Create and copy
 * the batch id, item number and serial id from a KitManager.KitAssembler, KitBOM or
 * KitDisassembler record. None of the overloads touches TransferOption or the flags, so the caller
 * sets those afterwards.
 */
using System;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class AutoAssembler : TransactionableObject<AutoAssembler>
    {
        /// <summary>
        /// Maps the source's ItemNumber and SerialID onto KitItemNumber and KitSerialId; the
        /// KitDisassembler overload below uses the same field names.
        /// </summary>
        public static AutoAssembler Create(KitManager.KitAssembler source)
        {
            var kit = AutoAssembler.Create();
            kit.TransferBatchId = source.TransferBatchId;
            kit.KitItemNumber = source.ItemNumber;
            kit.KitSerialId = source.SerialID;
            return kit;
        }

        /// <summary>
        /// KitBOM names its fields KitItemNumber and KitSerialId, but they fill the same two
        /// properties as the other overloads.
        /// </summary>
        public static AutoAssembler Create(KitManager.KitBOM source)
        {
            var kit = AutoAssembler.Create();
            kit.TransferBatchId = source.TransferBatchId;
            kit.KitItemNumber = source.KitItemNumber;
            kit.KitSerialId = source.KitSerialId;
            return kit;
        }

        public static AutoAssembler Create(KitManager.KitDisassembler source)
        {
            var kit = AutoAssembler.Create();
            kit.TransferBatchId = source.TransferBatchId;
            kit.KitItemNumber = source.ItemNumber;
            kit.KitSerialId = source.SerialID;
            return kit;
        }


        /// <summary>
        /// Each value is kept in CSLA's field manager under a registered PropertyInfo, so it is
        /// read and written only through GetProperty and SetProperty, never through a backing
        /// field.
        /// </summary>
        private static PropertyInfo<int> TransferOptionProperty = RegisterProperty<int>(new PropertyInfo<int>("TransferOption"));
        public int TransferOption
        {
            get { return GetProperty(TransferOptionProperty); }
            set { SetProperty(TransferOptionProperty, value); }
        }

        /// <summary>
        /// Not set by any Create overload, so it keeps whatever the parameterless Create gave it
        /// until the caller assigns it.
        /// </summary>
        private static PropertyInfo<bool> AutoSelectSerialIdProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AutoSelectSerialId"));
        public bool AutoSelectSerialId
        {
            get { return GetProperty(AutoSelectSerialIdProperty); }
            set { SetProperty(AutoSelectSerialIdProperty, value); }
        }

        private static PropertyInfo<bool> PrintTransferReportProperty = RegisterProperty<bool>(new PropertyInfo<bool>("PrintTransferReport"));
        public bool PrintTransferReport
        {
            get { return GetProperty(PrintTransferReportProperty); }
            set { SetProperty(PrintTransferReportProperty, value); }
        }

        private static PropertyInfo<bool> PrintTransactionReportProperty = RegisterProperty<bool>(new PropertyInfo<bool>("PrintTransactionReport"));
        public bool PrintTransactionReport
        {
            get { return GetProperty(PrintTransactionReportProperty); }
            set { SetProperty(PrintTransactionReportProperty, value); }
        }

        /// <summary>
        /// Copied from the source record by each Create overload, so the object stays linked to the
        /// batch the source belongs to.
        /// </summary>
        private static PropertyInfo<int> TransferBatchIdProperty = RegisterProperty<int>(new PropertyInfo<int>("TransferBatchId"));

        public int TransferBatchId
        {
            get { return GetProperty(TransferBatchIdProperty); }
            set { SetProperty(TransferBatchIdProperty, value); }
        }

        private static PropertyInfo<string> KitItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("KitItemNumber"));

        public string KitItemNumber
        {
            get { return GetProperty(KitItemNumberProperty); }
            set { SetProperty(KitItemNumberProperty, value); }
        }



        private static PropertyInfo<string> KitSerialIdProperty = RegisterProperty<string>(new PropertyInfo<string>("KitSerialId"));

        public string KitSerialId
        {
            get { return GetProperty(KitSerialIdProperty); }
            set { SetProperty(KitSerialIdProperty, value); }
        }
    }
}
