/*
 * Exposes HTTP endpoints that create or update, delete, adjust the quantity of, and relocate
 * STATION (bin) records. Each endpoint loads a STATION by its crib-bin key, and CreateBin can also
 * load one by the UDFvl_id location ID. The endpoint then changes fields on the record and
 * persists it with Save. Missing records give a BadRequest in ChangeQuantity and ChangeLocation,
 * while DeleteBin still answers Ok.
 */
using System.Web.Http;
using CMRestBase;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using Csla.Core;
using System;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Util;
using System.Linq;
using System.Web.Http.Controllers;
using System.IO;
using Swashbuckle.Swagger.Annotations;
using CMRestAPI.Filters.Solvelin;
using CMRestAPI.Models.Solvelin;
using Swashbuckle.Examples;

namespace CMRestAPI.Controllers.Solvelin
{
  [RoutePrefix("api/v1")]
  [SolvelinAuthorization]
  [SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
  public class BinController : BaseController
  {
    [Route("solvelin/bins/")]
    [HttpPost]
    [SwaggerRequestExample(typeof(BinModel), typeof(BinModelExample))]
    public IHttpActionResult CreateBin(BinModel binModel)
    {
      STATION station_rec = null;

      // The crib-bin key pads the crib to at least two digits, so Crib 5 and Bin "A1" become
      // "05-A1", while Crib 123 gives "123-A1".
      string binString = string.Format("{0:00}-{1}", binModel.Crib, binModel.Bin);

      if (!string.IsNullOrEmpty(binModel.locationid))
      {
        // If more than one record shares the locationid, the request is rejected, because GetFirst
        // would otherwise pick one of them. A count of zero or one goes on to the lookup.
        int count = STATION.Count("UDFvl_id = {0}", binModel.locationid);
        if (count > 1)
          return BadRequest(string.Format("Request could not be processed! {0} bins exist with locationid '{1}'", count, binModel.locationid));
        station_rec = STATION.GetFirst("UDFvl_id = {0}", string.Empty, binModel.locationid); 
      }
      // This falls back to the crib-bin key when no locationid was sent or no record has it.
      if (station_rec == null)
        station_rec = STATION.Get(binString);

      if (station_rec == null)
      {
        // A new record takes its crib from the request, and the bin and key are set from the same
        // values used to build binString.
        station_rec = STATION.Create((int)binModel.Crib);
        station_rec.Bin = binModel.Bin;
        station_rec.CribBin = binString;
      }
      else
      {
        // A bin already holding a different item is refused. A bin with an empty item, or the same
        // item, passes, so re-posting the same item updates the bin in place.
        if (!string.IsNullOrEmpty(station_rec.Item) && station_rec.Item != binModel.ItemNumber)
          return BadRequest(string.Format("Cribbin '{0}' is already assigned to item '{1}'", station_rec.CribBin, station_rec.Item));

        // When the record was found by locationid under another key, rewriting CribBin moves it to
        // the requested crib-bin.
        if (station_rec.CribBin != binString)
          station_rec.CribBin = binString;
      }

      station_rec.Item = binModel.ItemNumber;
      station_rec["UDFCPN"] = binModel.UDFCPN;
      station_rec.OverrideDefaultQty = binModel.OverrideDefaultQty;
      station_rec.OverrideOrderPoint = binModel.OverrideOrderPoint;
      station_rec.Maximum = binModel.Maximum;
      station_rec.Consignment = binModel.Consignment;
      station_rec["UDFIsVMI"] = binModel.UDFIsVMI;
      // If StopOrdering is missing from the request, it defaults to true.
      station_rec.StopOrdering = binModel.StopOrdering.GetValueOrDefault(true);
      station_rec["UDFItemGroup"] = binModel.UDFItemGroup;
      station_rec["UDFvl_id"] = binModel.locationid;
      station_rec.BinCapacity = binModel.StationBinCapacity;
      station_rec.BinType = binModel.StationBinType;
      station_rec.PrimaryCribBin = binModel.StationPrimaryCribbin;

      station_rec = station_rec.Save();

      return Ok();
    }

    [Route("solvelin/bins/{cribbin}")]
    [HttpDelete]
    public IHttpActionResult DeleteBin(string cribbin)
    {
      var station_rec = STATION.Get(cribbin);

      if (station_rec != null)
      {
        // BinQuantity and Quantity are set by reflection with IgnoreCase, and both are zeroed
        // before the record is deleted.
        var propQuantity = typeof(STATION).GetProperty("BinQuantity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.IgnoreCase);
        propQuantity.SetValue(station_rec, 0);

        var propQty = typeof(STATION).GetProperty("Quantity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.IgnoreCase);
        propQty.SetValue(station_rec, 0);

        station_rec.Item = null;

        // Delete is followed by Save, the same call the other endpoints use to persist changes. A
        // cribbin that does not exist still gets Ok.
        station_rec.Delete();
        station_rec.Save();
      }

      return Ok();
    }


    #region Change Bin Quantity
    [Route("solvelin/changequantity/")]
    [HttpPost]
    [SwaggerRequestExample(typeof(BinQuantityModel), typeof(BinQuantityModelExample))]
    public IHttpActionResult ChangeQuantity(BinQuantityModel binModel)
    {
      var station = STATION.Get(binModel.Cribbin);

      if (station != null)
      {
        // The request quantity is a delta rather than a total: a stored 10 plus a Quantity of -3
        // gives 7, and a null stored value counts as 0.
        int newQty = station.BinQuantity.GetValueOrDefault(0) + binModel.Quantity;
        var prop = typeof(STATION).GetProperty("BinQuantity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.IgnoreCase);
        prop.SetValue(station, newQty);

        // The new quantity is saved first, so ComputeOrderNeed runs on the saved record, and a
        // second Save persists the recomputed need.
        station = station.Save();

        // update 'need'
        station.ComputeOrderNeed();
        station = station.Save();
      }
      else
      {
        return BadRequest(string.Format("Record '{0}' does not exist", binModel.Cribbin));
      }

      return Ok();
    }
    #endregion
    #region Change Bin Location
    [Route("solvelin/changelocation/")]
    [HttpPost]
    [SwaggerRequestExample(typeof(BinChangeModel), typeof(BinChangeModelExample))]
    public IHttpActionResult ChangeLocation(BinChangeModel binModel)
    {
      var station = STATION.Get(binModel.CurrentCribbin);

      if (station != null)
      {
        // Only the key is rewritten here, and the code does not check whether NewLocation is
        // already used by another record.
        station.CribBin = binModel.NewLocation;
        station = station.Save();
      }
      else
      {
        return BadRequest(string.Format("Record '{0}' does not exist", binModel.CurrentCribbin));
      }

      return Ok();
    }
    #endregion
  }
}
