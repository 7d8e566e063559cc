using System;
using System.Linq;
using System.Text;
using Csla;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.Data.Util;


namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable()]
    public class LicenseStatus : ReadOnlyBase<LicenseStatus>
    {
        public static LicenseStatus Get()
        {
            return Csla.DataPortal.Fetch<LicenseStatus>(String.Empty);
        }

        #region Business Methods

        private static PropertyInfo<String> LicenseSummaryProperty = RegisterProperty<String>(new PropertyInfo<String>("LicenseSummary"));
        public String LicenseSummary
        {
            get
            {
                return GetProperty(LicenseSummaryProperty);
            }
        }

        private static PropertyInfo<String> ServerComputerNameProperty = RegisterProperty<String>(new PropertyInfo<String>("ServerComputerName"));
        public String ServerComputerName
        {
            get
            {
                return GetProperty(ServerComputerNameProperty);
            }
        }

        private static PropertyInfo<String> ServerHardwareIDProperty = RegisterProperty<String>(new PropertyInfo<String>("ServerHardwareID"));
        public String ServerHardwareID
        {
            get
            {
                return GetProperty(ServerHardwareIDProperty);
            }
        }

        private static PropertyInfo<String> LastAutoPurchaseProperty = RegisterProperty<String>(new PropertyInfo<String>("LastAutoPurchase"));
        public String LastAutoPurchase
        {
            get
            {
                return GetProperty(LastAutoPurchaseProperty);
            }
        }

        #endregion

        #region Data Access

#if !CLIENT
        protected override void DataPortal_Fetch(object criteria)
        {
            LoadProperty<String>(ServerComputerNameProperty, GlobalSettingsCache.Get("Server", "ComputerName", String.Empty));
            LoadProperty<String>(ServerHardwareIDProperty, CMLicenseManager.GetServerHardwareId());
            LoadProperty<String>(LastAutoPurchaseProperty, GlobalSettingsCache.Get("Server", "AutoPurchase", String.Empty));
            LoadProperty<String>(LicenseSummaryProperty, GetSummary());
        }

        private String GetStateOfBeing(Int32 cItems, Boolean fExpired)
        {
            String result;

            if (cItems == 1)
            {
                if (fExpired)
                {
                    result = ValviVik.PrireZa.BOL.Properties.Resources.IDS_WAS;
                }
                else
                {
                    result = ValviVik.PrireZa.BOL.Properties.Resources.IDS_IS;
                }
            }
            else
            {
                if (fExpired)
                {
                    result = ValviVik.PrireZa.BOL.Properties.Resources.IDS_WERE;
                }
                else
                {
                    result = ValviVik.PrireZa.BOL.Properties.Resources.IDS_ARE;
                }
            }

            return result;
        }

        protected String GetSummary()
        {
            StringBuilder summary = new StringBuilder();

            String licenseKey = StoneHelper.GetKeyStoneFromDatabase(true);

            if (String.IsNullOrEmpty(licenseKey))
            {
                summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THISISNOTAPRIMARYLICENSELOCATIONYOURLICENSE);
            }
            else
            {
                String stateOfBeing;

                KeyStoneEx keystone = new KeyStoneEx(licenseKey);

                String formattedLicensedHardwareCode = keystone.GetFormattedCode();

                Boolean licenseIsExpired = (keystone.Expiration.AddDays(1) < DateTime.Now);
                
                String expirationDate = keystone.Expiration.ToShortDateString();

                if (keystone.IsFullLicense)
                {
                    if (licenseIsExpired)
                    {
                        summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIREDON);
                        summary.Append(' ');
                        summary.Append(expirationDate);
                    }
                    else
                    {
                        if (DateTime.Now > keystone.Expiration.AddDays(1))
                        {
                            summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIREDON);
                            summary.Append(' ');
                            summary.Append(expirationDate);
                        }
                        else
                        {
                            summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIRESON);
                            summary.Append(' ');
                            summary.Append(expirationDate);
                        }
                    }

                    summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_CURRENTAUTHORIZATIONS, formattedLicensedHardwareCode);

                    if (!keystone.IsValid)
                    {
                        summary.AppendFormat(" ({0})", "Hardware Code not verified");
                    }
                    else
                    {
                        if ((keystone.Flags & (int)KeyStoneEx.Flavor.FullEdition) == 0)
                        {
                            summary.AppendFormat(" ({0})", ValviVik.PrireZa.BOL.Properties.Resources.IDS_ENTERPRISEEDITION);
                        }
                    }

                    summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THECURRENTCMEXEWASBUILDONS, KeyStoneHelper.GetMakeDate().ToShortDateString());

                    Int32 licenseCount = keystone.GetLicenseCount(KeyStoneEx.ApplicationType.DCM);

                    if (licenseCount > 0)
                    {
                        stateOfBeing = this.GetStateOfBeing(licenseCount, licenseIsExpired);

                        if (licenseCount == 1)
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ONEPRIREZASPERMITTED, stateOfBeing);
                        }
                        else
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_DCMSPERMITTED, licenseCount, stateOfBeing);
                        }
                    }

                    licenseCount = keystone.GetLicenseCount(KeyStoneEx.ApplicationType.DCM_RISS);

                    if (licenseCount > 0)
                    {
                        stateOfBeing = this.GetStateOfBeing(licenseCount, licenseIsExpired);

                        if (licenseCount == 1)
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ONEPRIREZAREMOTEISSUESTATIONSPERMITTED, stateOfBeing);
                        }
                        else
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_DPRIREZAREMOTEISSUESTATIONSSPERMITTED, licenseCount, stateOfBeing);
                        }
                    }

                    licenseCount = keystone.GetLicenseCount(KeyStoneEx.ApplicationType.DAS);

                    if (licenseCount > 0)
                    {
                        stateOfBeing = this.GetStateOfBeing(licenseCount, licenseIsExpired);

                        if (licenseCount == 1)
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ONEPRIREZAADMINISTRATIVESTATIONSPERMITTED, stateOfBeing);
                        }
                        else
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_DPRIREZAADMINISTRATIVESTATIONSSPERMITTED, licenseCount, stateOfBeing);
                        }
                    }

                    licenseCount = keystone.GetLicenseCount(KeyStoneEx.ApplicationType.ART);

                    if (licenseCount > 0)
                    {
                        stateOfBeing = this.GetStateOfBeing(licenseCount, licenseIsExpired);

                        if (licenseCount == 1)
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ONEATRSPERMITTED, stateOfBeing);
                        }
                        else
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_DATRSPERMITTED, licenseCount, stateOfBeing);
                        }
                    }

                    licenseCount = keystone.Web;

                    if (licenseCount > 0)
                    {
                        stateOfBeing = this.GetStateOfBeing(licenseCount, licenseIsExpired);

                        if (licenseCount == 1)
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ONEWEBCLIENTSPERMITTED, stateOfBeing);
                        }
                        else
                        {
                            summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_DWEBCLIENTSSPERMITTED, licenseCount, stateOfBeing);
                        }
                    }
                }
                else
                {
                    if (licenseIsExpired)
                    {
                        summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEDEMOLICENSEEXPIREDON);
                        summary.Append(' ');
                        summary.Append(expirationDate);
                    }
                    else
                    {
                        summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEDEMOLICENSEEXPIRESON);
                        summary.Append(' ');
                        summary.Append(expirationDate);

                        if (!keystone.IsValid)
                        {
                            summary.AppendFormat(" ({0})", "Hardware Code not verified");
                        }
                        else
                        {
                            if ((keystone.Flags & (int)KeyStoneEx.Flavor.FullEdition) == 0)
                            {
                                summary.AppendFormat(" ({0})", ValviVik.PrireZa.BOL.Properties.Resources.IDS_ENTERPRISEEDITION);
                            }
                        }

                        if (keystone.Expiration > DateTime.Now.AddDays(180))
                        {
                            summary.Append('(');
                            summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_INVALIDEXPIRATIONDATE);
                            summary.Append(')');
                        }
                    }
                }

                if (keystone.IsPM)
                {
                    summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_PREVENTIVEMAINTENANCEISACTIVATED);
                }

                if (keystone.IsLimited)
                {
                    summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_LIMITEDSQLSERVERLICENSE);
                }
            }

            String additionalKey = StoneHelper.GetKeyStoneFromDatabase(false);

            if (!String.IsNullOrEmpty(additionalKey))
            {
                summary.Append(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ADDITIONALLICENSECODE);
                summary.Append(additionalKey);
            }

            String mobileViewKey = StoneHelper.GetMobileViewLicenseFromDatabase();

            if (!String.IsNullOrEmpty(mobileViewKey))
            {
                KeyStoneEx keystone = new KeyStoneEx(mobileViewKey);
                if (keystone.IsDemoLicense)
                {
                    summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEDEMOMVLICENSEEXPIRESON, keystone.Expiration.ToShortDateString());
                }
                else
                {
                    summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEMVLICENSEEXPIRESON, keystone.Expiration.ToShortDateString());
                }
            }

            String mobileServiceKey = StoneHelper.GetMobileServiceLicenseFromDatabase();
            if (!String.IsNullOrEmpty(mobileServiceKey))
            {
                KeyStoneEx keystone = new KeyStoneEx(mobileServiceKey);
                if (CMLicenseManager.IsValidMobileServiceLicense(keystone))
                {
                    summary.Append(Environment.NewLine);
                    if (keystone.IsDemoLicense)
                    {
                        summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEDEMOMOBILESERVICELICENSEEXPIRES, keystone.Expiration.ToShortDateString());
                    }
                    else
                    {
                        summary.AppendFormat(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEMOBILESERVICELICENSEEXPIRES, keystone.Web, keystone.Expiration.ToShortDateString(), DeviceRouting.GetRegisteredDeviceCount(DeviceRouting.DeviceTypes.ScanGun));
                    }
                }
            }

            return summary.ToString().Replace(@"\r\n", Environment.NewLine);
        }
#endif
        #endregion
    }
}
