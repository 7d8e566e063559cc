using System;
using Csla;
using ValviVik.PrireZa.Data.Util;
using Trn = ValviVik.PrireZa.Data.TRANS;

namespace ValviVik.PrireZa.BOL.Util
{
  [Serializable]
  public class TransSync : TransactionableObject<TransSync>
  {
    /// <summary>
    /// CancelEdit without a matching BeginEdit would otherwise throw when GetTrans is used on the
    /// client.
    /// </summary>
    public TransSync()
    {
      //We need to disable IEditableObject on TransSync so that it doesn't throw an exception
      //during CancelEdit if TransSync was never not put in edit mode when GetTrans was called on the client.
      DisableIEditableObject = true;
    }

    
    /// <summary>
    /// Called on the server when creating this object. Does nothing, but prevents Data Repository from trying to populate from database.
    /// </summary>
    [RunLocal]
    protected override void DataPortal_Create()
    {}

    public bool SyncBatchTrans
    {
      get { return Trn.SyncBatchTrans; }
    }

    public int GetTrans(System.DateTime transDate, ref int lBinQty, string strCribBin, ref int Quantity, Trn.Direction bDirection )
    {
      // The nullable copy exists because the data layer takes int?; a null result comes back as 0.
      int? quantity = lBinQty;
      bool returnValue = Trn.GetTrans(transDate, ref quantity, strCribBin, ref Quantity, bDirection);
      lBinQty = quantity.GetValueOrDefault();
      // The data layer's bool becomes 1 for success and 0 for failure.
      return returnValue ? 1 : 0;
    }

    public int GetStationAndTransBinQty(System.DateTime transDate, string strCribBin, ref int lTranBinQty, ref int lStationQty, int lQuantity)
    {
      int? quantity = lTranBinQty;
      int returnValue = Trn.GetStationAndTransBinQty(transDate, strCribBin, ref quantity, ref lStationQty,  lQuantity);
      // On a zero return lTranBinQty keeps the caller's value, unlike GetTrans, which always
      // overwrites it.
      if(returnValue != 0)
        lTranBinQty = quantity.GetValueOrDefault();
      return returnValue;
    }

    public int GetCurrentTrans(System.DateTime transDate, string strCribBin, ref int lTranBinQty, int lStationQty)
    {
      int? quantity = lTranBinQty;
      int returnValue = Trn.GetCurrentTrans(transDate, strCribBin, ref  quantity, lStationQty);
      if (returnValue != 0)
        lTranBinQty = quantity.GetValueOrDefault();
      return returnValue;
    }

    public int GetNextTrans(System.DateTime transDate, ref int lPrevBinQty, string strCribBin, ref int Quantity)
    {
      // PushFront is treated as the next transaction and PushBack as the previous one, as passed
      // to the data layer.
      return GetTrans(transDate, ref lPrevBinQty, strCribBin, ref Quantity, Trn.Direction.PushFront);
    }

    public int GetPrevTrans(System.DateTime transDate, ref int lNextBinQty, string strCribBin, ref int Quantity)
    {
      return GetTrans(transDate, ref lNextBinQty, strCribBin, ref Quantity, Trn.Direction.PushBack);
    }
  }
}
