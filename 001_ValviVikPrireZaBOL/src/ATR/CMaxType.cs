/*
 * Pairs transaction records with actions and orders them. CMAXTypeToAction is a fixed table of ten
 * rows, each linking a type description to an action name, a sign and a direction; several
 * descriptions share one action, such as ISSRT and ISSUE. CMAXTransaction copies a TRANS record
 * together with its matched row and derives the bin quantity before that record. SortQueue orders
 * these entries with outgoing ones first.
 */
using System;
using System.Collections.Generic;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.ATR
{
  internal class CMAXTypeToAction
  {
    public string TypeDescription;
    public string CMaxAction;
    /// <summary>
    /// Multiplier on the quantity when the constructor works out the bin quantity before the
    /// record.
    /// </summary>
    public int nSign;
    public bool bOut; // true if OUT, false if IN
    /// <summary>
    /// Private, so only the static g_TypeToAction table creates rows.
    /// </summary>
    private CMAXTypeToAction(string typeDescription, string action, int sign, bool isOut) { TypeDescription = typeDescription; CMaxAction = action; nSign = sign; bOut = isOut; }

    internal static CMAXTypeToAction[] g_TypeToAction = new CMAXTypeToAction[]
    {
      new CMAXTypeToAction("ISSUE", "ISSUE", 1, true),      // consistent 1 qty per transaction by "rule"
      new CMAXTypeToAction("ISSRT", "ISSUE", 1, true),      // consistent 1 qty per transaction promised
      new CMAXTypeToAction("RETN", "RETURN", 1, false),           
      new CMAXTypeToAction("RECVE", "RECEIVE", -1, false),
      new CMAXTypeToAction("RWRET", "RECEIVE", -1, false),  // Added for Prireza7
      new CMAXTypeToAction("TRIN", "TRIN", 1, false),
      new CMAXTypeToAction("TRIX", "TRIN", 1, false),      
      new CMAXTypeToAction("TROUT", "TROUT", 1, true),
      new CMAXTypeToAction("TROX", "TROUT", 1, true),
      new CMAXTypeToAction("CANCL", "CANCL", 1, false)
    };
  }
  internal class CMAXTransaction
  {
    public int m_transnumber;
    public DateTime m_Transdate;
    public string m_IssuedTo;
    public string m_employee;
    public string m_SerialId;
    public string m_ItemNumber;
    public string m_CribBin;
    public string m_TypeDescription;
    public int m_binqty;
    public int m_OriginalBinQuantity;
    public int m_Quantity;
    public int m_BatchId;
    // the quantity of each record consolidated into this entry, by transnumber
    public Dictionary<int, int> m_Shares = new Dictionary<int, int>();
    
    public CMAXTypeToAction m_pAction;
    public string m_Action; // redundant, but will make sending it easier

    /// <summary>
    /// Transdate must have a value, because .Value throws when it is null; a null Binqty, Quantity
    /// or BatchId becomes 0. Example: an ISSUE row with Binqty 10 and Quantity 2 gives
    /// m_OriginalBinQuantity 12, and a RECVE row gives 8.
    /// </summary>
    internal CMAXTransaction(TRANS r, CMAXTypeToAction action)
    {
      m_transnumber = r.Transnumber;
      m_Transdate = r.Transdate.Value;
      m_IssuedTo = r.IssuedTo;
      m_employee = r.Employee;
      m_SerialId = r.SerialID;
      m_ItemNumber = r.Item;
      m_CribBin = r.CribBin;
      m_TypeDescription = r.TypeDescription;
      m_binqty = r.Binqty.GetValueOrDefault(0);
      m_Quantity = r.Quantity.GetValueOrDefault(0);
      m_BatchId = r.BatchId.GetValueOrDefault(0);
      // m_Shares starts with this record's own quantity under its own transnumber.
      m_Shares[m_transnumber] = m_Quantity;
      m_pAction = action;
      m_Action = action.CMaxAction;
      // and the quantity before this trans was written
      m_OriginalBinQuantity = m_binqty + (m_Quantity*action.nSign);     
    }

    /// <summary>
    /// Comparison for sorting: OUT entries come before IN entries, and within one direction lower
    /// transnumbers come first. For example, IN 5, OUT 9, OUT 7 sorts to OUT 7, OUT 9, IN 5.
    /// </summary>
    static internal int SortQueue(CMAXTransaction a, CMAXTransaction b)
    {
      if (a.m_pAction.bOut == b.m_pAction.bOut)
      {
        if (a.m_transnumber < b.m_transnumber)
          return -1;
        else if (a.m_transnumber > b.m_transnumber)
          return 1;
        else
          return 0;
      }
      else
        return (a.m_pAction.bOut) ? -1 : 1;
    }

  }
}
