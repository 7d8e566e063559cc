/*
 * Typed CSLA root list of ATRTransaction entries; the internal Create gives an empty list for a
 * new set.
 */
using System;
using Csla;
using Csla.Server;
using Csla.Validation;
using System.Xml.Serialization;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.ATR
{
  [Serializable()]
  public class ATRTransactionList : Csla.WORMapper.ManagedRootList<ATRTransaction>
  {
    internal static ATRTransactionList Create()
    {
      return new ATRTransactionList();
    }
  }
}
