using System;
using System.Collections.Generic;
using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.Util
{
  /// <summary>
  /// TransportClientList is a NameValuePair List
  /// </summary>
  [Serializable()]
  public class TransportClientList : Csla.NameValueListBase<int, string>
  {
    private TransportClientList() 
    {}
    
    /// <summary>
    /// Process-wide cache shared by every caller; filled on first GetList and cleared only by
    /// InvalidateCache.
    /// </summary>
    private static TransportClientList _list;

    /// <summary>
    /// Returns the default transport client which is the first in the list.
    /// </summary>
    /// <returns></returns>
    public static int DefaultTransportClient()
    {
      // Relies on the fetch order, so the default is whichever protocol is added first in
      // DataPortal_Fetch.
      TransportClientList transportClientList = GetList();
      if (transportClientList.Count > 0)
        return transportClientList.Items[0].Key;
      else
        throw new NullReferenceException("No TransportClients available; default TransportClient can not be returned");
    }


    /// <summary>
    /// Returns the list of TransportClients
    /// </summary>
    /// <returns></returns>
    public static TransportClientList GetList()
    {
      // The null check and assignment are not locked, so two threads can both fetch; each gets a
      // complete list and the last one is kept.
      if (_list == null)
      {
        _list = Csla.DataPortal.Fetch<TransportClientList>(
          new Criteria(typeof(TransportClientList)));
      }
      return _list;
    }

    /// <summary>
    /// Call to invalidate TransportClient and drop the current list if it exists
    /// </summary>
    public static void InvalidateCache()
    {
      // The next GetList call refetches, so callers holding the old list keep the stale instance.
      _list = null;
    }

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="criteria">A criteria object describing the item to retrieve.</param>
    [Csla.RunLocalAttribute]
    protected override void DataPortal_Fetch(object criteria)
    {
      // Events are suppressed while filling so bound controls see one finished list rather than
      // six separate adds.
      RaiseListChangedEvents = false;

      IsReadOnly = false;

      // Mail and SFTP use fixed display names, while the other four take the upper-cased
      // TransportScheme name, e.g. "FTP".
      Add(new NameValuePair((int)TransportClient.Protocols.SMTPSentinel, "SMTP"));
      Add(new NameValuePair((int)TransportClient.Protocols.ftp, TransportScheme.ftp.ToString().ToUpperInvariant()));
      Add(new NameValuePair((int)TransportClient.Protocols.http, TransportScheme.http.ToString().ToUpperInvariant()));
      Add(new NameValuePair((int)TransportClient.Protocols.https, TransportScheme.https.ToString().ToUpperInvariant()));
      Add(new NameValuePair((int)TransportClient.Protocols.file, TransportScheme.file.ToString().ToUpperInvariant()));
      Add(new NameValuePair((int)TransportClient.Protocols.SFTPSentinel, "SFTP"));

      // The list is sealed after filling; any Add outside this method will throw.
      IsReadOnly = true;

      RaiseListChangedEvents = true;
    }
  }
}
