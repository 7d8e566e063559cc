using System;
using System.Security;
using Csla;
using ValviVik.PrireZa.Data.Util;
using TrnC = ValviVik.PrireZa.BOL.Util.TransportClient;

namespace ValviVik.PrireZa.BOL.Util
{
  /// <summary>
  /// TransportClientManagerList is a collection of Transport Clients. 
  /// </summary>
  [Serializable()]
  public class TransportClients : BusinessListBase<TransportClients, TransportClient>
  {
    #region Business Methods

    /// <summary>
    /// Returns a TransportClient with the matched ID. If none is found, null is returned.
    /// </summary>
    /// <param name="id">The id to find.</param>
    /// <returns>The matched TransportClient, or NULL if not found.</returns>
    public TransportClient GetTransportClientById(int id)
    {
      // Linear scan returning the first match; ids are the Protocols values, so at most one client
      // should match.
      foreach (TransportClient client in this)
      {
        if(client.Id == id)
          return client;
      }
      return null;
    }

    /// <summary>
    /// Returns a TransportClient with the matched PotocolName (Case Insensitive). If none is found, null is returned.
    /// </summary>
    /// <param name="name">A string</param>
    /// <returns>The matched TransportClient, or NULL if not found.</returns>
    public TransportClient GetTransportClientByName(string name)
    {
      foreach (TransportClient client in this)
      {
        // ProtocolName must not be null or this throws; a null name argument simply never matches.
        if (client.ProtocolName.Equals(name, StringComparison.InvariantCultureIgnoreCase))
          return client;
      }
      return null;
    }
    #endregion

    #region Authorization Rules

    /// <summary>
    /// Adding and deleting are refused because the set of clients is fixed by TransportClientList.
    /// </summary>
    public static bool CanAddObject()
    {
      return false;
    }

    public static bool CanGetObject()
    {
      return true;
    }

    public static bool CanDeleteObject()
    {
      return false;
    }

    public static bool CanEditObject()
    {
      return true;
    }
    #endregion

    #region Factory Methods

    /// <summary>
    /// Retrieves the TransportClients Collection
    /// </summary>
    /// <returns></returns>
    public static TransportClients GetTransportClients()
    {
      // Builds one child per entry of the cached TransportClientList, so a stale cache yields a
      // stale set of clients.
      return DataPortal.Fetch<TransportClients>(new Criteria());
    }
    #endregion

    #region Constructors

    private TransportClients()
    {
      // Together with AddNewCore and RemoveItem this keeps the collection size fixed at the
      // protocol list.
      AllowNew = false;
    }
    #endregion    
    
    /// <summary>
    /// Updates/adds/deletes the list
    /// </summary>
    public override TransportClients Save()
    {
      if (!CanEditObject())
        throw new System.Security.SecurityException("User not authorized to save TransportClients");

      // The cache is cleared only after base.Save returns, so a failed save leaves the old cache
      // in place.
      TransportClients transportClients = base.Save();

      TransportClientList.InvalidateCache();

      return transportClients;
    }

    protected override void  DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e)
    {
      // On a remote data portal the server holds its own static cache; this clears that copy as
      // well as the client's.
      if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Server)
      {
        TransportClientList.InvalidateCache();
      }
    }
    #region Data Access

    private void DataPortal_Fetch(Criteria criteria)
    {
      RaiseListChangedEvents = false;
      foreach (TransportClientList.NameValuePair value in TransportClientList.GetList())
        Add(TransportClient.GetTransportClient(value));

      RaiseListChangedEvents = true;
    }

    protected override void DataPortal_Update()
    {
      RaiseListChangedEvents = false;

      //Since we delete all BusinessBase children at once, we need to clear the DeletedList
      //before issuing the Update to the children. Otherwise, we will attempt to deleted non-existing
      //children before we insert new children.
      this.DeletedList.Clear();

      // New items are skipped and only existing, changed clients are written.
      foreach (var item in this)
      {
        if (!item.IsNew && item.IsDirty)
          item.Update();
      }

      RaiseListChangedEvents = true;
    }

    protected override object AddNewCore()
    {
      throw new NotSupportedException("Adding a new TransportClient is not allowed.");
    }

    /// <summary>
    /// Blocking removal also keeps DeletedList empty in normal use.
    /// </summary>
    protected override void RemoveItem(int index)
    {
      throw new NotSupportedException("Removing a supported TransportClient is not allowed.");
    }
    #endregion

    [Serializable]
    private class Criteria
    { }
  }
}
