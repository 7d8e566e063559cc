/*
 * Shapes the data sent back to Solvelin: employee security, items with their bins and files,
 * purchase orders and transactions. Most values are plain non-nullable fields, while purchase
 * orders and linked files are returned as data-layer entities.
 */
using System;
using System.Collections.Generic;
using ValviVik.PrireZa.Data;

namespace CMRestAPI.Models.Solvelin.ResponseModels
{
    /// <summary>An employee's security: first primary security group, site and the inactive flag.</summary>
    public class EmployeeSecurityGrpResponseModel
    {
        public string EmployeeID { get; set; }
        /// <summary>
        /// This field is not nullable, so an employee without a group would read as 0.
        /// </summary>
        public int SecurityGrpNo { get; set; }
        public string EmployeeSiteID { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>An item with its bins and linked files.</summary>
    public class ItemResponseModel
    {
        public string CIDNumber { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Manufacturer { get; set; }
        public string MfrNumber { get; set; }
        public short ItemType { get; set; }
        public string ItemCode { get; set; }
        public string Reworkable { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// This list has no initializer, so it stays null unless the code filling the model sets
        /// it.
        /// </summary>
        public List<StationResponseModel> Bins { get; set; }
        /// <summary>
        /// These are data-layer LinkedFiles entities returned as they are, not a separate response
        /// model.
        /// </summary>
        public IList<LinkedFiles> LinkedFiles { get; set; }
    }

    /// <summary>One bin of an item.</summary>
    public class StationResponseModel
    {
        public short Crib { get; set; }
        public string Bin { get; set; }
        public string CustomerItemNumber { get; set; }
        public int BinQuantity { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Package size and the minimum and maximum quantities are nullable, unlike the bin
        /// quantities, so a missing value shows as null.
        /// </summary>
        public int? PackageSize { get; set; }
        public int? MinQuantity { get; set; }
        public int? MaxQuantity { get; set; }
        /// <summary>
        /// Consignment is carried as an int rather than a bool.
        /// </summary>
        public int IsConsigned { get; set; }
        public string IsVMI { get; set; }
        public string ItemGroup { get; set; }
        public int BinType { get; set; }
        public int BinCapacity { get; set; }
        public string PrimaryCribBin { get; set; }
    }

    /// <summary>A purchase order and its lines.</summary>
    public class POResponseModel
    {
        /// <summary>
        /// The order and its lines are the data-layer PO and PODETAIL entities, so their serialized
        /// shape follows those types.
        /// </summary>
        public PO POData { get; set; }
        public IList<PODETAIL> POLines { get; set; }
    }

    /// <summary>A transaction as Solvelin reads it: cost centers with names, item, bin, reason.</summary>
    public class TransactionResponseModel
    {
        public DateTime ExportDate { get; set; }
        public int TransNumber { get; set; }
        /// <summary>
        /// Each cost center id (CostCenter1 to CostCenter4) comes with its name in the field that
        /// follows it.
        /// </summary>
        public string CostCenter1 { get; set; }
        public string CostCenter1Name { get; set; }
        public string CostCenter2 { get; set; }
        public string CostCenter2Name { get; set; }
        public string CostCenter3 { get; set; }
        public string CostCenter3Name { get; set; }
        public string CostCenter4 { get; set; }
        public string CostCenter4Name { get; set; }
        public string CIPNumber { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Crib is an int here, while StationResponseModel holds it as a short.
        /// </summary>
        public int Crib { get; set; }
        public string Bin { get; set; }
        public DateTime TransDate { get; set; }
        public string Type { get; set; }
        public string ReasonCode { get; set; }
        public string SerialID { get; set; }
        public string LocationID { get; set; }
    }
}
