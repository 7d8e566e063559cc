/*
 * Holds one telegram as seven text fields on a CSLA TransactionableObject base: action, person,
 * crib bin, quantity, bin quantity, batch ID and instructions. Every property reads and writes
 * through GetProperty and SetProperty on its registered PropertyInfo, so the base class holds each
 * value. The class adds no rules, validation or data access of its own.
 */
using System;
using Csla;
using Csla.Server;
using Csla.Validation;
using System.Xml.Serialization;
using ValviVik.PrireZa.Util;
using WelsaZa;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.ATR
{
  public class CMAXTelegram : TransactionableObject<CMAXTelegram>
  {
    /// <summary>
    /// Each PropertyInfo is registered once per type in a static field, and its name string matches
    /// the property it backs.
    /// </summary>
    private static PropertyInfo<string> ActionProperty = RegisterProperty<string>(new PropertyInfo<string>("Action"));
    public string Action
    {
      get { return GetProperty<string>(ActionProperty); }
      set { SetProperty<string>(ActionProperty, value); }
    }

    private static PropertyInfo<string> PersonProperty = RegisterProperty<string>(new PropertyInfo<string>("Person"));
    public string Person
    {
      get { return GetProperty<string>(PersonProperty); }
      set { SetProperty<string>(PersonProperty, value); }
    }

    private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
    public string CribBin
    {
      get { return GetProperty<string>(CribBinProperty); }
      set { SetProperty<string>(CribBinProperty, value); }
    }

    /// <summary>
    /// Quantity and BinQuantity are kept as strings, so this class does no numeric parsing or range
    /// checks on them.
    /// </summary>
    private static PropertyInfo<string> QuantityProperty = RegisterProperty<string>(new PropertyInfo<string>("Quantity"));
    public string Quantity
    {
      get { return GetProperty<string>(QuantityProperty); }
      set { SetProperty<string>(QuantityProperty, value); }
    }

    private static PropertyInfo<string> BinQuantityProperty = RegisterProperty<string>(new PropertyInfo<string>("BinQuantity"));
    public string BinQuantity
    {
      get { return GetProperty<string>(BinQuantityProperty); }
      set { SetProperty<string>(BinQuantityProperty, value); }
    }

    private static PropertyInfo<string> BatchIDProperty = RegisterProperty<string>(new PropertyInfo<string>("BatchID"));
    public string BatchID
    {
      get { return GetProperty<string>(BatchIDProperty); }
      set { SetProperty<string>(BatchIDProperty, value); }
    }

    private static PropertyInfo<string> InstructionsProperty = RegisterProperty<string>(new PropertyInfo<string>("Instructions"));
    public string Instructions
    {
      get { return GetProperty<string>(InstructionsProperty); }
      set { SetProperty<string>(InstructionsProperty, value); }
    }
  }
}
