/*
 * Exposes HTTP endpoints for inventory items. One action upserts an item with its primary vendor
 * and a single linked file. Another deletes an item after clearing its purchase-order rows and
 * bins. Two more add or remove an item's limit for a craft code. The query returns the item with
 * its bins, optionally filtered by crib or site. Every action fetches by key, changes the record,
 * and persists it with Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using CMRestBase;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using CMRestAPI.Models.Solvelin;
using CMRestAPI.Models.Solvelin.ResponseModels;
using CMRestAPI.Filters.Solvelin;


namespace CMRestAPI.Controllers.Solvelin
{
	[SolvelinAuthorization]
	[SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
	[RoutePrefix("api/v1")]
	public class ItemController : BaseController
	{
		#region Item actions---------------------------------------------

		[Route("solvelin/item/")]
		[SwaggerRequestExample(typeof(ItemModel), typeof(ItemModelExample))]
		[HttpPost]
		public IHttpActionResult UpdateItem(ItemModel itemModel)
		{
			// Upsert keyed on ItemNumber: an existing item is updated, otherwise a new one is
			// created with that number.
			var iitem = INVENTRY.Get(itemModel.ItemNumber);

			if (iitem == null)
			{
				iitem = INVENTRY.Create();
			}

			iitem.ItemNumber = itemModel.ItemNumber;
			iitem.Description1 = itemModel.Description1;
			iitem.Description2 = itemModel.Description2;

			// The vendor is added and made primary only when the vendor number resolves. An
			// unknown vendor leaves the current primary vendor as it is.
			var vendor = VENDOR.Get(itemModel.VendorNumber);
			if (vendor != null)
			{
				var altvendor = iitem.AddVendor(vendor);
				iitem.PrimaryVendor = altvendor;
			}
			iitem.Manufacturer = itemModel.Manufacturer;
			iitem.MfrNumber = itemModel.MfrNumber;

			iitem.ItemType = itemModel.ItemType;
			iitem.ReworkedItemNumber = itemModel.Reworkable;
			// UDFItemCode is a user-defined field, read and written through the item's string
			// indexer rather than a typed property.
			iitem["UDFItemCode"] = itemModel.ItemCode;

			// Only the first linked file is kept in sync. When both path and description are
			// given, the first entry is updated or a new one is created. If either is empty, every
			// linked file is removed; for example, path "" with description "Manual" empties the
			// list.
			if (!string.IsNullOrEmpty(itemModel.LinkedFilePath) && !string.IsNullOrEmpty(itemModel.LinkedFileDescription))
			{
				var lk = iitem.LinkedFilesList.FirstOrDefault();

				if (lk != null)
				{
					lk.Description = itemModel.LinkedFileDescription;
					lk.FileName = itemModel.LinkedFilePath;
				}
				else
				{
					lk = LinkedFiles.Create();

					lk.Description = itemModel.LinkedFileDescription;
					lk.FileName = itemModel.LinkedFilePath;

					iitem.LinkedFilesList.Add(lk);
				}
			}
			else
			{
				// Entries are removed from the front until the list is empty, because a collection
				// cannot be changed while a foreach enumerates it.
				while (iitem.LinkedFilesList.Any())
				{
					iitem.LinkedFilesList.RemoveAt(0);
				}
			}

			iitem = iitem.Save();

			return Ok();
		}

		[SolvelinAuthorization]
		[Route("solvelin/item/{itemnumber}")]
		[HttpDelete]
		public IHttpActionResult DeleteItem(String itemnumber)
		{
			var iitem = INVENTRY.Get(itemnumber);
			if (iitem != null)
			{
				if (INVENTRY.CanDeleteKey(iitem.ItemNumber))
				{
					iitem.Delete();
					iitem.Save();
				}
				else
				{
					// inventry has a bin record still, delete that first

					SQLCommandParams.Execute("Delete from PODetail where PODetail.Item = {0}", "Base", iitem.ItemNumber);
					// Purchase-order detail and pending-order rows for the item are removed with
					// direct SQL before the bins are cleared and the item is deleted.
					SQLCommandParams.Execute("Delete From PendingOrder where PendingOrder.ItemNumber = {0}", "Base", iitem.ItemNumber);

                    // Each bin is reloaded by its CribBin key to get an editable object. Its
                    // BinQuantity, Quantity and OnOrder are zeroed through reflection, and Item is
                    // cleared so the saved bin no longer refers to this item.
                    foreach (STATION sitem in iitem.BinCollection)
                    {
                        var sobj = STATION.Get(sitem.CribBin);
                        {
                            typeof(STATION).GetProperty("BinQuantity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty).SetValue(sobj, 0, null);
                            typeof(STATION).GetProperty("Quantity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty).SetValue(sobj, 0, null);
                            typeof(STATION).GetProperty("OnOrder", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty).SetValue(sobj, 0, null);
                        }
                        sobj.Item = null;
                        sobj.Save();
                    }
					iitem.Delete();
					iitem.Save();
				}
			}

			return Ok();
		}


		#endregion

		#region Item Limit actions---------------------------------------------

		[Route("solvelin/itemlimit/")]
		[HttpPost]
		public IHttpActionResult AddItemLimit(ItemLimitModel itemModel)
		{
			var iitem = INVENTRY.Get(itemModel.ItemNumber);

			if (iitem != null)
			{
				// Keeps at most one limit per item and craft-code pair: an existing limit is
				// overwritten, otherwise one is created. An unknown item returns BadRequest.
				var ilim = ITEMLIMIT.GetFirst("ItemNumber = {0} AND CraftCode = {1}", string.Empty, itemModel.ItemNumber, itemModel.CraftCode);
				if (ilim == null)
				{
					ilim = ITEMLIMIT.Create();
				}
				ilim.ItemNumber = itemModel.ItemNumber;
				ilim.CraftCode = itemModel.CraftCode;
				ilim.ItemLimit = itemModel.ItemLimit;
				ilim.ItemLimitInterval = itemModel.ItemLimitInterval;
				ilim.ItemLimitOption = itemModel.Group;
				ilim = ilim.Save();
			}
			else
			{
				return BadRequest(String.Format("Record '{0}' does not exist", itemModel.ItemNumber));
			}
			return Ok();
		}

		[Route("solvelin/itemlimit/")]
		[HttpDelete]
		public IHttpActionResult RemoveItemLimit(ItemLimitModel itemModel)
		{
			// The item's existence is not checked here, and Ok is returned whether or not a limit
			// was found.
			var ilim = ITEMLIMIT.GetFirst("ItemNumber = {0} AND CraftCode = {1}", string.Empty, itemModel.ItemNumber, itemModel.CraftCode);
			if (ilim != null)
			{
				ilim.Delete();
				ilim = ilim.Save();
			}

			return Ok();
		}

		#endregion

		#region Item queries---------------------------------------------

		[Route("solvelin/item/{itemnumber}")]
		[SwaggerResponse(200, "Item record with Bin information", typeof(ItemResponseModel))]
		[SwaggerResponse(404, "Item not found")]
		[HttpGet]
		public IHttpActionResult QueryItem(String itemnumber, string sitecode = null, int? crib = null)
		{
			if (string.IsNullOrEmpty(itemnumber))
			{
				return BadRequest("itemnumber is required");
			}

			var iitem = INVENTRY.Get(itemnumber);

			if (iitem == null)
			{
				return BadRequest(String.Format("Record '{0}' does not exist", itemnumber));
			}

			IEnumerable<STATION> stations = null;
			// The filters are checked in order. A crib above 0 wins, so crib 3 with a sitecode
			// queries only crib 3. Next comes the site's cribs, then all the item's bins sorted by
			// CribBin. A null crib fails the > 0 test. An unknown sitecode leaves stations null,
			// so Bins stays unset.
			if (crib > 0)
			{
				stations = STATION.GetReadOnlyList("ITEM = {0} AND CRIB = {1}", "CRIBBIN", itemnumber, crib);
			}
			else if (!String.IsNullOrEmpty(sitecode))
			{
				SiteProfile site = SiteProfile.Get(sitecode);
				if (site != null)
				{
					stations = STATION.GetReadOnlyList("ITEM = {0} AND CRIB IN (select crib from crib where siteid={1})", "CRIBBIN", itemnumber, site.SiteID);
				}
			}
			else
			{
				stations = iitem.BinCollection.OrderBy(x => x.CribBin);
			}

			var resp = new ItemResponseModel();
			resp.CIDNumber = iitem.ItemNumber;
			resp.Description1 = iitem.Description1;
			resp.Description2 = iitem.Description2;
			resp.Manufacturer = iitem.Manufacturer;
			resp.MfrNumber = iitem.MfrNumber;
			// A null ItemType becomes 0, and a null InactiveItem counts as active.
			resp.ItemType = iitem.ItemType ?? 0;
			resp.ItemCode = iitem["UDFItemCode"];
			resp.Reworkable = iitem.ReworkedItemNumber;
			resp.IsActive = !(iitem.InactiveItem ?? false);

			if (stations != null)
			{
				// Nullable quantities, consignment, bin type and capacity default to 0. The UDF
				// values come from the station's string indexer.
				resp.Bins = stations.Select(x => new StationResponseModel()
				{
					Crib = x.Crib,
					Bin = x.Bin,
					CustomerItemNumber = x["UDFCPN"],
					BinQuantity = x.BinQuantity ?? 0,
					Quantity = x.Quantity ?? 0,
					PackageSize = x.OverrideDefaultQty,
					MinQuantity = x.OverrideOrderPoint,
					MaxQuantity = x.Maximum,
					IsConsigned = x.Consignment ?? 0,
					IsVMI = x["UDFIsVMI"],
					ItemGroup = x["UDFItemGroup"],
					BinType = x.BinType ?? 0,
					BinCapacity = x.BinCapacity ?? 0,
					PrimaryCribBin = x.PrimaryCribBin
				}).ToList();
			}

			resp.LinkedFiles = iitem.LinkedFilesList;

			return Ok(resp);
		}

		#endregion
	}
}
