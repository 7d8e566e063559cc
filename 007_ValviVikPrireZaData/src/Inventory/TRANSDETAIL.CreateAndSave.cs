using System;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    public partial class TRANSDETAIL
    {
        /// <summary>
        /// Names the reason code property in property-changed events.
        /// </summary>
        public static readonly PropertyInfo<string> ReasonCodeField = new PropertyInfo<string>(TransDetailSchema.FIELDTRANSREASONCODE_PROP);

        /// <summary>
        /// Writes the reason code and comment of a transaction in the caller's transaction, under
        /// employeeId or else the transaction's employee. With neither reason nor comment nothing
        /// is written and null is returned.
        /// </summary>
        /// <summary>
        /// As CreateAndSave with a comment giving the time the check list of the transaction took
        /// (none when no time is given).
        /// </summary>
        public static TRANSDETAIL CreateAndSave(TransactionContext context, TRANS trans, string reasonCode, TimeSpan? checkListTime)
        {
            string comment = checkListTime.HasValue
                ? string.Format(System.Globalization.CultureInfo.InvariantCulture, "Check list time {0:hh\\:mm\\:ss}", checkListTime.Value)
                : null;
            return CreateAndSave(context, trans, reasonCode, comment, null);
        }

        public static TRANSDETAIL CreateAndSave(TransactionContext context, TRANS trans, string reasonCode, string comment = null, string employeeId = null)
        {
            if (string.IsNullOrEmpty(reasonCode) && string.IsNullOrEmpty(comment))
            {
                return null;
            }
            TRANSDETAIL d = TRANSDETAIL.Create();
            d.TransNo = trans.Transnumber;
            d.TransReasonCode = reasonCode;
            d.TransComment = TrimToFitDatabaseField(comment, TransDetailSchema.FIELDTRANSCOMMENT_PROP);
            d.TransDetailDate = trans.Transdate;
            d.TransDetailEmployeeID = string.IsNullOrEmpty(employeeId) ? trans.Employee : employeeId;
            d.Update(context);
            return d;
        }
    }
}
