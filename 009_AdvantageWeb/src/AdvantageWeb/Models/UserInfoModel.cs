/*
 * Builds the property list for one tab of the user page on demand. GetTabProperties registers a
 * fresh PropertyPageInfo for User1 and adds to it the names for the requested tab: six for tab
 * "0", four for tab "1".
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Data;

using AdvantageWeb.Infrastructure;

namespace AdvantageWeb.Models
{
    public class UserInfoModel : PropertyPageHelperModel<UserInfoModel>
    {
        public static class PropertyPageHelper
        {

            public static string _tabindex { get; set; }            

            static Dictionary<Type, PropertyPageInfo> _lookupTable;
            public static Dictionary<Type, PropertyPageInfo> LookupTable
            {
                get
                {
                        // Every read creates a new empty dictionary, so a registration stays only
                        // until the next read. This is also why repeated GetTabProperties calls
                        // never hit the duplicate-key exception of Add.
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

            public static PropertyPageInfo GetTabProperties(string tab)
            {
                PropertyPageInfo usr = RegisterPropertyPage(typeof(User1));

                // Any tab other than "0" or "1", null included, returns the info with an empty
                // property list.
                switch (tab)
                {
                    case "0":
                        GetInfoTabProperties(usr);
                        break;
                    case "1":
                        GetHistroyTabProperties(usr);
                        break;
                    default:
                        break;
                };

                return usr; 
            }

            /// <summary>
            /// History tab: Name, then the weekly, monthly and yearly red flag fields, in that
            /// order. Name is also on tab "0".
            /// </summary>
            private static void GetHistroyTabProperties(PropertyPageInfo usr)
            {
                usr.AddProperty("Name");
                usr.AddProperty("WeeklyRedFlag");
                usr.AddProperty("MonthlyRedFlag");
                usr.AddProperty("YearlyRedFlag");
            }

            private static void GetInfoTabProperties(PropertyPageInfo usr)
            {
                usr.AddProperty("Id");
                usr.AddProperty("UserSiteID");
                usr.AddProperty("Name");
                usr.AddProperty("Comments");
                usr.AddProperty("UserInactive");
                usr.AddProperty("UserLocalID");
            }
        }
    }
}
