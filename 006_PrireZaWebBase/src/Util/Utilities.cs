/*
 * Loads import data in two stages. The first stage covers the Import*Data methods,
 * CreateMachineItemRecord and ImportSalesItem. They turn DataTable rows, or the Item elements of
 * Helper.XmlHelper.xmlfile, into pending rows tagged with a job and status 0, and pass each row to
 * CreatePendingRecord. In the second stage, CreatePrireZaRecord parses a separate XML payload into
 * live business objects. When the command is "Import" it saves the valid ones and marks the
 * pending row with the same id and job as Success; any other command only validates. Every path
 * reports through one dictionary that maps a record id to either broken-rule descriptions or a
 * "Valid" marker. Stations also get extra handling of Crib and PrimaryCribbin rules, which can
 * create a Crib during import.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using System.Xml.Linq;
using System.Web.Mvc;
using System.Data;
using PrireZa.Web.Base.Util.Helper;
using System.Xml.XPath;
using PrireZa.ImportManager.Data;
using PrireZa.ImportManager.Data.Util;

namespace PrireZa.Web.Base.Util
{
    public class Utilities
    {
        #region Import
        /// <summary>
        /// Stages pending rows for one object type by choosing the matching Import*Data method. The
        /// same eight type strings are used later by CreatePrireZaRecord, so a staged kind can be
        /// promoted with the same name. An ObjectType that matches no case stages nothing and
        /// raises no error.
        /// </summary>
        public static void ImportPendingData(string ObjectType,string SiteID, int JobID)
        {
            // dt is never assigned here, so every branch below is called with null and takes its
            // XML branch, reading the already loaded Helper.XmlHelper.xmlfile rather than a table.
            System.Data.DataTable dt = null;
            switch (ObjectType)
            {
                
                case "pEmployee":
                    ImportEmployeeData(SiteID,JobID,dt);
                    break;
                case "pStation":
                    ImportStationData(SiteID,JobID, dt);
                    break;
                case "pUser1":
                    ImportUser1Data(SiteID,JobID, dt);
                    break;
                case "pUser2":
                    ImportUser2Data(SiteID,JobID, dt);
                    break;
                case "pUser3":
                    ImportUser3Data(SiteID,JobID, dt);
                    break;
                case "pUser4":
                    ImportUser4Data(SiteID,JobID, dt);
                    break;
                case "pUser5":
                    ImportUser5Data(SiteID,JobID, dt);
                    break;
                case "pUser6":
                    ImportUser6Data(SiteID,JobID, dt);
                    break;
            }
        }


        /// <summary>
        /// Builds one pEmployee per source record and stages each with status 0 and the given job.
        /// The source is the DataTable when dt is given, otherwise the shared XML document. SiteID
        /// is stamped onto every row, whatever the source holds.
        /// </summary>
        public static void ImportEmployeeData(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList Pe = null;
            if (dt != null)
            {
                // Columns are read by exact name. A column missing from the table makes Field
                // throw, and a DBNull cell becomes null rather than an empty string. Name joins
                // LastName and FirstName with a comma and no space: "Doe" and "Jane" give
                // "Doe,Jane".
                Pe = (from x in dt.AsEnumerable()
                      select new pEmployee
                      {
                          EmpId = x.Field<string>("EmployeeID"),
                          LastName = x.Field<string>("LastName"),
                          FirstName = x.Field<string>("FirstName"),
                          Name = string.Format("{0},{1}", x.Field<string>("LastName"), x.Field<string>("FirstName")),              
                          User1 = x.Field<string>("User1"),
                          User2 = x.Field<string>("User2"),
                          User3 = x.Field<string>("User3"),
                          User4 = x.Field<string>("User4"),
                          User5 = x.Field<string>("User5"),
                          User6 = x.Field<string>("User6"),
                          EmployeePassword = x.Field<string>("Password"),
                          EmployeeLocalID = x.Field<string>("LocalID"),
                          EmployeeSiteID = SiteID,
                          PendingRecStatusNo = 0,
                          JobID = JobId
                          
                      }).ToList();
            }
            else
            {
                // Descendants matches Item elements at any depth in the document. Each attribute
                // is read with Attributes(...).FirstOrDefault() so that a missing attribute casts
                // to null and then falls back to an empty string.
                Pe = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                      select new pEmployee
                      {
                          // EmployeeID is the one field read through Attribute(...).Value
                          // directly. An Item without it throws NullReferenceException while the
                          // list is built, before any row is staged. Name is built from the raw
                          // casts without the empty fallback; string.Format prints null as
                          // nothing, so an Item with neither name attribute gets ",".
                          EmpId = x.Attribute("EmployeeID").Value,
                          LastName=(string)x.Attributes("LastName").FirstOrDefault() ?? string.Empty,
                          FirstName = (string)x.Attributes("FirstName").FirstOrDefault() ?? string.Empty,
                          Name = string.Format("{0},{1}", (string)x.Attributes("LastName").FirstOrDefault(), (string)x.Attributes("FirstName").FirstOrDefault()),   
                          User1 = (string)x.Attributes("User1").FirstOrDefault() ?? string.Empty,
                          User2 = (string)x.Attributes("User2").FirstOrDefault() ?? string.Empty,
                          User3 = (string)x.Attributes("User3").FirstOrDefault() ?? string.Empty,
                          User4 = (string)x.Attributes("User4").FirstOrDefault() ?? string.Empty,
                          User5 = (string)x.Attributes("User5").FirstOrDefault() ?? string.Empty,
                          User6 = (string)x.Attributes("User6").FirstOrDefault() ?? string.Empty,
                          EmployeePassword = (string)x.Attributes("Password").FirstOrDefault() ?? string.Empty,
                          EmployeeLocalID = (string)x.Attributes("LocalID").FirstOrDefault() ?? string.Empty,
                          EmployeeSiteID = SiteID,
                          PendingRecStatusNo = 0,
                          JobID = JobId,
                      }).ToList();
                

            }

            // ToList has already run every mapping, so a mapping error stops the method before
            // anything is staged. Rows are then staged one by one; if CreatePendingRecord fails
            // partway, the rows before it stay staged.
            foreach (var p in Pe)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pEmployee>(p);

            }
        }

        /// <summary>
        /// Stages pStation rows from a table or XML. Values are kept as strings, and conversion is
        /// left to CreatePrireZaCribBin. StopOrdering is the exception: from a table it is
        /// converted here, where Convert.ToBoolean(null) gives false and any text other than
        /// true/false throws. In the XML branch StopOrdering is not set, and neither is
        /// EmployeeSiteID-style site data.
        /// </summary>
        public static void ImportStationData(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList olst = null;
            if (dt != null)
            {
                // Table branch: a DBNull cell stays null for every string field. StopOrdering is
                // converted during the mapping, so one bad StopOrdering value aborts the whole
                // ToList.
                olst = (from x in dt.AsEnumerable()
                        select new pStation
                        {
                            CribBin=x.Field<string>("CribBin"),
                            Comments=x.Field<string>("Comments"),
                            Crib=x.Field<string>("Crib"),
                            Bin=x.Field<string>("Bin"),
                            Item=x.Field<string>("Item"),
                            BinQuantity=x.Field<string>("BinQuantity"),
                            Quantity=x.Field<string>("Quantity"),
                            StopOrdering=Convert.ToBoolean(x.Field<string>("StopOrdering")),
                            OverrideOrderPoint=x.Field<string>("OverrideOrderPoint"),
                            Maximum=x.Field<string>("Maximum"),
                            OverrideOrderQuantity=x.Field<string>("OverrideOrderQuantity"),
                            OverrideAvgLeadTime=x.Field<string>("OverrideAvgLeadTime"),
                            OverrideMaxLeadTime=x.Field<string>("OverrideMaxLeadTime"),
                            OverrideMonthlyUsage=x.Field<string>("OverrideMonthlyUsage"),
                            OverrideSafetyStock=x.Field<string>("OverrideSafetyStock"),
                            BinCapacity=x.Field<string>("BinCapacity"),
                            MinOrder=x.Field<string>("MinOrder"),
                            StockFromCribBin=x.Field<string>("StockFromCribBin"),
                            CountType=x.Field<string>("CountType"),
                            OverrideDefaultQty=x.Field<string>("OverrideDefaultQty"),
                            Consignment=x.Field<string>("Consignment"),
                            OverrideIssuePrice=x.Field<string>("OverrideIssuePrice"),
                            PriceType=x.Field<string>("PriceType"),
                            StationAutoPurchase=x.Field<string>("StationAutoPurchase"),
                            CriticalPoint=x.Field<string>("CriticalPoint"),
                            IsSurplus=x.Field<string>("IsSurplus"),
                            OverrideExcessFloor=x.Field<string>("OverrideExcessFloor"),
                            BinType=x.Field<string>("BinType"),
                            StationCheckOutTimeLimit=x.Field<string>("StationCheckOutTimeLimit"),
                            StorageSpace=x.Field<string>("StorageSpace"),
                            CribSpaceId=x.Field<string>("CribSpaceId"),
                            PrimaryCribBin=x.Field<string>("PrimaryCribBin"),
                            AutoDelete=x.Field<string>("AutoDelete"),
                            FIFOTrackingOption=x.Field<string>("FIFOTrackingOption"),
                            OvrAltVendorNo=x.Field<string>("OvrAltVendorNo"),
                            StopIssue=x.Field<string>("StopIssue"),
                            OvrCycleCountClassNo=x.Field<string>("OvrCycleCountClassNo"),
                            StationLotNo=x.Field<string>("StationLotNo"),
                            ConsignmentOption=x.Field<string>("ConsignmentOption"),
                            ScaleCapacity=x.Field<string>("ScaleCapacity"),PendingRecStatusNo=0,
                            JobID=JobId
                        }).ToList();
            }
            else
            {
                // XML branch: every field falls back to an empty string when its attribute is
                // absent. Numeric and boolean text is left unconverted until CreatePrireZaCribBin
                // reads the promoted payload.
                olst = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                        select new pStation
                        {
                            CribBin = (string)x.Attributes("CribBin").FirstOrDefault() ?? string.Empty,
                            Crib = (string)x.Attributes("Crib").FirstOrDefault() ?? string.Empty,
                            Bin = (string)x.Attributes("Bin").FirstOrDefault() ?? string.Empty,
                            Item = (string)x.Attributes("Item").FirstOrDefault() ?? string.Empty,
                            BinQuantity = (string)x.Attributes("BinQuantity").FirstOrDefault() ?? string.Empty,
                            Quantity = (string)x.Attributes("Quantity").FirstOrDefault() ?? string.Empty,
                            Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                            OverrideOrderPoint = ((string)x.Attributes("OverrideOrderPoint").FirstOrDefault() ?? string.Empty),
                            Maximum = ((string)x.Attributes("Maximum").FirstOrDefault() ?? string.Empty),
                            OverrideOrderQuantity = ((string)x.Attributes("OverrideOrderQuantity").FirstOrDefault() ?? string.Empty),
                            OverrideAvgLeadTime = ((string)x.Attributes("OverrideAvgLeadTime").FirstOrDefault() ?? string.Empty),
                            OverrideMaxLeadTime = ((string)x.Attributes("OverrideMaxLeadTime").FirstOrDefault() ?? string.Empty),
                            OverrideMonthlyUsage = ((string)x.Attributes("OverrideMonthlyUsage").FirstOrDefault() ?? string.Empty),
                            OverrideSafetyStock = ((string)x.Attributes("OverrideSafetyStock").FirstOrDefault() ?? string.Empty),
                            BinCapacity = ((string)x.Attributes("BinCapacity").FirstOrDefault() ?? string.Empty),
                            MinOrder = ((string)x.Attributes("MinOrder").FirstOrDefault() ?? string.Empty),
                            StockFromCribBin = ((string)x.Attributes("StockFromCribBin").FirstOrDefault() ?? string.Empty),
                            CountType = ((string)x.Attributes("CountType").FirstOrDefault() ?? string.Empty),
                            OverrideDefaultQty = ((string)x.Attributes("OverrideDefaultQty").FirstOrDefault() ?? string.Empty),
                            Consignment = ((string)x.Attributes("Consignment").FirstOrDefault() ?? string.Empty),
                            OverrideIssuePrice = ((string)x.Attributes("OverrideIssuePrice").FirstOrDefault() ?? string.Empty),
                            PriceType = ((string)x.Attributes("PriceType").FirstOrDefault() ?? string.Empty),
                            StationAutoPurchase = ((string)x.Attributes("StationAutoPurchase").FirstOrDefault() ?? string.Empty),
                            CriticalPoint = ((string)x.Attributes("CriticalPoint").FirstOrDefault() ?? string.Empty),
                            IsSurplus = ((string)x.Attributes("IsSurplus").FirstOrDefault() ?? string.Empty),
                            OverrideExcessFloor = ((string)x.Attributes("OverrideExcessFloor").FirstOrDefault() ?? string.Empty),
                            BinType = ((string)x.Attributes("BinType").FirstOrDefault() ?? string.Empty),
                            StationCheckOutTimeLimit = ((string)x.Attributes("StationCheckOutTimeLimit").FirstOrDefault() ?? string.Empty),
                            StorageSpace = ((string)x.Attributes("StorageSpace").FirstOrDefault() ?? string.Empty),
                            CribSpaceId = ((string)x.Attributes("CribSpaceId").FirstOrDefault() ?? string.Empty),
                            PrimaryCribBin = ((string)x.Attributes("PrimaryCribBin").FirstOrDefault() ?? string.Empty),
                            AutoDelete = ((string)x.Attributes("AutoDelete").FirstOrDefault() ?? string.Empty),
                            FIFOTrackingOption = ((string)x.Attributes("FIFOTrackingOption").FirstOrDefault() ?? string.Empty),
                            OvrAltVendorNo = ((string)x.Attributes("OvrAltVendorNo").FirstOrDefault() ?? string.Empty),
                            StopIssue = ((string)x.Attributes("StopIssue").FirstOrDefault() ?? string.Empty),
                            OvrCycleCountClassNo = ((string)x.Attributes("OvrCycleCountClassNo").FirstOrDefault() ?? string.Empty),
                            StationLotNo = ((string)x.Attributes("StationLotNo").FirstOrDefault() ?? string.Empty),
                            ConsignmentOption = ((string)x.Attributes("ConsignmentOption").FirstOrDefault() ?? string.Empty),
                            ScaleCapacity = ((string)x.Attributes("ScaleCapacity").FirstOrDefault() ?? string.Empty),
                            PendingRecStatusNo=0,
                            JobID=JobId

                        }).ToList();

            }


            // Stages every mapped row in source order, all tagged with status 0 and JobId. Nothing
            // checks for a duplicate CribBin within one job.
            foreach (var s in olst)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pStation>(s);

            }
        }


        /// <summary>
        /// Stages pUser1 rows from the ID, Name, Comments and UserLocalID fields; SiteID overrides
        /// any site value in the source. ImportUser2Data to ImportUser6Data repeat this shape,
        /// changing only the pending type and its id property.
        /// </summary>
        public static void ImportUser1Data(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList oU1P = null;
            if (dt != null)
            {
                oU1P = (from x in dt.AsEnumerable()
                        select new pUser1
                        {
                            // The source id column is plain "ID" for all six user kinds. The
                            // entity type alone decides whether it becomes User1ID, User2ID and so
                            // on, so the same table layout can feed any of them.
                            User1ID = x.Field<string>("ID"),
                            Name = x.Field<string>("Name"),
                            Comments = x.Field<string>("Comments"),
                            UserLocalID = x.Field<string>("UserLocalID"),
                            UserSiteID = SiteID,
                            PendingRecStatusNo = 0,
                            JobID = JobId
                        }).ToList();
            }
            else
            {
                oU1P = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                        select new pUser1
                        {
                            // As in the table branch, the attribute is "ID". A missing attribute
                            // gives an empty id instead of throwing, unlike EmployeeID in the
                            // employee import.
                            User1ID = (string)x.Attributes("ID").FirstOrDefault() ?? string.Empty,
                            Name = (string)x.Attributes("Name").FirstOrDefault() ?? string.Empty,
                            Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                            UserLocalID = (string)x.Attributes("UserLocalID").FirstOrDefault() ?? string.Empty,
                            UserSiteID = SiteID,
                            PendingRecStatusNo = 0,
                            JobID = JobId

                        }).ToList();
            }

            // Each row is staged with status 0. CreatePrireZaUser1 later finds the row by Id and
            // JobId to mark it Success.
            foreach (var u1 in oU1P)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pUser1>(u1);
            }
        }

        /// <summary>
        /// Same mapping as ImportUser1Data, producing pUser2 rows. CreatePrireZaUser2 later looks
        /// them up by Id and the same job.
        /// </summary>
        public static void ImportUser2Data(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList oU2P = null;
            if (dt != null)
            {
                oU2P = (from x in dt.AsEnumerable()
                        select new pUser2
                        {
                            // DBNull cells stay null here, while the XML branch below turns
                            // missing attributes into empty strings.
                            User2ID = x.Field<string>("ID"),
                            Name = x.Field<string>("Name"),
                            Comments = x.Field<string>("Comments"),
                            UserLocalID = x.Field<string>("UserLocalID"),                            
                            UserSiteID = SiteID,
                            PendingRecStatusNo = 0,
                            JobID = JobId
                        }).ToList();
            }
            else
            {
                oU2P = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                        select new pUser2
                        {
                            User2ID = (string)x.Attributes("ID").FirstOrDefault() ?? string.Empty,
                            Name = (string)x.Attributes("Name").FirstOrDefault() ?? string.Empty,
                            Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                            UserLocalID = (string)x.Attributes("UserLocalID").FirstOrDefault() ?? string.Empty,
                            UserSiteID = SiteID,
                            PendingRecStatusNo = 0,
                            JobID = JobId

                        }).ToList();

            }

            // Stages every row. Because of the ToList above, a mapping failure means none are
            // staged.
            foreach (var u2 in oU2P)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pUser2>(u2);
            }
        }

        /// <summary>
        /// Same mapping as ImportUser1Data, producing pUser3 rows tagged with SiteID, status 0 and
        /// JobId.
        /// </summary>
        public static void ImportUser3Data(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList U3P = null; ;

            if (dt != null)
            {
                U3P = (from x in dt.AsEnumerable()
                       select new pUser3
                       {
                           User3ID = x.Field<string>("ID"),
                           Name = x.Field<string>("Name"),
                           Comments = x.Field<string>("Comments"),
                           UserLocalID = x.Field<string>("UserLocalID"),
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId
                       }).ToList();
            }
            else
            {
                U3P = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                       select new pUser3
                       {
                           User3ID = (string)x.Attributes("ID").FirstOrDefault() ?? string.Empty,
                           Name = (string)x.Attributes("Name").FirstOrDefault() ?? string.Empty,
                           Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                           UserLocalID = (string)x.Attributes("UserLocalID").FirstOrDefault() ?? string.Empty,
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId

                       }).ToList();

            }

            // Each pUser3 is staged one call at a time. A failing call leaves the earlier rows
            // already staged.
            foreach (var u3 in U3P)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pUser3>(u3);


            }
        }

        /// <summary>
        /// Same mapping as ImportUser1Data, producing pUser4 rows. The "ID" column or attribute
        /// becomes User4ID.
        /// </summary>
        public static void ImportUser4Data(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList U4P = null;
            if (dt != null)
            {
                U4P = (from x in dt.AsEnumerable()
                       select new pUser4
                       {
                           User4ID = x.Field<string>("ID"),
                           Name = x.Field<string>("Name"),
                           Comments = x.Field<string>("Comments"),
                           UserLocalID = x.Field<string>("UserLocalID"),
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId
                       }).ToList();
            }
            else
            {
                U4P = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                       select new pUser4
                       {
                           User4ID = (string)x.Attributes("ID").FirstOrDefault() ?? string.Empty,
                           Name = (string)x.Attributes("Name").FirstOrDefault() ?? string.Empty,
                           Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                           UserLocalID = (string)x.Attributes("UserLocalID").FirstOrDefault() ?? string.Empty,
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId

                       }).ToList();

            }

            foreach (var u4 in U4P)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pUser4>(u4);
            }
        }

        /// <summary>
        /// Same mapping as ImportUser1Data, producing pUser5 rows. The "ID" column or attribute
        /// becomes User5ID.
        /// </summary>
        public static void ImportUser5Data(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList U5P = null;
            if (dt != null)
            {
                U5P = (from x in dt.AsEnumerable()
                       select new pUser5
                       {
                           User5ID = x.Field<string>("ID"),
                           Name = x.Field<string>("Name"),
                           Comments = x.Field<string>("Comments"),
                           UserLocalID = x.Field<string>("UserLocalID"),
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId
                       }).ToList();
            }
            else
            {
                U5P = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                       select new pUser5
                       {
                           User5ID = (string)x.Attributes("ID").FirstOrDefault() ?? string.Empty,
                           Name = (string)x.Attributes("Name").FirstOrDefault() ?? string.Empty,
                           Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                           UserLocalID = (string)x.Attributes("UserLocalID").FirstOrDefault() ?? string.Empty,
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId

                       }).ToList();

            }



            foreach (var u5 in U5P)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pUser5>(u5);
            }
        }

        /// <summary>
        /// Same mapping as ImportUser1Data, producing pUser6 rows. The "ID" column or attribute
        /// becomes User6ID.
        /// </summary>
        public static void ImportUser6Data(string SiteID, int JobId, DataTable dt)
        {
            System.Collections.IList U6P = null;
            if (dt != null)
            {
                U6P = (from x in dt.AsEnumerable()
                       select new pUser6
                       {
                           User6ID = x.Field<string>("ID"),
                           Name = x.Field<string>("Name"),
                           Comments = x.Field<string>("Comments"),
                           UserLocalID = x.Field<string>("UserLocalID"),
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId
                       }).ToList();
            }
            else
            {
                U6P = (from x in Helper.XmlHelper.xmlfile.Descendants("Item")
                       select new pUser6
                       {
                           User6ID = (string)x.Attributes("ID").FirstOrDefault() ?? string.Empty,
                           Name = (string)x.Attributes("Name").FirstOrDefault() ?? string.Empty,
                           Comments = (string)x.Attributes("Comments").FirstOrDefault() ?? string.Empty,
                           UserLocalID = (string)x.Attributes("UserLocalID").FirstOrDefault() ?? string.Empty,
                           UserSiteID = SiteID,
                           PendingRecStatusNo = 0,
                           JobID = JobId

                       }).ToList();

            }

            foreach (var u6 in U6P)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pUser6>(u6);
            }
        }



        /// <summary>
        /// Promotes an XML payload of one object type into business objects. Command "Import" saves
        /// them; any other command only validates. The returned dictionary maps each record key to
        /// a map of property name to rule description. It can also hold a single "Id" or "CribBin"
        /// entry with the value "Valid". An unknown ObjectType returns an empty dictionary.
        /// </summary>
        public static Dictionary<String, Dictionary<String, String>> CreatePrireZaRecord(string ObjectType,string XmlData, string Command, string JobId,out int recordcount)
        {
            recordcount = 0;
            // One results dictionary is shared by the chosen helper for the whole payload. The
            // helpers write into it instead of returning their own.
            Dictionary<String, Dictionary<String, String>> brs = new Dictionary<string, Dictionary<string, string>>();
            switch (ObjectType)
            {
                case "pEmployee":
                    CreatePrireZaEmployee(XmlData,Command,JobId,brs,out recordcount);
                    break;
                case "pStation":
                    CreatePrireZaCribBin(XmlData, Command, JobId, brs, out recordcount);
                    break;
                case "pUser1":
                    CreatePrireZaUser1(XmlData, Command, JobId, brs, out recordcount);
                    break;
                case "pUser2":
                    CreatePrireZaUser2(XmlData, Command, JobId, brs, out recordcount);
                    break;
                case "pUser3":
                    CreatePrireZaUser3(XmlData, Command, JobId, brs, out recordcount);
                    break;
                case "pUser4":
                    CreatePrireZaUser4(XmlData, Command, JobId, brs, out recordcount);
                    break;
                case "pUser5":
                    CreatePrireZaUser5(XmlData, Command, JobId, brs, out recordcount);
                    break;
                case "pUser6":
                    CreatePrireZaUser6(XmlData, Command, JobId, brs, out recordcount);
                    break;
            }
            return brs;
        }

        /// <summary>
        /// Reads each Item of the payload into a User1 and validates it. Under "Import", a valid
        /// user is saved and its pending pUser1 for the same Id and job is marked Success; such a
        /// user gets no entry in brs. Otherwise, the user's broken rules, or an "Id" = "Valid"
        /// marker, are recorded under its Id. CreatePrireZaUser2 to CreatePrireZaUser6 follow the
        /// same steps for their own types.
        /// </summary>
        private static void CreatePrireZaUser1(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            // XDocument.Parse throws XmlException on malformed text, so a bad payload fails before
            // any user is created.
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                // Child elements are read by uppercase name with Element(...).Value. An Item
                // missing any of these children throws NullReferenceException while the list is
                // built, so no user in the payload is processed. The three red-flag fields replace
                // empty text with "0"; an empty WEEKLYREDFLAG therefore becomes 0m later, while
                // "12.5" stays 12.5.
                var UserItemlst = (from x in xdoc.Descendants("Item")
                                   select new{User1ID=x.Element("USER1ID").Value ?? string.Empty,
                                       Name=x.Element("NAME").Value ?? string.Empty,
                                   Comments=x.Element("COMMENTS").Value ?? string.Empty,                                       
                                   MonthlyRedFlag=(string.Empty !=x.Element("MONTHLYREDFLAG").Value ?x.Element("MONTHLYREDFLAG").Value:"0"),
                                   YearlyRedFlag=(string.Empty !=x.Element("YEARLYREDFLAG").Value ?x.Element("YEARLYREDFLAG").Value:"0"),
                                   WeeklyRedFlag=(string.Empty !=x.Element("WEEKLYREDFLAG").Value ?x.Element("WEEKLYREDFLAG").Value:"0"),
                                   UserLocalID=x.Element("USERLOCALID").Value ?? string.Empty,
                                   UserSiteID=x.Element("USERSITEID").Value ?? string.Empty
                                       }).ToList();

                foreach (var user in UserItemlst)
                {
                    User1 u1 = Csla.WORMapper.WORMapperBusinessBase<User1>.Create();
                    u1.Id = user.User1ID;
                    u1.Name = user.Name;
                    u1.Comments = user.Comments;
                    // Convert.ToDecimal parses with the current culture. Non-numeric text throws
                    // FormatException partway through the loop, and users saved in earlier
                    // iterations stay saved.
                    u1.MonthlyRedFlag = Convert.ToDecimal(user.MonthlyRedFlag);
                    u1.YearlyRedFlag = Convert.ToDecimal(user.YearlyRedFlag);
                    u1.WeeklyRedFlag = Convert.ToDecimal(user.WeeklyRedFlag);
                    u1.UserLocalID = user.UserLocalID;
                    u1.UserSiteID = user.UserSiteID;



                    // The command test is case-sensitive: "import" or "IMPORT" takes the
                    // validate-only branch and saves nothing, even for a valid user.
                    if (u1.IsValid && Command.Equals("Import"))
                    {
                        u1 = u1.Save();
                        // The pending row is matched on the saved user's Id and on JobId, which is
                        // passed as text. The row must have been staged by ImportUser1Data under
                        // this job for this lookup to find it.
                        pUser1 OU1P = Csla.WORMapper.WORMapperBusinessBase<pUser1>.GetFirst("Id= {0} and JOBID = {1}", string.Empty, u1.Id,JobId);
                            OU1P.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OU1P = OU1P.Save();
                        
                    }
                    else
                    {
                        // The entry is replaced rather than merged, so when two Items share an Id,
                        // only the later Item's results are returned.
                        brs[u1.Id] = new Dictionary<string, string>();
                        if (u1.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in u1.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(u1.Id))
                                    brs[u1.Id] = new Dictionary<string, string>();

                                // If the same property has two broken rules, the last description
                                // is kept.
                                brs[u1.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            // Recorded only in the validate-only path, or for an invalid user with
                            // no broken rules. Under "Import", a valid user leaves no entry at
                            // all.
                            brs[u1.Id].Add("Id", "Valid");
                        }

                    }


                }
            }

        }

        /// <summary>
        /// Same flow as CreatePrireZaUser1 for User2 and pUser2, reading the USER2ID element as the
        /// id.
        /// </summary>
        private static void CreatePrireZaUser2(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var UserItemlst = (from x in xdoc.Descendants("Item")
                                   select new
                                   {
                                       User2ID = x.Element("USER2ID").Value ?? string.Empty,
                                       Name = x.Element("NAME").Value ?? string.Empty,
                                       Comments = x.Element("COMMENTS").Value ?? string.Empty,
                                       MonthlyRedFlag = (string.Empty != x.Element("MONTHLYREDFLAG").Value ? x.Element("MONTHLYREDFLAG").Value : "0"),
                                       YearlyRedFlag = (string.Empty != x.Element("YEARLYREDFLAG").Value ? x.Element("YEARLYREDFLAG").Value : "0"),
                                       WeeklyRedFlag = (string.Empty != x.Element("WEEKLYREDFLAG").Value ? x.Element("WEEKLYREDFLAG").Value : "0"),
                                       UserLocalID = x.Element("USERLOCALID").Value ?? string.Empty,
                                       UserSiteID = x.Element("USERSITEID").Value ?? string.Empty
                                   }).ToList();

                foreach (var user in UserItemlst)
                {
                    // A fresh User2 is created for each Item and filled before IsValid is read, so
                    // validation sees every assigned field.
                    User2 u2 = Csla.WORMapper.WORMapperBusinessBase<User2>.Create();
                    u2.Id = user.User2ID;
                    u2.Name = user.Name;
                    u2.Comments = user.Comments;
                    u2.MonthlyRedFlag = Convert.ToDecimal(user.MonthlyRedFlag);
                    u2.YearlyRedFlag = Convert.ToDecimal(user.YearlyRedFlag);
                    u2.WeeklyRedFlag = Convert.ToDecimal(user.WeeklyRedFlag);
                    u2.UserLocalID = user.UserLocalID;
                    u2.UserSiteID = user.UserSiteID;

                    // A case-sensitive match on "Import" is needed before anything is saved.
                    if (u2.IsValid && Command.Equals("Import"))
                    {
                        u2 = u2.Save();
                        // The pending pUser2 is found by Id and JobId and marked Success once the
                        // user is saved.
                        pUser2 OU2P = Csla.WORMapper.WORMapperBusinessBase<pUser2>.GetFirst("Id= {0} and JOBID = {1}", string.Empty, u2.Id, JobId);
                        OU2P.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OU2P = OU2P.Save();

                    }
                    else
                    {
                        // When two Items share an Id, the later one's results replace the earlier
                        // one's.
                        brs[u2.Id] = new Dictionary<string, string>();
                        if (u2.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in u2.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(u2.Id))
                                    brs[u2.Id] = new Dictionary<string, string>();

                                brs[u2.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            brs[u2.Id].Add("Id", "Valid");
                        }

                    }
                }
            }

        }


        /// <summary>
        /// Same flow as CreatePrireZaUser1 for User3 and pUser3, reading the USER3ID element as the
        /// id.
        /// </summary>
        private static void CreatePrireZaUser3(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var UserItemlst = (from x in xdoc.Descendants("Item")
                                   select new
                                   {
                                       User3ID = x.Element("USER3ID").Value ?? string.Empty,
                                       Name = x.Element("NAME").Value ?? string.Empty,
                                       Comments = x.Element("COMMENTS").Value ?? string.Empty,
                                       MonthlyRedFlag = (string.Empty != x.Element("MONTHLYREDFLAG").Value ? x.Element("MONTHLYREDFLAG").Value : "0"),
                                       YearlyRedFlag = (string.Empty != x.Element("YEARLYREDFLAG").Value ? x.Element("YEARLYREDFLAG").Value : "0"),
                                       WeeklyRedFlag = (string.Empty != x.Element("WEEKLYREDFLAG").Value ? x.Element("WEEKLYREDFLAG").Value : "0"),
                                       UserLocalID = x.Element("USERLOCALID").Value ?? string.Empty,
                                       UserSiteID = x.Element("USERSITEID").Value ?? string.Empty
                                   }).ToList();

                foreach (var user in UserItemlst)
                {
                    User3 u3 = Csla.WORMapper.WORMapperBusinessBase<User3>.Create();
                    u3.Id = user.User3ID;
                    u3.Name = user.Name;
                    u3.Comments = user.Comments;
                    u3.MonthlyRedFlag = Convert.ToDecimal(user.MonthlyRedFlag);
                    u3.YearlyRedFlag = Convert.ToDecimal(user.YearlyRedFlag);
                    u3.WeeklyRedFlag = Convert.ToDecimal(user.WeeklyRedFlag);
                    u3.UserLocalID = user.UserLocalID;
                    u3.UserSiteID = user.UserSiteID;

                    // Saves and marks the pending row only when the user is valid and the command
                    // is exactly "Import".
                    if (u3.IsValid && Command.Equals("Import"))
                    {
                        u3 = u3.Save();
                        pUser3 OU3P = Csla.WORMapper.WORMapperBusinessBase<pUser3>.GetFirst("Id= {0} and JOBID = {1}", string.Empty, u3.Id, JobId);
                        OU3P.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OU3P = OU3P.Save();

                    }
                    else
                    {
                        // Results are keyed by the user's Id, so duplicate Ids collapse to the
                        // last Item.
                        brs[u3.Id] = new Dictionary<string, string>();
                        if (u3.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in u3.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(u3.Id))
                                    brs[u3.Id] = new Dictionary<string, string>();

                                brs[u3.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            brs[u3.Id].Add("Id", "Valid");
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Same flow as CreatePrireZaUser1 for User4 and pUser4, reading the USER4ID element as the
        /// id.
        /// </summary>
        private static void CreatePrireZaUser4(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var UserItemlst = (from x in xdoc.Descendants("Item")
                                   select new
                                   {
                                       User4ID = x.Element("USER4ID").Value ?? string.Empty,
                                       Name = x.Element("NAME").Value ?? string.Empty,
                                       Comments = x.Element("COMMENTS").Value ?? string.Empty,
                                       MonthlyRedFlag = (string.Empty != x.Element("MONTHLYREDFLAG").Value ? x.Element("MONTHLYREDFLAG").Value : "0"),
                                       YearlyRedFlag = (string.Empty != x.Element("YEARLYREDFLAG").Value ? x.Element("YEARLYREDFLAG").Value : "0"),
                                       WeeklyRedFlag = (string.Empty != x.Element("WEEKLYREDFLAG").Value ? x.Element("WEEKLYREDFLAG").Value : "0"),
                                       UserLocalID = x.Element("USERLOCALID").Value ?? string.Empty,
                                       UserSiteID = x.Element("USERSITEID").Value ?? string.Empty
                                   }).ToList();

                foreach (var user in UserItemlst)
                {
                    User4 u4 = Csla.WORMapper.WORMapperBusinessBase<User4>.Create();
                    u4.Id = user.User4ID;
                    u4.Name = user.Name;
                    u4.Comments = user.Comments;
                    u4.MonthlyRedFlag = Convert.ToDecimal(user.MonthlyRedFlag);
                    u4.YearlyRedFlag = Convert.ToDecimal(user.YearlyRedFlag);
                    u4.WeeklyRedFlag = Convert.ToDecimal(user.WeeklyRedFlag);
                    u4.UserLocalID = user.UserLocalID;
                    u4.UserSiteID = user.UserSiteID;

                    // Saves and marks the pending row only when the user is valid and the command
                    // is exactly "Import".
                    if (u4.IsValid && Command.Equals("Import"))
                    {

                        u4 = u4.Save();
                        pUser4 OU4P = Csla.WORMapper.WORMapperBusinessBase<pUser4>.GetFirst("Id= {0} and JOBID = {1}", string.Empty, u4.Id, JobId);
                        OU4P.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OU4P = OU4P.Save();

                    }
                    else
                    {
                        // Results are keyed by the user's Id, so duplicate Ids collapse to the
                        // last Item.
                        brs[u4.Id] = new Dictionary<string, string>();
                        if (u4.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in u4.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(u4.Id))
                                    brs[u4.Id] = new Dictionary<string, string>();

                                brs[u4.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            brs[u4.Id].Add("Id", "Valid");
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Same flow as CreatePrireZaUser1 for User5 and pUser5, reading the USER5ID element as the
        /// id.
        /// </summary>
        private static void CreatePrireZaUser5(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var UserItemlst = (from x in xdoc.Descendants("Item")
                                   select new
                                   {
                                       User5ID = x.Element("USER5ID").Value ?? string.Empty,
                                       Name = x.Element("NAME").Value ?? string.Empty,
                                       Comments = x.Element("COMMENTS").Value ?? string.Empty,
                                       MonthlyRedFlag = (string.Empty != x.Element("MONTHLYREDFLAG").Value ? x.Element("MONTHLYREDFLAG").Value : "0"),
                                       YearlyRedFlag = (string.Empty != x.Element("YEARLYREDFLAG").Value ? x.Element("YEARLYREDFLAG").Value : "0"),
                                       WeeklyRedFlag = (string.Empty != x.Element("WEEKLYREDFLAG").Value ? x.Element("WEEKLYREDFLAG").Value : "0"),
                                       UserLocalID = x.Element("USERLOCALID").Value ?? string.Empty,
                                       UserSiteID = x.Element("USERSITEID").Value ?? string.Empty
                                   }).ToList();

                foreach (var user in UserItemlst)
                {
                    User5 u5 = Csla.WORMapper.WORMapperBusinessBase<User5>.Create();
                    u5.Id = user.User5ID;
                    u5.Name = user.Name;
                    u5.Comments = user.Comments;
                    u5.MonthlyRedFlag = Convert.ToDecimal(user.MonthlyRedFlag);
                    u5.YearlyRedFlag = Convert.ToDecimal(user.YearlyRedFlag);
                    u5.WeeklyRedFlag = Convert.ToDecimal(user.WeeklyRedFlag);
                    u5.UserLocalID = user.UserLocalID;
                    u5.UserSiteID = user.UserSiteID;

                    // Saves and marks the pending row only when the user is valid and the command
                    // is exactly "Import".
                    if (u5.IsValid && Command.Equals("Import"))
                    {
                        u5 = u5.Save();
                        
                            pUser5 OU5P = Csla.WORMapper.WORMapperBusinessBase<pUser5>.GetFirst("Id= {0} and JOBID = {1}", string.Empty, u5.Id, JobId);
                        OU5P.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OU5P = OU5P.Save();
                        }
                    else
                    {
                        // Results are keyed by the user's Id, so duplicate Ids collapse to the
                        // last Item.
                        brs[u5.Id] = new Dictionary<string, string>();
                        if (u5.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in u5.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(u5.Id))
                                    brs[u5.Id] = new Dictionary<string, string>();

                                brs[u5.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            brs[u5.Id].Add("Id", "Valid");
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Same flow as CreatePrireZaUser1 for User6 and pUser6, reading the USER6ID element as the
        /// id.
        /// </summary>
        private static void CreatePrireZaUser6(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var UserItemlst = (from x in xdoc.Descendants("Item")
                                   select new
                                   {
                                       User6ID = x.Element("USER6ID").Value ?? string.Empty,
                                       Name = x.Element("NAME").Value ?? string.Empty,
                                       Comments = x.Element("COMMENTS").Value ?? string.Empty,
                                       MonthlyRedFlag = (string.Empty != x.Element("MONTHLYREDFLAG").Value ? x.Element("MONTHLYREDFLAG").Value : "0"),
                                       YearlyRedFlag = (string.Empty != x.Element("YEARLYREDFLAG").Value ? x.Element("YEARLYREDFLAG").Value : "0"),
                                       WeeklyRedFlag = (string.Empty != x.Element("WEEKLYREDFLAG").Value ? x.Element("WEEKLYREDFLAG").Value : "0"),
                                       UserLocalID = x.Element("USERLOCALID").Value ?? string.Empty,
                                       UserSiteID = x.Element("USERSITEID").Value ?? string.Empty
                                   }).ToList();

                foreach (var user in UserItemlst)
                {
                    User6 u6 = Csla.WORMapper.WORMapperBusinessBase<User6>.Create();
                    u6.Id = user.User6ID;
                    u6.Name = user.Name;
                    u6.Comments = user.Comments;
                    u6.MonthlyRedFlag = Convert.ToDecimal(user.MonthlyRedFlag);
                    u6.YearlyRedFlag = Convert.ToDecimal(user.YearlyRedFlag);
                    u6.WeeklyRedFlag = Convert.ToDecimal(user.WeeklyRedFlag);
                    u6.UserLocalID = user.UserLocalID;
                    u6.UserSiteID = user.UserSiteID;

                    // Saves and marks the pending row only when the user is valid and the command
                    // is exactly "Import".
                    if (u6.IsValid && Command.Equals("Import"))
                    {
                        u6 = u6.Save();
                            pUser6 OU6P = Csla.WORMapper.WORMapperBusinessBase<pUser6>.GetFirst("Id= {0} and JOBID = {1}", string.Empty, u6.Id, JobId);
                        OU6P.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OU6P = OU6P.Save();
                        } 
                    else
                    {
                        // Results are keyed by the user's Id, so duplicate Ids collapse to the
                        // last Item.
                        brs[u6.Id] = new Dictionary<string, string>();
                        if (u6.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in u6.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(u6.Id))
                                    brs[u6.Id] = new Dictionary<string, string>();

                                brs[u6.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            brs[u6.Id].Add("Id", "Valid");
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Reads each Item into a STATION, converting text to the entity's numeric and boolean
        /// types. Unlike the user methods, every bin gets a results entry keyed by CribBin. Invalid
        /// bins go through ResolveBrokenCribbinRules, which can create a missing Crib during
        /// import; the bin is then rechecked and saved if it now passes.
        /// </summary>
        private static void CreatePrireZaCribBin(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var CribBinItems = (from x in xdoc.Descendants("Item")
                                    select new
                                    {
                                        // Element names are built by upper-casing the property
                                        // names, so "CribBin" looks for CRIBBIN. Any missing
                                        // element throws NullReferenceException while the list is
                                        // built. Empty numeric fields become "0" and empty boolean
                                        // fields become "false", so the conversions below see a
                                        // parsable default. CribBin, Comments, Bin, Item and
                                        // StockFromCribBin have no default and keep empty text.
                                        CribBin = x.Element("CribBin".ToUpperInvariant()).Value,
                                        Comments = x.Element("Comments".ToUpperInvariant()).Value,
                                        Crib = (string.Empty != x.Element("Crib".ToUpperInvariant()).Value ? x.Element("Crib".ToUpperInvariant()).Value : "0"),
                                        Bin = x.Element("Bin".ToUpperInvariant()).Value,
                                        Item = x.Element("Item".ToUpperInvariant()).Value,
                                        BinQuantity = x.Element("BinQuantity".ToUpperInvariant()).Value,
                                        Quantity = x.Element("Quantity".ToUpperInvariant()).Value,
                                        StopOrdering = (string.Empty != x.Element("StopOrdering".ToUpperInvariant()).Value ? x.Element("StopOrdering".ToUpperInvariant()).Value : "false"),
                                        OverrideOrderPoint = (string.Empty != x.Element("OverrideOrderPoint".ToUpperInvariant()).Value ? x.Element("OverrideOrderPoint".ToUpperInvariant()).Value : "0"),
                                        Maximum = (string.Empty != x.Element("Maximum".ToUpperInvariant()).Value ? x.Element("Maximum".ToUpperInvariant()).Value : "0"),
                                        OverrideOrderQuantity = (string.Empty != x.Element("OverrideOrderQuantity".ToUpperInvariant()).Value ? x.Element("OverrideOrderQuantity".ToUpperInvariant()).Value : "0"),
                                        OverrideAvgLeadTime = (string.Empty != x.Element("OverrideAvgLeadTime".ToUpperInvariant()).Value ? x.Element("OverrideAvgLeadTime".ToUpperInvariant()).Value : "0"),
                                        OverrideMaxLeadTime = (string.Empty != x.Element("OverrideMaxLeadTime".ToUpperInvariant()).Value ? x.Element("OverrideMaxLeadTime".ToUpperInvariant()).Value : "0"),
                                        OverrideMonthlyUsage = (string.Empty != x.Element("OverrideMonthlyUsage".ToUpperInvariant()).Value ? x.Element("OverrideMonthlyUsage".ToUpperInvariant()).Value : "0"),
                                        OverrideSafetyStock = (string.Empty != x.Element("OverrideSafetyStock".ToUpperInvariant()).Value ? x.Element("OverrideSafetyStock".ToUpperInvariant()).Value : "0"),
                                        BinCapacity = (string.Empty != x.Element("BinCapacity".ToUpperInvariant()).Value ? x.Element("BinCapacity".ToUpperInvariant()).Value : "0"),
                                        MinOrder = (string.Empty != x.Element("MinOrder".ToUpperInvariant()).Value ? x.Element("MinOrder".ToUpperInvariant()).Value : "0"),
                                        StockFromCribBin = x.Element("StockFromCribBin".ToUpperInvariant()).Value,
                                        CountType = (string.Empty != x.Element("CountType".ToUpperInvariant()).Value ? x.Element("CountType".ToUpperInvariant()).Value : "0"),
                                        OverrideDefaultQty = (string.Empty != x.Element("OverrideDefaultQty".ToUpperInvariant()).Value ? x.Element("OverrideDefaultQty".ToUpperInvariant()).Value : "0"),
                                        Consignment = (string.Empty != x.Element("Consignment".ToUpperInvariant()).Value ? x.Element("Consignment".ToUpperInvariant()).Value : "0"),
                                        OverrideIssuePrice = (string.Empty != x.Element("OverrideIssuePrice".ToUpperInvariant()).Value ? x.Element("OverrideIssuePrice".ToUpperInvariant()).Value : "0"),
                                        PriceType = (string.Empty != x.Element("PriceType".ToUpperInvariant()).Value ? x.Element("PriceType".ToUpperInvariant()).Value : "0"),
                                        StationAutoPurchase = (string.Empty != x.Element("StationAutoPurchase".ToUpperInvariant()).Value ? x.Element("StationAutoPurchase".ToUpperInvariant()).Value : "false"),
                                        CriticalPoint = (string.Empty != x.Element("CriticalPoint".ToUpperInvariant()).Value ? x.Element("CriticalPoint".ToUpperInvariant()).Value : "0"),
                                        IsSurplus = (string.Empty != x.Element("IsSurplus".ToUpperInvariant()).Value ? x.Element("IsSurplus".ToUpperInvariant()).Value : "false"),
                                        OverrideExcessFloor = (string.Empty != x.Element("OverrideExcessFloor".ToUpperInvariant()).Value ? x.Element("OverrideExcessFloor".ToUpperInvariant()).Value : "0"),
                                        BinType = (string.Empty != x.Element("BinType".ToUpperInvariant()).Value ? x.Element("BinType".ToUpperInvariant()).Value : "0"),
                                        StationCheckOutTimeLimit = (string.Empty != x.Element("StationCheckOutTimeLimit".ToUpperInvariant()).Value ? x.Element("StationCheckOutTimeLimit".ToUpperInvariant()).Value : "0"),
                                        StorageSpace = (string.Empty != x.Element("StorageSpace".ToUpperInvariant()).Value ? x.Element("StorageSpace".ToUpperInvariant()).Value : "0"),
                                        CribSpaceId = (string.Empty != x.Element("CribSpaceId".ToUpperInvariant()).Value ? x.Element("CribSpaceId".ToUpperInvariant()).Value : "0"),
                                        PrimaryCribBin = x.Element("PrimaryCribBin".ToUpperInvariant()).Value ?? string.Empty,
                                        AutoDelete = (string.Empty != x.Element("AutoDelete".ToUpperInvariant()).Value ? x.Element("AutoDelete".ToUpperInvariant()).Value : "false"),
                                        FIFOTrackingOption = (string.Empty != x.Element("FIFOTrackingOption".ToUpperInvariant()).Value ? x.Element("FIFOTrackingOption".ToUpperInvariant()).Value : "0"),
                                        OvrAltVendorNo = (string.Empty != x.Element("OvrAltVendorNo".ToUpperInvariant()).Value ? x.Element("OvrAltVendorNo".ToUpperInvariant()).Value : "0"),
                                        StopIssue = (string.Empty != x.Element("StopIssue".ToUpperInvariant()).Value ? x.Element("StopIssue".ToUpperInvariant()).Value : "false"),
                                        OvrCycleCountClassNo = (string.Empty != x.Element("OvrCycleCountClassNo".ToUpperInvariant()).Value ? x.Element("OvrCycleCountClassNo".ToUpperInvariant()).Value : "0"),
                                        StationLotNo = (string.Empty != x.Element("StationLotNo".ToUpperInvariant()).Value ? x.Element("StationLotNo".ToUpperInvariant()).Value : "0"),
                                        ConsignmentOption = (string.Empty != x.Element("ConsignmentOption".ToUpperInvariant()).Value ? x.Element("ConsignmentOption".ToUpperInvariant()).Value : "0")

                                    }).ToList();

                foreach (var s in CribBinItems)
                {
                    STATION st = Csla.WORMapper.WORMapperBusinessBase<STATION>.Create();
                    st.CribBin = s.CribBin;
                    st.Comments = s.Comments;
                    // ToInt16 accepts only -32768 to 32767; a crib of "40000" throws
                    // OverflowException and ends the loop.
                    st.Crib = Convert.ToInt16(s.Crib);
                    st.Bin = s.Bin;
                    st.Item = s.Item;
                    st.MinOrder = Convert.ToInt32(s.MinOrder);
                    // Convert.ToBoolean accepts "true" or "false" in any case, with surrounding
                    // spaces allowed. Text such as "1" or "yes" throws FormatException. The same
                    // holds for StationAutoPurchase, IsSurplus, AutoDelete and StopIssue.
                    st.StopOrdering = Convert.ToBoolean(s.StopOrdering);
                    st.OverrideOrderPoint = Convert.ToInt32(s.OverrideOrderPoint);
                    st.Maximum = Convert.ToInt32(s.Maximum);
                    st.OverrideOrderQuantity = Convert.ToInt32(s.OverrideOrderQuantity);
                    st.OverrideAvgLeadTime = Convert.ToInt32(s.OverrideAvgLeadTime);
                    st.OverrideMaxLeadTime = Convert.ToInt32(s.OverrideMaxLeadTime);
                    st.OverrideMonthlyUsage = Convert.ToInt32(s.OverrideMonthlyUsage);
                    st.OverrideSafetyStock = Convert.ToInt32(s.OverrideSafetyStock);
                    st.BinCapacity = Convert.ToInt32(s.BinCapacity);
                    st.StockFromCribBin = s.StockFromCribBin;
                    st.CountType = Convert.ToInt32(s.CountType);
                    st.OverrideDefaultQty = Convert.ToInt32(s.OverrideDefaultQty);
                    st.Consignment = Convert.ToInt32(s.Consignment);
                    // OverrideIssuePrice is parsed with the current culture, so its decimal
                    // separator must match the server's culture.
                    st.OverrideIssuePrice = Convert.ToDecimal(s.OverrideIssuePrice);
                    // ToSByte allows only -128 to 127, so a PriceType of "200" throws
                    // OverflowException. StationCheckOutTimeLimit and StorageSpace have the same
                    // range.
                    st.PriceType = Convert.ToSByte(s.PriceType);
                    st.StationAutoPurchase = Convert.ToBoolean(s.StationAutoPurchase);
                    st.CriticalPoint = Convert.ToInt32(s.CriticalPoint);
                    st.IsSurplus = Convert.ToBoolean(s.IsSurplus);
                    st.OverrideExcessFloor = Convert.ToInt32(s.OverrideExcessFloor);
                    // ToByte allows only 0 to 255, so "-1" or "300" throws OverflowException.
                    // FIFOTrackingOption and ConsignmentOption have the same range.
                    st.BinType = Convert.ToByte(s.BinType);
                    st.StationCheckOutTimeLimit = Convert.ToSByte(s.StationCheckOutTimeLimit);
                    st.StorageSpace = Convert.ToSByte(s.StorageSpace);
                    st.CribSpaceId = Convert.ToInt32(s.CribSpaceId);
                    st.PrimaryCribBin = s.PrimaryCribBin;
                    st.AutoDelete = Convert.ToBoolean(s.AutoDelete);
                    st.FIFOTrackingOption = Convert.ToByte(s.FIFOTrackingOption);
                    st.OvrAltVendorNo = Convert.ToInt32(s.OvrAltVendorNo);
                    st.StopIssue = Convert.ToBoolean(s.StopIssue);
                    st.OvrCycleCountClassNo = Convert.ToInt32(s.OvrCycleCountClassNo);
                    st.StationLotNo = Convert.ToInt32(s.StationLotNo);
                    st.ConsignmentOption = Convert.ToByte(s.ConsignmentOption);

                    // Created before the command test, so every bin appears in the results,
                    // including bins saved without issue. A later Item with the same CribBin
                    // replaces the earlier entry.
                    brs[st.CribBin] = new Dictionary<string, string>();
                    if (Command.Equals("Import"))
                    {
                        // A valid bin is saved directly, and its results entry stays empty.
                        if (st.IsValid)
                            SaveStationRecord(JobId, st);

                        else
                        {                            
                            // The return value is true when some rule was reported; the bin is
                            // then left unsaved, and the recheck and save run only otherwise.
                            if (!ResolveBrokenCribbinRules(brs, st, true, JobId))
                            {
                                // Reached only when every broken rule was one that
                                // ResolveBrokenCribbinRules suppressed; in import mode that means
                                // Crib rules, for which it has just saved a Crib. Rechecking lets
                                // the bin pass now that the crib exists. If it still fails, it
                                // stays unsaved.
                                st.RecheckRules();
                                if (st.IsValid)
                                    SaveStationRecord( JobId, st);
                            }

                            
                        }


                    }
                    else
                    {
                       
                        // In validate-only mode nothing is saved. Crib rules, and PrimaryCribbin
                        // rules whose primary bin is staged, are left out of the results, so a bin
                        // whose only problem is a crib the import would create shows as valid.
                        if (st.BrokenRulesCollection.Count > 0)
                        {
                            ResolveBrokenCribbinRules(brs, st, false,JobId);
                        }
                        else
                        {
                            // This direct Add is made on the empty entry created at the top of the
                            // loop.
                            brs[st.CribBin].Add("CribBin", "Valid");
                        }
                    }
                    
                    
                }
            }


        }


        /// <summary>
        /// Saves the station, then finds the pending pStation with the same CribBin and job and
        /// sets its status to Success. The two saves are separate, so a failure in the second
        /// leaves the station saved and the pending row unchanged.
        /// </summary>
        private static void SaveStationRecord(string JobId, STATION st)
        {
            st = st.Save();

            // The lookup uses st.CribBin from the returned copy of the saved station. Because the
            // st parameter is reassigned, the caller keeps its own reference.
            pStation OSCribbin = Csla.WORMapper.WORMapperBusinessBase<pStation>.GetFirst("CribBin= {0} and JOBID = {1}", string.Empty, st.CribBin, JobId);
            OSCribbin.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
            OSCribbin = OSCribbin.Save();
        }

        /// <summary>
        /// Copies a station's broken rules into brs and decides which rules count. The result is
        /// true when at least one rule was reported. When none was, it adds "CribBin" = "Valid" and
        /// returns false, which tells the import path to recheck the bin and save it.
        /// </summary>
        private static bool ResolveBrokenCribbinRules(Dictionary<string, Dictionary<string, string>> brs, STATION st, bool Importing,string JobID)
        {
            bool returnValue = false;
            foreach (BrokenRule br in st.BrokenRulesCollection)
            {


                if (!brs.ContainsKey(st.CribBin))
                    brs[st.CribBin] = new Dictionary<string, string>();

                // _valid here means "report this rule"; it starts true and is cleared only for the
                // two rule kinds handled below.
                bool _valid = true;

                // A Crib rule is never reported. While importing, a new Crib is saved with the
                // station's crib number, so the recheck in the caller can pass. The crib is
                // created even when another rule on the same bin keeps it from being saved.
                if (string.Compare(br.Property, "Crib", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    _valid = false;
                    if (Importing)
                    {
                        Crib crib = Csla.WORMapper.WORMapperBusinessBase<Crib>.Create();
                        
                        crib.CribMember = st.Crib;
                        // Looks for a machine in this job whose CribNumber equals the bin's crib
                        // and uses its name for the new crib. CreateMachineRecord gives every
                        // machine CribNumber 1, so a bin with Crib 1 in a job that has such a
                        // machine gets a named crib. If no machine matches, the crib is saved
                        // without a name.
                        Machine m = Csla.WORMapper.WORMapperBusinessBase<Machine>.GetFirst("JobID = {0} AND CribNumber = {1}", "", JobID, st.Crib);
                        if (m != null)
                            crib.Name = m.MachineName;
                        crib.Save();
                    }
                }
                // The staged-row lookup by Cribbin has no job filter, so a pending pStation from
                // any job counts. In validate-only mode the rule is hidden when such a row exists.
                // While importing, the rule is always reported: _valid is cleared and set again
                // here, and stays true when no row exists.
                if (string.Compare(br.Property, "PrimaryCribbin", StringComparison.OrdinalIgnoreCase) == 0)
                    if (Csla.WORMapper.WORMapperBusinessBase<pStation>.GetFirst("Cribbin = {0}", "", st.PrimaryCribBin) != null)
                    {
                        _valid = false;
                        if (Importing)
                        {
                            _valid = true;
                        }
                    }

                // Only reported rules make the method return true. One reported rule is enough to
                // keep the bin from being saved on the import path.
                if (_valid)
                {
                    brs[st.CribBin][br.Property] = br.Description;
                    returnValue = true;
                }
            }

            // Add cannot collide here, because nothing was written to this entry when no rule was
            // reported.
            if (!returnValue)
                brs[st.CribBin].Add("CribBin", "Valid");
            return returnValue;
        }

        /// <summary>
        /// Reads each Item into an EMPLOYEE and validates it. Under "Import", a valid employee is
        /// saved and its pending pEmployee for the same EmpId and job is marked Success. Otherwise,
        /// its broken rules, or an "Id" = "Valid" marker, are recorded under its Id.
        /// </summary>
        private static void CreatePrireZaEmployee(string XmlData, string Command, string JobId, Dictionary<string, Dictionary<string, string>> brs, out int recordcount)
        {
            recordcount = 0;
            XDocument xdoc = XDocument.Parse(XmlData);
            if (xdoc != null)
            {
                var Emplist = (from x in xdoc.Descendants("Item")
                               select new
                               {
                                   // EMPID and every other child element must be present, or
                                   // Element(...).Value throws NullReferenceException while the
                                   // list is built. BEGINTIME, COSTLIMIT, COSTPERISSUE and the
                                   // three red-flag elements turn empty text into "0" before
                                   // conversion. NAME is read as given, not rebuilt from the last
                                   // and first names.
                                   EmpID = x.Element("EMPID").Value,
                                   LastName = x.Element("LASTNAME").Value ?? string.Empty,
                                   FirstName = x.Element("FIRSTNAME").Value ?? string.Empty,
                                   Password = x.Element("EMPLOYEEPASSWORD").Value ?? string.Empty,
                                   Name = x.Element("NAME").Value ?? string.Empty,
                                   Category = x.Element("CATEGORY").Value ?? string.Empty,
                                   User1 = x.Element("USER1").Value ?? string.Empty,
                                   User2 = x.Element("USER2").Value ?? string.Empty,
                                   User3 = x.Element("USER3").Value ?? string.Empty,
                                   User4 = x.Element("USER4").Value ?? string.Empty,
                                   User5 = x.Element("USER5").Value ?? string.Empty,
                                   User6 = x.Element("USER6").Value ?? string.Empty,
                                   AccessCode = x.Element("ACCESSCODE").Value ?? string.Empty,
                                   BeginTime = (string.Empty != x.Element("BEGINTIME").Value ? x.Element("BEGINTIME").Value : "0"),
                                   CostLimit = (string.Empty != x.Element("COSTLIMIT").Value ? x.Element("COSTLIMIT").Value : "0"),
                                   EmployeeLocalID = x.Element("EMPLOYEELOCALID").Value ?? string.Empty,
                                   EmployeeSiteID = x.Element("EMPLOYEESITEID").Value ?? string.Empty,
                                   EmployeeEmailAddress = x.Element("EMPLOYEEEMAILADDRESS").Value ?? string.Empty,
                                   Supervisor = x.Element("SUPERVISOR").Value ?? string.Empty,
                                   CostPerIssue = (string.Empty != x.Element("COSTPERISSUE").Value ? x.Element("COSTPERISSUE").Value : "0"),
                                   MonthlyRedFlag = (string.Empty != x.Element("MONTHLYREDFLAG").Value ? x.Element("MONTHLYREDFLAG").Value : "0"),
                                   YearlyRedFlag = (string.Empty != x.Element("YEARLYREDFLAG").Value ? x.Element("YEARLYREDFLAG").Value : "0"),
                                   WeeklyRedFlag = (string.Empty != x.Element("WEEKLYREDFLAG").Value ? x.Element("WEEKLYREDFLAG").Value : "0")

                               }).ToList();

                foreach (var emp in Emplist)
                {
                    EMPLOYEE Em = Csla.WORMapper.WORMapperBusinessBase<EMPLOYEE>.Create();
                    Em.Id = emp.EmpID;
                    Em.LastName = emp.LastName;
                    Em.FirstName = emp.FirstName;
                    Em.Name = emp.Name;
                    Em.User1 = emp.User1;
                    Em.User2 = emp.User2;
                    Em.User3 = emp.User3;
                    Em.User4 = emp.User4;
                    Em.User5 = emp.User5;
                    Em.User6 = emp.User6;
                    Em.EmployeeSiteID = emp.EmployeeSiteID;
                    Em.EmployeeLocalID = emp.EmployeeLocalID;

                    // The password is set through a PasswordChanger with the same text as new and
                    // verification password, so the two always match. The credential is created
                    // from this employee before the changer is attached.
                    ValviVik.PrireZa.BOL.WxUser.PasswordChanger pc = ValviVik.PrireZa.BOL.WxUser.PasswordChanger.Create();
                    pc.NewPasswd = emp.Password;
                    pc.VerificationPasswd = emp.Password;
                    pc.Credential = ValviVik.PrireZa.BOL.WxUser.WxCredential.Create(Em, false);              
                    Em.PasswordChanger = pc;
                    Em.MonthlyRedFlag = Convert.ToDecimal(emp.MonthlyRedFlag);
                    Em.YearlyRedFlag = Convert.ToDecimal(emp.YearlyRedFlag);
                    Em.WeeklyRedFlag = Convert.ToDecimal(emp.WeeklyRedFlag);
                    Em.CostPerIssue = Convert.ToDecimal(emp.CostPerIssue);
                    Em.CostLimit = Convert.ToDecimal(emp.CostLimit);
                    // BeginTime must fit a signed byte (-128 to 127). Empty text becomes 0, while
                    // "130" throws OverflowException and stops the loop.
                    Em.BeginTime = Convert.ToSByte(emp.BeginTime);
                    Em.AccessCode = emp.AccessCode;
                    Em.EmployeeEMailAddress = emp.EmployeeEmailAddress;
                    Em.Supervisor = emp.Supervisor;
                    // This is the same case-sensitive "Import" check as in the user methods.
                    if (Em.IsValid && Command.Equals("Import"))
                    {

                        Em = Em.Save();
                        // The pending row is matched on EmpId and JobId, the key that
                        // ImportEmployeeData staged under.
                        pEmployee OEmP = Csla.WORMapper.WORMapperBusinessBase<pEmployee>.GetFirst("EmpId= {0} and JOBID = {1}", string.Empty, Em.Id,JobId);
                        OEmP.PendingRecStatusNo = (byte?)SOLTARIAImportStatus.Success;
                            OEmP = OEmP.Save();

                    }
                    else
                    {
                        // When two Items share an EmpId, the later one's results replace the
                        // earlier one's.
                        brs[Em.Id] = new Dictionary<string, string>();
                        if (Em.BrokenRulesCollection.Count > 0)
                        {
                            foreach (BrokenRule br in Em.BrokenRulesCollection)
                            {

                                if (!brs.ContainsKey(Em.Id))
                                    brs[Em.Id] = new Dictionary<string, string>();

                                brs[Em.Id][br.Property] = br.Description;
                            }
                        }
                        else
                        {
                            brs[Em.Id].Add("Id", "Valid");
                        }

                    }
                }
            }

        }
        #endregion Import

        #region Machine Item Import
        /// <summary>
        /// Stages one pItem per table row, all linked to the given machine's MachineID. A null
        /// table stages nothing and returns.
        /// </summary>
        public static void CreateMachineItemRecord(Machine m,System.Data.DataTable dt)
        {
            System.Collections.IList olst = null;
            if (dt != null)
            {
                olst = (from x in dt.AsEnumerable()
                        select new pItem
                        {
                            // A DBNull cell reaches Convert as null and becomes 0. An empty or
                            // non-numeric string throws FormatException, and because ToList runs
                            // first, no item from the table is staged.
                            MachineID=m.MachineID,
                            ItemNumber=x.Field<string>("ItemNumber"),
                            QtyPerBin=Convert.ToInt32(x.Field<string>("QtyPerBin")),
                            TotalBins=Convert.ToInt32(x.Field<string>("TotalBins")),
                            SlotSize=Convert.ToInt32(x.Field<string>("SlotSize")),
                            MIN=Convert.ToInt32(x.Field<string>("Min")),
                            MAX=Convert.ToInt32(x.Field<string>("Max")),
                            IssuePrice = Convert.ToDecimal(x.Field<string>("IssuePrice")),
                        }).ToList();
            }

            // olst is null only when no table was given.
            if (olst == null)
                return;

            // Items are staged one at a time, so a failing CreatePendingRecord leaves the earlier
            // items staged.
            foreach (var itm in olst)
            {
                PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pItem>(itm);
            }


        }

        /// <summary>
        /// create machine record
        /// </summary>
        /// <returns></returns>
        public static Machine CreateMachineRecord(int JobId, string tabName,byte? machineType)
        {
            // The machine name is the tab name with every "$" removed, so "Sheet1$" becomes
            // "Sheet1". A null tabName throws before anything is saved.
            Machine m = Csla.WORMapper.WORMapperBusinessBase<Machine>.Create();
            m.MachineName = tabName.Replace("$", string.Empty);
            m.MachineType = machineType;
            m.ProcessingStatus = Convert.ToByte(0);
            m.JobID = JobId;
            // Every machine gets CribNumber 1. ResolveBrokenCribbinRules matches this value
            // against a bin's crib when naming a new Crib.
            m.CribNumber =(short)1;
            // An invalid machine is returned unsaved rather than rejected, so callers receive an
            // object in either case.
            if (m.IsValid)
                m = m.Save();
            return m;
        }
        #endregion Machine Item Import


        /// <summary>
        /// Stages pSalesItem rows from a table whose headers are full spreadsheet-style names, such
        /// as "Manufacturer Part Number". A null table stages nothing.
        /// </summary>
        internal static void ImportSalesItem(DataTable dt)
        {
            System.Collections.IList olst = null;
            if (dt != null)
            {
                olst = (from x in dt.AsEnumerable()
                        select new pSalesItem
                        {
                            // Every value is kept as text, so no row is rejected here for its
                            // format. A header that is absent from the table makes Field throw.
                            ManufacturerName = x.Field<string>("Manufacturer Name"),
                            MfrPartNumber = x.Field<string>("Manufacturer Part Number"),
                            SupplierPartNumber = x.Field<string>("Supplier Part Number"),
                            Description1 = x.Field<string>("Description"),
                            AnnualUsage = x.Field<string>("Annual Usage"),
                            IssueUoM = x.Field<string>("Issue UOM (each, pair, pack)"),
                            IssueUoMPkgQtyRate = x.Field<string>("Issue UOM Pkg Qty - Rate"),
                            IssueUoMWeight = x.Field<string>("Issue UOM Weight lbs. (WeighStation)"),
                            AnticipatedUsageReduction = x.Field<string>("Anticipated Usage Reduction")
                        }).ToList();
            }
            if (olst == null)
                return;
            foreach (pSalesItem i in olst)
            {
                // Rows with a null or empty manufacturer part number are skipped silently, which
                // drops blank rows from the sheet.
                if (!string.IsNullOrEmpty(i.MfrPartNumber))
                    PrireZa.ImportManager.Data.Util.Utilities.CreatePendingRecord<pSalesItem>(i);
            }
        }
    }
}
