/*
 * Places a serial-tracked item into a given crib bin inside a caller's transaction. Create builds
 * the object through the data portal and stores the serial id and bin. Update, run with a
 * transaction context, loads the ItemSerial and sets its bin, an in-possession status and the
 * current time. It then records that change in the status history for the current user, saves the
 * serial and deletes the CHECKOUT rows matching the serial id.
 */
using System;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using Csla.Data;

namespace ValviVik.PrireZa.BOL.Util
{
	[Serializable()]
	public class ForceSerialIDCribBin : TransactionableObject<ForceSerialIDCribBin>
	{
		#region Properties

        private static PropertyInfo<string> SerialIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialID"));
        public string SerialID
        {
            get { return GetProperty(SerialIDProperty); }
            set { SetProperty(SerialIDProperty, value); }
        }

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        public string CribBin
        {
            get { return GetProperty(CribBinProperty); }
            set { SetProperty(CribBinProperty, value); }
        }

		#endregion

		#region Constructors

		protected ForceSerialIDCribBin()
		{
		}

		public static ForceSerialIDCribBin Create(string serialID, string cribBin)
		{
			var forceSerialIDCribBin = DataPortal.Create<ForceSerialIDCribBin>();
			forceSerialIDCribBin.SerialID = serialID;
			forceSerialIDCribBin.CribBin = cribBin;
			return forceSerialIDCribBin;
		}

		#endregion

		#region CRUD
		public override void Update(TransactionContext transaction)
		{
            var ser = transaction.GetObject<ItemSerial>(SerialID);
            ser.CribBin = CribBin;
            ser.Status = (int?)SerialStatus.InPossession;
            ser.StatusDate = Csla.WORMapper.Util.DateTimeHelper.Now;
            // Uses the StatusDate just assigned, so the history entry carries the same time as the
            // serial's status.
            SerialItemManager.RecordStatusHistory(ser.SerialID, (int)SerialStatus.InPossession, EMPLOYEE.GetCurrentUserId(), ser.StatusDate.Value, string.Empty, string.Empty, ser.CribBin, string.Empty);
            ser.Update(transaction);
			// Runs after the serial is saved and on the same transaction, so both changes share
			// one commit.
			CHECKOUT.Delete(transaction, "SERIALID={0}", SerialID);
		}

		#endregion
    }
}
