/*
 * Carries a report name, a section id, four Sequence and four Ascending strings, From and To
 * strings and three integer settings. It also registers the property names of its property page.
 * The nested PropertyPageHelper hides the one of the base class, and its static constructor fills
 * its own table with a single PropertyPageInfo for RangerBO when the helper is first used.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using ValviVik.PrireZa.BOL.Ranger;

using AdvantageWeb.Infrastructure;

namespace AdvantageWeb.Models
{
    public class RangerBOModel : PropertyPageHelperModel<RangerBOModel>
    {
        public string ReportName { get; set; }
        public int SectionId { get; set; }
        public string Sequence1 { get; set; }
        public string Sequence2 { get; set; }
        public string Sequence3 { get; set; }
        public string Sequence4 { get; set; }
        public string Ascending1 { get; set; }
        public string Ascending2 { get; set; }
        public string Ascending3 { get; set; }
        public string Ascending4 { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public int Consignment { get; set; }

		public int WoTransConsignment { get; set; }


		public int GaugeType { get; set; }

        /// <summary>
        /// Shadows the base PropertyPageHelper, so RangerBOModel.PropertyPageHelper.LookupTable
        /// reads this table, which the static constructor below fills, rather than the base one.
        /// </summary>
        public static class PropertyPageHelper
        {
            static Dictionary<Type, PropertyPageInfo> _lookupTable;
            public static Dictionary<Type, PropertyPageInfo> LookupTable
            {
                get
                {
                    if (_lookupTable == null)
                        _lookupTable = new Dictionary<Type, PropertyPageInfo>();
                    return _lookupTable;
                }
            }

            private static PropertyPageInfo RegisterPropertyPage(Type objectType)
            {
                PropertyPageInfo info = new PropertyPageInfo { ObjectType = objectType };
                LookupTable.Add(objectType, info);
                return info;
            }

            /// <summary>
            /// Runs once, before the first use of any member of this class. RangerBO is therefore
            /// added to the table a single time, and the Add in RegisterPropertyPage never meets a
            /// duplicate key.
            /// </summary>
            static PropertyPageHelper()
            {
                PropertyPageInfo resultRegisterPattern;
                resultRegisterPattern = RegisterPropertyPage(typeof(RangerBO));

                // Nineteen names are registered, and the list keeps this order. The names are
                // plain strings and are not checked against any type here; several, such as
                // DateFrom or FreeFormLabel, are not properties of this model.
                resultRegisterPattern.AddProperty("Consignment");
                resultRegisterPattern.AddProperty("Sequence1");
                resultRegisterPattern.AddProperty("Sequence2");
                resultRegisterPattern.AddProperty("Sequence3");
                resultRegisterPattern.AddProperty("Sequence4");
                resultRegisterPattern.AddProperty("Ascending1");
                resultRegisterPattern.AddProperty("Ascending2");
                resultRegisterPattern.AddProperty("Ascending3");
                resultRegisterPattern.AddProperty("Ascending4");
                resultRegisterPattern.AddProperty("DateFrom");
                resultRegisterPattern.AddProperty("DateTo");
                resultRegisterPattern.AddProperty("DateSelectionLabel");
                resultRegisterPattern.AddProperty("DateSelectionType");
                resultRegisterPattern.AddProperty("From");
                resultRegisterPattern.AddProperty("To");

                resultRegisterPattern.AddProperty("GaugeType");

                resultRegisterPattern.AddProperty("WoTransConsignment");

                resultRegisterPattern.AddProperty("FreeFormCrystal");
                resultRegisterPattern.AddProperty("FreeFormLabel");
            }
        }
    }
}
