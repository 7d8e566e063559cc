/*
 * Turns one captured BatchLog row into a validated business object and posts it as inventory
 * activity inside a TransactionContext supplied by the caller. Create loads the row through
 * LoadTrans, which resolves the employees, user fields and any BatchWOID and then runs the rules;
 * those rules turn the item qualifier into linked serial, bin and item objects. Update must come
 * next: it pre-processes quantity and mode, dispatches on BatchMode to a handler that writes
 * STATION, ItemSerial, CHECKOUT and TRANS rows, and then records the outcome on the log. Handlers
 * report soft failures through Message. They share TransactionBatchId on the BatchTransactionSet,
 * so the rows from one set get one batch id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;

using Csla;
using Csla.Core;
using Csla.Properties;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using CommonResources;
using ValviVik.PrireZa;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data.Validation;
using ValviVik.PrireZa.BOL.Managers.BinManager;
using ValviVik.PrireZa.BOL.Managers.IssueManager;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.Managers.Rework;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.CPPNativeProxy;

using STATION = ValviVik.PrireZa.Data.STATION;

namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Each instance wraps one BatchLog in _pBatchLog. The managed properties below mirror its
	/// fields once LoadTrans has run, and they drive the validation rules.
	/// </summary>
	[Serializable()]
	public class BatchAssistant : TransactionableObject<BatchAssistant>, IUserTableDataCache, IUserValuePrefix
	{
		/// <summary>
		/// How long in minutes RFID transactions are considered to be reliable without associated barcode data
		/// </summary>
		public const int RFID_SANITY_MINUTES = 60;

		/// <summary>
		/// Read once, when the type is first used. Only the text True, in any letter case, turns it
		/// on. A missing key gives null, which never equals TrueString, so it is off by default.
		/// When on, LoadEmployee applies barcode masking even to logs from ATR devices.
		/// </summary>
		public static readonly bool LegacyBarCodeMapping = System.Boolean.TrueString.Equals(ConfigurationManager.AppSettings["LegacyBarCodeMapping"], StringComparison.InvariantCultureIgnoreCase);

		// define PROPERTIES and dependency proeprties
		#region PROPERTIES

		static PropertyInfo<string> BatchItemQualifierProperty = RegisterProperty<string>(new PropertyInfo<string>("BatchItemQualifier"));
		/// <summary>
		/// These are CSLA managed properties. Changing one through SetProperty re-runs the rules
		/// that AddBusinessRules attached to it. Setting ItemNumber, SerialID or CribBin can
		/// therefore cascade into further lookups.
		/// </summary>
		static PropertyInfo<string> BatchModeProperty = RegisterProperty<string>(new PropertyInfo<string>("BatchMode"));
		static PropertyInfo<int?> QuantityProperty = RegisterProperty<int?>(new PropertyInfo<int?>("Quantity"));
		static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
		static PropertyInfo<string> SerialIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialID"));
		static PropertyInfo<string> EmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));
		static PropertyInfo<string> IssuedToIDProperty = RegisterProperty<string>(new PropertyInfo<string>("IssuedToID"));
		static PropertyInfo<int> BatchHomeCribProperty = RegisterProperty<int>(new PropertyInfo<int>("BatchHomeCrib"));
		static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
		static PropertyInfo<string> User1Property = RegisterProperty<string>(new PropertyInfo<string>("User1"));
		static PropertyInfo<string> User2Property = RegisterProperty<string>(new PropertyInfo<string>("User2"));
		static PropertyInfo<string> User3Property = RegisterProperty<string>(new PropertyInfo<string>("User3"));
		static PropertyInfo<string> User4Property = RegisterProperty<string>(new PropertyInfo<string>("User4"));
		static PropertyInfo<string> User5Property = RegisterProperty<string>(new PropertyInfo<string>("User5"));
		static PropertyInfo<string> User6Property = RegisterProperty<string>(new PropertyInfo<string>("User6"));
		static PropertyInfo<string> MessageProperty = RegisterProperty<string>(new PropertyInfo<string>("Message"));

		/// <summary>
		/// Each dependency property pairs a looked-up object with the key property named in its
		/// getter: _pStation is found by CribBin, _pInventory by ItemNumber, _pItemSerial by
		/// SerialID, and the two employee objects by EmployeeID and IssuedToID. Each setter is
		/// handed the key property, so assigning an object also fills its key.
		/// </summary>
		static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("_pStation"));
		static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("_pInventory"));
		static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty = (DependencyPropertyInfo<ItemSerial, string>)RegisterProperty<ItemSerial>(new DependencyPropertyInfo<ItemSerial, string>("_pItemSerial"));
		static DependencyPropertyInfo<EMPLOYEE, string> EMPLOYEE1ObjectProperty = (DependencyPropertyInfo<EMPLOYEE, string>)RegisterProperty<EMPLOYEE>(new DependencyPropertyInfo<EMPLOYEE, string>("_pEmployee1"));
		static DependencyPropertyInfo<EMPLOYEE, string> EMPLOYEE2ObjectProperty = (DependencyPropertyInfo<EMPLOYEE, string>)RegisterProperty<EMPLOYEE>(new DependencyPropertyInfo<EMPLOYEE, string>("_pEmployee2"));
		/// <summary>
		/// Keyed by RFIDNo, which comes from the batch log. It is read-only: no code here assigns
		/// the RFID object.
		/// </summary>
		static DependencyPropertyInfo<RFID, int> RFIDObjectProperty = (DependencyPropertyInfo<RFID, int>)RegisterProperty<RFID>(new DependencyPropertyInfo<RFID, int>("RFIDObject"));

		/// <summary>
		/// PreProcessTransaction sets this when the serial ID changed status after the batch was
		/// captured. IssueTransaction and ReturnTransaction then divert to their stale variants.
		/// </summary>
		static PropertyInfo<bool> IsStaleProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsStale"));
		static PropertyInfo<DateTime> TransDateProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("TransDate"));
		static PropertyInfo<int?> LotNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("LotNo"));
		static PropertyInfo<int?> TransNumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("TransNumber"));
		static PropertyInfo<int?> BatchCribProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatchCrib"));
		static PropertyInfo<int?> WONoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("WONo"));
		static DependencyPropertyInfo<WO, int?> WOObjectProperty = (DependencyPropertyInfo<WO, int?>)RegisterProperty<WO>(new DependencyPropertyInfo<WO, int?>("WOObject"));

		#endregion

		/// <summary>
		/// Holds one BarCodeResolver for the process. The static constructor runs once, on the
		/// first touch of _singleton, and creates and resets the resolver before any caller can
		/// read it.
		/// </summary>
		private sealed class SingletonBarCodeResolver
		{
			public static BarCodeResolver _singleton;

			static SingletonBarCodeResolver()
			{
				_singleton = new BarCodeResolver();
				_singleton.Reset();
			}
		}

		/// <summary>
		/// One SafeLogger for the type. It is created on first use of this nested class and handed
		/// out through Logger.
		/// </summary>
		private class SingletonLogger
		{
			internal static readonly SafeLogger _logger = new SafeLogger(typeof(BatchAssistant));
		}

		// define LOCAL DATA
		#region FIELD DECLARATIONS

		[NotUndoable()]
		private BatchLog _pBatchLog;
		/// <summary>
		/// Created on demand by the IUserTableDataCache getter below, so an instance that never
		/// touches user tables never allocates it.
		/// </summary>
		private UserTableDataCache _userTableDataCache;

		#endregion

		#region STRUCTURE DECLARATIONS
		#endregion

		#region CONSTRUCTOR/FACTORY

		/// <summary>
		/// The constructor is protected so that instances come from DataPortal.Create inside
		/// Create, not from direct construction.
		/// </summary>
		protected BatchAssistant() : base()
		{
			DisableIEditableObject = true;
		}

		public static BatchAssistant Create(BatchLog r)
		{
			// The portal builds an empty instance; LoadTrans then fills it and runs the rules. The
			// boolean that LoadTrans returns is not passed on, so callers check IsValid or
			// GetErrorMessage on the returned object.
			BatchAssistant b = DataPortal.Create<BatchAssistant>();

			b.LoadTrans(r);
			return b;
		}
		#endregion

		#region ACCESSORS

		#region READ ONLY

		/// <summary>
		/// These accessors read straight from the wrapped log. They need _pBatchLog, which Create
		/// sets before returning.
		/// </summary>
		public int BatchLogNo { get { return _pBatchLog.BatchLogNo; } }

		public bool IsStatus(BatchStatusCode status)
		{
			// A null status code counts as 0. So when the log has no status, IsStatus matches only
			// a status whose enum value is 0.
			return _pBatchLog.BatchStatusCode.GetValueOrDefault(0) == (int)status;
		}

		/// <summary>
		/// 0 stands for "no RFID number", whether the log column is null or zero. IsRFIDTrans and
		/// ForceForeignCribTransaction use the same test.
		/// </summary>
		public int RFIDNo { get { return _pBatchLog.BatchRFIDNo.GetValueOrDefault(0); } }

		public string DeviceID { get { return _pBatchLog.BatchDeviceId; } }

		public int DeviceSequenceNo { get { return _pBatchLog.BatchSequenceNo; } }

		#endregion

		/// <summary>
		/// Bit flags kept in _nFlags and tested with IsFlagSet. CheckEmployeeRights reads fBin and
		/// fSerialId to decide whether to quote the bin and the serial ID when it logs a bypassed
		/// permission.
		/// </summary>
		public enum StatusFlags
		{
			fItem = 0x001,
			fSerialId = 0x002,
			fBin = 0x004,
			fIssuedTo = 0x008,
			fEmployee = 0x010
		};
		internal StatusFlags _nFlags;

		/// <summary>
		/// Passed to OnTransError and to the permission helpers. OnTransError tests fAbortOnError
		/// to decide whether to throw instead of recording the message.
		/// </summary>
		public enum LoadFlags
		{
			fAbortOnError = 0x001,
			fUpdate = 0x002,
			fLoadItem = 0x004
		};

		#region PROPERTY ACCESSORS

		public string BatchItemQualifier
		{
			get { return GetProperty(BatchItemQualifierProperty); }
			set { SetProperty(BatchItemQualifierProperty, value); }
		}

		public string BatchMode
		{
			get { return GetProperty(BatchModeProperty); }
			set { SetProperty(BatchModeProperty, value); }
		}

		public int? Quantity
		{
			get { return GetProperty(QuantityProperty); }
			set { SetProperty(QuantityProperty, value); }
		}

		public string ItemNumber
		{
			get { return GetProperty(ItemNumberProperty); }
			set { SetProperty(ItemNumberProperty, value); }
		}

		/// <summary>
		/// Empty rather than null when ItemNumber does not resolve to an INVENTRY row. There is no
		/// setter.
		/// </summary>
		public string Description1
		{
			get { return _pInventory == null ? String.Empty : _pInventory.Description1; }	// read only so no saving
		}

		public string SerialID
		{
			get { return GetProperty(SerialIDProperty); }
			set { SetProperty(SerialIDProperty, value); }
		}

		public string EmployeeID
		{
			get { return GetProperty(EmployeeIDProperty); }
			set { SetProperty(EmployeeIDProperty, value); }
		}

		public string IssuedToID
		{
			get { return GetProperty(IssuedToIDProperty); }
			set { SetProperty(IssuedToIDProperty, value); }
		}

		public int BatchHomeCrib
		{
			get { return GetProperty(BatchHomeCribProperty); }
			set { SetProperty( BatchHomeCribProperty, value); }
		}

		public string CribBin
		{
			get { return GetProperty(CribBinProperty); }
			set { SetProperty(CribBinProperty, value); }
		}

		public string User1
		{
			get { return GetProperty(User1Property); }
			set { SetProperty(User1Property, value); }
		}

		public string User2
		{
			get { return GetProperty(User2Property); }
			set { SetProperty(User2Property, value); }
		}

		public string User3
		{
			get { return GetProperty(User3Property); }
			set { SetProperty(User3Property, value); }
		}

		public string User4
		{
			get { return GetProperty(User4Property); }
			set { SetProperty(User4Property, value); }
		}

		public string User5
		{
			get { return GetProperty(User5Property); }
			set { SetProperty(User5Property, value); }
		}

		public string User6
		{
			get { return GetProperty(User6Property); }
			set { SetProperty(User6Property, value); }
		}

		public string Message
		{
			get { return GetProperty(MessageProperty); }
			set { SetProperty(MessageProperty, value); }
		}

		[Browsable(false)]
		public STATION _pStation
		{
			get { return GetDependencyProperty<STATION, string>(STATIONObjectProperty, this.CribBin); }
			set { SetDependencyProperty<STATION, string>(STATIONObjectProperty, value, CribBinProperty); }
		}

		/// <summary>
		/// Handlers take the bin through this getter into a local variable, because
		/// ResolveSerialIDBinRecord may swap that local for another STATION while _pStation stays
		/// as the rules resolved it.
		/// </summary>
		STATION GetBinObject()
		{
			return (_pStation);
		}

		[Browsable(false)]
		public INVENTRY _pInventory
		{
			get { return GetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, this.ItemNumber); }
			set { SetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, value, ItemNumberProperty); }
		}

		internal INVENTRY ItemObject
		{
			get { return _pInventory; }
			set { _pInventory = value; }
		}

		[Browsable(false)]
		public ItemSerial _pItemSerial
		{
			get { return GetDependencyProperty<ItemSerial, string>(ItemSerialObjectProperty, this.SerialID); }
			set { SetDependencyProperty<ItemSerial, string>(ItemSerialObjectProperty, value, SerialIDProperty); }
		}

		internal ItemSerial ItemSerialObject
		{
			get { return _pItemSerial; }
			set { _pItemSerial = value; }
		}

		[Browsable(false)]
		public EMPLOYEE _pEmployee1
		{			
			get { return (GetDependencyProperty<EMPLOYEE, string>(EMPLOYEE1ObjectProperty, this.EmployeeID)); }
			set { SetDependencyProperty<EMPLOYEE, string>(EMPLOYEE1ObjectProperty, value, EmployeeIDProperty); }
		}

		public string EmployeeName
		{
			// Empty when EmployeeID did not resolve. IssuedToName below follows the same rule for
			// the issued-to employee.
			get { return _pEmployee1 == null ? String.Empty : _pEmployee1.Name; }
		}

		[Browsable(false)]
		public EMPLOYEE _pEmployee2
		{
			get { return GetDependencyProperty<EMPLOYEE, string>(EMPLOYEE2ObjectProperty, this.IssuedToID); }
			set { SetDependencyProperty<EMPLOYEE, string>(EMPLOYEE2ObjectProperty, value, IssuedToIDProperty); }
		}

		public string IssuedToName
		{
			get { return _pEmployee2 == null ? String.Empty : _pEmployee2.Name; }
		}

		[Browsable(false)]
		public RFID RFIDObject
		{
			// The lookup is made even when RFIDNo is 0. CheckRFIDReliability treats a null result
			// as no reliability.
			get { return GetDependencyProperty<RFID, int>(RFIDObjectProperty, this.RFIDNo); }
		}

		#endregion

		#region IUserTableDataCache Members

		UserTableDataCache IUserTableDataCache.UserTableDataCache
		{
			get
			{
				// Created lazily and kept for the life of the instance.
				if (_userTableDataCache == null)
				{
					_userTableDataCache = new UserTableDataCache();
				}
				return (_userTableDataCache);
			}
		}

		bool IUserTableDataCache.IsCacheLoaded
		{
			// Always reports true, whatever the cache holds.
			get { return true; }
		}

		#endregion

		private bool IsStale
		{
			get { return GetProperty(IsStaleProperty); }
			set { SetProperty(IsStaleProperty, value); }
		}

		/// <summary>
		/// The effective crib for the transaction: BatchCrib when the log gave one, otherwise
		/// BatchHomeCrib. For example, BatchCrib null with home crib 3 gives 3, and BatchCrib 5
		/// gives 5 whatever the home crib is.
		/// </summary>
		public int Crib
		{
			get
			{
				// Might need it so we can poke around in here.
				if (this.BatchCrib.HasValue) return this.BatchCrib.Value;
				else return this.BatchHomeCrib;
			}
		}

		public System.DateTime TransDate
		{
			get { return GetProperty<DateTime>(TransDateProperty); }
			set { SetProperty(TransDateProperty, value); }
		}

		public int? LotNo
		{
			get { return GetProperty<int?>(LotNoProperty); }
			set { SetProperty(LotNoProperty, value); }
		}

		public int? TransNumber
		{
			get { return GetProperty<int?>(TransNumberProperty); }
			set { SetProperty(TransNumberProperty, value); }
		}

		public int? BatchCrib
		{
			get { return GetProperty<int?>(BatchCribProperty); }
			set { SetProperty(BatchCribProperty, value); }
		}

		#endregion

		// define METHODS, event handlers, and overrides
		#region METHODS

		public bool IsFlagSet(StatusFlags flag) { return ((_nFlags & flag) == flag); }

		/*
		 * function:	CBatchManager::OnTransLoad
		 *
		 * description:	This function validates logged data and actually loads the batch.
		 */
		private bool LoadTrans(BatchLog r)
		{
			// LoadTrans copies the log onto the properties in a fixed order, resolves both
			// employees, the user fields and any work order id, then runs every rule and returns
			// IsValid. BatchMode is set first because rules on other properties read it, for
			// example AllowedActionsRule, which re-runs through the ItemNumber dependency.
			int i;

			_pBatchLog = r;
			BatchMode = r.BatchMode;			// Do before property validations below (CribBin, etc)
			
			// Use shipped date if specified.
			if (r.BatchTransDate.HasValue)
			{
				TransDate = r.BatchTransDate.Value;
			}
			else
			{
				// With no shipped date, the current time from DateTimeHelper is used. That time
				// later feeds the TRANS dates and the staleness test.
				TransDate = DateTimeHelper.Now;
			}

			// A missing home crib becomes 0, which ItemNumberHasUniqueCribBin reads as "search
			// every crib".
			BatchHomeCrib = r.BatchHomeCrib ?? 0;

			// BatchCrib is assigned only when the log carries one. Otherwise it stays null and
			// Crib falls back to BatchHomeCrib.
			if (r.BatchCrib != null) BatchCrib = r.BatchCrib == null ? (int?)null : (int)r.BatchCrib;

			BatchItemQualifier = r.BatchItemQualifier;

			// The batch employee is loaded before the issued-to employee because the ISSUE default
			// below copies EmployeeID into IssuedToID when no issued-to was given.
			LoadEmployee(r.BatchEmployee, ResolveBatchEmployee);
			LoadEmployee(r.BatchIssuedTo, ResolveIssuedToEmployee);

			// The default applies only when the issued-to is still empty, the mode is ISSUE in any
			// letter case, and the batch employee resolved to a record.
			if (string.IsNullOrEmpty(IssuedToID) && 0 == string.Compare("ISSUE", this.BatchMode, StringComparison.OrdinalIgnoreCase) && _pEmployee1 != null)
			{
				// Remark: The PrireZa 7 emulation logic here wasn't copying the issue-to employee ID to the transaction
				// when no IDM M-Key ID reader was present and the issue-to employee ID wasn't explicitly supplied. Normally
				// Omni validates the issue-to is blank for the serial ID so no issue-to is assigned to the checkout record.

				IssuedToID = this.EmployeeID;
			}

			if (_pEmployee2 != null)
			{
				// The issued-to employee's user fields are copied first, so any non-empty user
				// fields on the log, written by the loop below, take precedence.
				UserTableInfo.CopyUserFields(_pEmployee2, this);
			}
			
			const int USERFIELDS = 6;
			// The proxy on the log reads its user columns by index under the Batch prefix; the
			// proxy on this object writes User1 to User6. Only non-empty log values overwrite. A
			// value that begins with a slash loses its first two characters, so /X42 becomes 42.
			UserTableDataProxy dpBatchUDF = new UserTableDataProxy(r){Prefix = "Batch"};
			UserTableDataProxy dpAssistantUDF = new UserTableDataProxy(this);
			for (i = 0; i < USERFIELDS; i ++)
			{
				string fld = dpBatchUDF[i];

				if (!string.IsNullOrEmpty(fld))
				{
					if (fld[0] == '/') fld = fld.Substring(2);
					dpAssistantUDF[i] = fld;
				}
			}
			// The lookup is skipped when the log carries no id; ResolveWorkOder also checks for
			// that itself.
			if (!String.IsNullOrEmpty(_pBatchLog.BatchWOID))
			{
				ResolveWorkOder();
			}

			// CheckRules runs all rules, not only those for the properties set above, so the
			// qualifier, bin, serial and user-field rules all resolve and check here.
			ValidationRules.CheckRules();

			return IsValid;
		}

		private void ResolveWorkOder()
		{
			// An id that starts with a slash is run through BarCodeResolver.GetBarCodeID and the
			// extracted value is used; if extraction yields nothing, the raw id is kept. Either
			// way, ExtractBarCode is applied before WO.ResolveWOID.
			if (string.IsNullOrEmpty(_pBatchLog.BatchWOID)) return;

			string strWoID;
			if (_pBatchLog.BatchWOID.StartsWith("/"))
			{
				BarCodeResolver.GetBarCodeID(_pBatchLog.BatchWOID, out strWoID);
				if (String.IsNullOrEmpty(strWoID))
				{
					strWoID = _pBatchLog.BatchWOID;
				}
			}
			else
			{
				strWoID = _pBatchLog.BatchWOID;
			}

			strWoID = BarCodeResolver.ExtractBarCode(strWoID);
			WO wo = WO.ResolveWOID(strWoID);
			if (wo != null)
			{
				this.WOObject = wo;
			}
			else
			{
				// A failed lookup goes through OnTransError with no flags. That sets Message, so
				// the object turns invalid instead of throwing.
				string Msg;
				OnTransError(out Msg, 0, Resources.IDS_INVALIDWORKORDERS, _pBatchLog.BatchWOID);
			}
		}

		/// <summary>
		/// Gives a scanned value a leading slash and lets the global parser map it. If the parser
		/// leaves it unchanged, the shared resolver may translate it. A slash this method added is
		/// removed again whenever nothing translated the value: ABC with no parser and no
		/// translation comes back as ABC. A mapped value is returned as mapped. Null or empty input
		/// gives an empty string.
		/// </summary>
		private string ApplyBarCodeMask(string pQualifier)
		{
			string result;

			if (!String.IsNullOrEmpty(pQualifier))
			{
				int bSlashAdded = 0;
				string s;
				if (pQualifier[0] != '/')
				{
					bSlashAdded = 1;
					s = "/" + pQualifier;
				}
				else
				{
					s = pQualifier;
				}

				bool bMapped = false;
				if (null == BarCodeParsingManager.GlobalParser)
				{
					result = s;
				}
				else
				{
					result = BarCodeParsingManager.GlobalParser.MapBarCode(s);
					// Mapping is detected by comparing the text, so a parser that returns its
					// input unchanged counts as not mapped.
					bMapped = !String.Equals(s, result);
				}

				if (!bMapped)
				{
					BarCodeResolver resolver = GetBarCodeResolver();
					// && binds tighter than ||. Translation is tried when DBOption is All, or when
					// it is Unknown and the value has no identifier. Every other case only strips
					// the slash this method added.
					if (resolver.DBOption == BarCodeResolver.DatabaseOption.All ||
						resolver.DBOption == BarCodeResolver.DatabaseOption.Unknown && !BarCodeResolver.HasIdentifier(result))
					{
						// Use the comparison with the source because the value may mapped and the firend bar code added to false.
						if (resolver.TranslateBarCode(ref result) == false && bSlashAdded == 1)
						{
							// This should be stripped off when hitting the database and allow for the static index to be taken advantage of.
							result = result.Substring(1);
						}
					}
					else if (bSlashAdded == 1)
					{
						result = result.Substring(1);
					}
				}
			}
			else
				result = String.Empty;


			return result;
		}

		private BarCodeResolver GetBarCodeResolver()
		{
			// All instances share the resolver created in SingletonBarCodeResolver.
			return (SingletonBarCodeResolver._singleton);
		}

		bool GetUniqueBinLocation(SQLFilterBuilder filter, out int nCount)
		{
			// Sets _pStation only when exactly one STATION matches the filter. nCount still
			// reports 0 or the larger count, so the caller can tell a missing bin from an
			// ambiguous one.
			if (1 == (nCount = STATION.Count(filter.GetFilterString(), filter.Parameters)))
			{
				_pStation = STATION.GetFirst(filter.GetFilterString(), string.Empty, filter.Parameters);
				return (true);
			}

			return (false);
		}

		void OnTransError(out string pMsg, LoadFlags nFlags, string pszFormat, params object[] parms)
		{
			// The message is formatted first so it can either be thrown or stored. With
			// fAbortOnError it becomes a WxException and Message is left alone. Otherwise it is
			// stored in Message, which MessageIndicator then reports as a broken rule.
			pMsg = String.Format(pszFormat, parms);
			if ((nFlags & LoadFlags.fAbortOnError) == LoadFlags.fAbortOnError)
			{
				throw new ValviVik.PrireZa.Util.WxException(pMsg);
			}
			this.Message = pMsg;
		}

		/// <summary>
		/// Turns a scanned employee value into an ID and passes it to setter, which is
		/// ResolveBatchEmployee or ResolveIssuedToEmployee. For ATR logs without
		/// LegacyBarCodeMapping, the raw value is passed through. Otherwise the value is masked and
		/// parsed, and when GetBarCodeID returns E, its out value replaces the masked text. An
		/// empty result never reaches the setter, so the property keeps its previous value.
		/// </summary>
		private void LoadEmployee(string pszEmployee, Action<string> setter)
		{
            // Only apply barcodemapping if applicable.
            if (LegacyBarCodeMapping || !IsATRTrans(_pBatchLog))
            {
                string pszMappedEmployee = this.ApplyBarCodeMask(pszEmployee);
                string barcodeType;
                string strParsedEmployee = BarCodeResolver.GetBarCodeID(pszMappedEmployee, out barcodeType);
                if (!string.IsNullOrEmpty(strParsedEmployee) && strParsedEmployee == "E")
                {
                    pszMappedEmployee = barcodeType;
                }

                if (!string.IsNullOrEmpty(pszMappedEmployee))
                {
                    setter(pszMappedEmployee);
                }
            }
            else if (!string.IsNullOrEmpty(pszEmployee))
            {
                setter(pszEmployee);
            }
		}

		/// <summary>
		/// On success the EMPLOYEE object is stored, which also sets its key. On failure the raw
		/// text goes into EmployeeID so that the key-exists rule reports it.
		/// ResolveIssuedToEmployee does the same for IssuedToID.
		/// </summary>
		private void ResolveBatchEmployee(string pszEmployee)
		{
			EMPLOYEE e;
			if (ResolveEmployee(pszEmployee, out e)) _pEmployee1 = e;
			else EmployeeID = pszEmployee;
		}

		private void ResolveIssuedToEmployee(string pszEmployee)
		{
			EMPLOYEE e;
			if (ResolveEmployee(pszEmployee, out e)) _pEmployee2 = e;
			else IssuedToID = pszEmployee;
		}

		/*
		 * function:	CBatchManager::ResolveEmployee
		 *
		 * description:	This function will ValidateEmployee and ensure the employee has the right permission.  The honeywell
		 *				readers generate two different codes, depending on the configuration.
		 */
		private bool ResolveEmployee(string pszEmployee, out EMPLOYEE r)
		{
            // Checks only that the employee exists and is active. The empty access string makes
            // CheckEmployeeRights return true without any permission test.
            string pMessage;
			return ResolveEmployee(pszEmployee, out r, String.Empty, out pMessage, 0);
		}

		[Obsolete("Not used since we don't block after the fact in 9.x")]
		private bool ResolveEmployee(string pszEmployee, out EMPLOYEE r, string pszAccess, out string pMessage, LoadFlags nFlags)
		{
			// A leading slash marks a prefixed value. The slash and the character after it are
			// dropped before the lookup.
			if (pszEmployee[0] == '/')
			{
				pszEmployee = pszEmployee.Substring(2);
			}

			bool bReturn = false;
			// When no record is found, the message goes through OnTransError with the given flags.
			// The short overload passes 0, so Message is set and false is returned.
			if (!EMPLOYEE.ResolveEmployee(out r, pszEmployee))
			{
				OnTransError(out pMessage, nFlags, Resources.IDS_INVALIDMISSINGEMPLOYEEIDS, pszEmployee);
			}
			else
			{
				// An inactive employee is rejected unless the Advanced AllowInactiveBatchEmployee
				// setting is non-zero. With the default of 0, inactive employees are rejected.
				if (r.EmployeeInactive.GetValueOrDefault((byte)0) != 0 && GlobalSettingsCache.Get("Advanced", "AllowInactiveBatchEmployee", 0) == 0)
				{
					OnTransError(out pMessage, nFlags, Resources.IDS_ISSUETOEMPLOYEEISINACTIVE, r.Id);
				}
				else
				{
					bReturn = CheckEmployeeRights(r, pszAccess, out pMessage, 0, null);
				}
			}
	
			return bReturn;
		}

		/*
		 * function:	CBatchManager::SBmgrCheckEmployeeRights
		 *
		 * description:	This function validates that the supplied item is valid for checkout/return and
		 *				that we can obtain the a valid EmployeePermit structure.
		 */
		private bool CheckEmployeeRights(EMPLOYEE r, string pszAccess, out string pMessage, LoadFlags nFlags, BatchLog pBatchLog)
		{
			// Returns the batch loader record status code
			pMessage = String.Empty;
			// Returns false only when a permission check runs, the employee lacks the permission,
			// and Medium error tolerance is off. Checks run only for a non-empty access code, and
			// for ATR logs only when Options ATRTransSecurity is on. At Medium tolerance, the
			// missing permission is logged as bypassed. On the false path, the message gets the
			// access code appended in brackets, such as [ISS] for access ISS.
			bool bReturn = true;
			if (!String.IsNullOrEmpty(pszAccess))
			{
				if (!IsATRTrans(pBatchLog) || GlobalSettingsCache.Get("Options", "ATRTransSecurity", false))
				{
					if (r == null)
					{
						OnTransError(out pMessage, nFlags, Resources.IDS_EMPLOYEEWITHPERMISSIONSREQUIRED, pszAccess);
					}
					else if (!r.HasPermission(pszAccess, (int)pBatchLog.BatchHomeCrib.Value))
					{
						if (BatchManager.CheckBatchErrorTolerance(BatchManager.ErrorTolerance.Medium))
						{
							string msg = String.Format(Resources.IDS_EMPLOYEESDOESNOTHAVEPERMISSIONFORTHISFUNCTION, r.Id);
							msg += " [";
							msg += pszAccess;
							msg += "]";
							// The bin and the serial ID are quoted only when the matching
							// StatusFlags bit is set; otherwise N/A is logged.
							string strBinNo = IsFlagSet(StatusFlags.fBin) ? this._pStation.CribBin : "N/A";
							string strSerialId = IsFlagSet(StatusFlags.fSerialId) ? this._pItemSerial.SerialID : "N/A";
							BatchManager.LogBatchBypassedError(pBatchLog.BatchMode, "Permissions", strBinNo, strSerialId, msg);
						}
						else
						{
							bReturn = false;
							OnTransError(out pMessage, nFlags, Resources.IDS_EMPLOYEESDOESNOTHAVEPERMISSIONFORTHISFUNCTION, r.Id);
							pMessage += " [";
							pMessage += pszAccess;
							pMessage += "]";
						}
					}
				}
			}

			return bReturn;
		}
		
		/// <summary>
		/// Determines whether the specifed batch log was generated by ATR device interface
		/// </summary>
		/// <param name="pBatchLog"></param>
		/// <returns></returns>
		public static bool IsATRTrans(BatchLog pBatchLog)
		{
			// True when the log exists and its device id contains ATR. The match is
			// case-sensitive.
			return pBatchLog != null && pBatchLog.BatchDeviceId.Contains("ATR");
		}

		/// <summary>
		/// Determines whether the specified batch refers to an RFID enabled FOD checkout
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public static bool IsRFIDFOD(BatchLog r)
		{
			bool retval = false;
			// Only RFID logs can qualify. A log counts when a CHECKOUT with its RFID number has
			// CHECKOUTFODCONTROL=1. Failing that, it counts when the RFID's bin holds such a
			// checkout.
			if (IsRFIDTrans(r))
			{
				if (CHECKOUT.Count("CheckoutRFIDNo={0} AND CHECKOUTFODCONTROL=1", r.BatchRFIDNo) > 0)
				{
					retval = true;
				}
				else
				{
					string strBin = RFID.GetField<String>("CRIBBIN", r.BatchRFIDNo);
					if (!String.IsNullOrEmpty(strBin) && CHECKOUT.Count("CRIBBIN={0} AND CHECKOUTFODCONTROL=1", strBin) > 0)
					{
						retval = true;
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// Determines whether the specified batch refers to an RFID transaction
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public static bool IsRFIDTrans(BatchLog r)
		{
			if (r != null)
			{
				// A null or zero BatchRFIDNo means the log is not an RFID log, and a null log also
				// gives false.
				return r.BatchRFIDNo.GetValueOrDefault(0) != 0;
			}
			return (false);
		}

		internal string GetErrorMessage()
		{
			string pMsg = string.Empty;

			// Empty when the object is valid. Otherwise the error that MessageIndicator recorded
			// against the Message property comes first, since it carries the handler's own text.
			// If there is no such error, all error-severity rules are joined by
			// BrokenRulesCollection.ToString.
			if (!IsValid)
			{
				BrokenRule pRule = BrokenRulesCollection.GetFirstMessage(MessageProperty.Name, RuleSeverity.Error);
				if (pRule != null)
				{
					pMsg = pRule.Description;
				}
				else
				{
					pMsg = BrokenRulesCollection.ToString(RuleSeverity.Error);
				}
			}

			return (pMsg);
		}

		internal void Update(TransactionContext transaction, BatchTransactionSet parent)
		{
			// If the object is invalid after loading, or after PreProcessTransaction, Update
			// writes the error to the log and stops without throwing. If a handler leaves the
			// object invalid, usually by setting Message, Update throws ValidationExceptionEx
			// before the log is written, so the error reaches the caller instead. Only a clean run
			// ends in WriteToBatchLog with completion status.
			Logger.LogDebug("Batch: Beginning update for transaction {0}", this.BatchLogNo);

			if (!IsValid)
			{
				WriteToBatchLog(transaction, parent);
				return;
			}

			// Pre-processing can change BatchMode, for example from RETNE to RETUR, so it must run
			// before the switch reads the mode.
			this.PreProcessTransaction(transaction, parent);

			if (!IsValid)
			{
				WriteToBatchLog(transaction, parent);
				return;
			}

			// While the handler runs, a local-context value named SUSPENDTRANSPERMISSION holds
			// true for ATR logs when Options ATRTransSecurity is off, and false otherwise. The
			// using block ends that scope.
			using (new AutoLocalContext<bool>(IsATRTrans(_pBatchLog) && !GlobalSettingsCache.Get("Options", "ATRTransSecurity", false), "SUSPENDTRANSPERMISSION"))
			{
				// Mode codes are matched case-sensitively here. A code without a case throws
				// NotImplementedException, after pre-processing has already run.
				switch (BatchMode)
				{
					case "COUNT":
						CountTransaction(transaction, parent);
						break;
					case "BULK":
					case "ISSUE":
						IssueTransaction(transaction, parent);
						break;
					case "RETRE":
						ReturnToRework(transaction, parent);
						break;
					case "RETSC":
					case "RETCA":
					case "RETUN":
					case "RETUR":
						ReturnTransaction(transaction, parent);
						break;
					case "RETNE":
						ReturnNew(transaction, parent);
						break;
					case "TRACK":
					case "TRANS":
						TransferTransaction(transaction, parent);
						break;
					case "STOCK":
						StockTransaction(transaction, parent);
						break;
					default:
						throw new NotImplementedException(String.Format(Resources.IDS_SUPPORTFORTRANSACTION_0_ISNOTIMPLEMENTED, BatchMode));
				}
			}
			if (!IsValid)
			{
				throw new Csla.WORMapper.Validation.ValidationExceptionEx(this, GetErrorMessage());
			}
			WriteToBatchLog(transaction, parent);
		}

		private void PreProcessTransaction(TransactionContext context, BatchTransactionSet parent)
		{
			// For ISSUE with no issued-to, the batch employee becomes the issued-to. Any of the
			// six user fields that are still empty are then filled from that employee's record.
			if (string.IsNullOrEmpty(this.IssuedToID) && 0 == string.Compare("ISSUE", this.BatchMode, StringComparison.OrdinalIgnoreCase))
			{
				this.IssuedToID = this.EmployeeID;
				if (this._pEmployee1 != null)
				{
					UserTableDataProxy dp1 = new UserTableDataProxy(this._pEmployee1);
					UserTableDataProxy dp2 = new UserTableDataProxy(this);

					for (int i = 0; i < 6; ++i)
					{
						if (string.IsNullOrEmpty(dp2[i]))
						{
							dp2[i] = dp1[i];
						}
					}
				}
			}

			// Preprocess any legacy transactions. This will hopefully go away when we get
			// rid of the batch files altogether in favor of using a custom database protocol.
			if (0 == string.Compare("RETNE", this.BatchMode, StringComparison.OrdinalIgnoreCase) && ResolveCheckOutRecord() != null)
			{
				// A RETNE whose item already has a checkout record is handled as an ordinary
				// return, RETUR, so that ReturnTransaction can settle that checkout.
				this.BatchMode = "RETUR";
			}

			// The batch is marked stale when the serial's status date is later than the batch
			// date. If either date is null, the lifted comparison is false and the batch is not
			// stale.
			if (_pItemSerial != null)
			{
				if (_pItemSerial.StatusDate>_pBatchLog.BatchTransDate)
					IsStale=true;
			}
			// Quantity comes from the log. When it is absent, a serial ID implies 1; otherwise the
			// bin's EffectiveDefaultQty is used. Quantity stays null when neither applies.
			this.Quantity = _pBatchLog.BatchQuantity;
			if (this.Quantity == null)
			{
				if (!String.IsNullOrEmpty(this.SerialID))
				{
					this.Quantity = 1;
				}
				else if (_pStation != null)
				{
					this.Quantity = _pStation.EffectiveDefaultQty;
				}
			}
			// BULK replaces the quantity with the stock above the order point. BinQuantity 50 with
			// an order point of 20 issues 30. BinQuantity 15 with an order point of 20 gives -5,
			// which sets Message and returns, so Update writes the batch as an error.
			if (this.BatchMode.Equals("BULK", StringComparison.OrdinalIgnoreCase))
			{
				int bulkQty = (_pStation.BinQuantity ?? 0) - _pStation.EffectiveOrderPoint;
				if (bulkQty <= 0)
				{
					this.Message = Resources.IDS_BULKNOTPROCESSEDALREADYATORBELOWORDERPOINT;
					return;
				}
				this.Quantity = bulkQty;
			}
		}

		/// <summary>
		/// Records the process state of the batch log
		/// </summary>
		/// <param name="context"></param>
		/// <param name="parent"></param>
		internal void WriteToBatchLog(TransactionContext context, BatchTransactionSet parent)
		{
			// Stamps the log with the outcome and saves it in the same transaction as the
			// handler's rows. An error stores the first broken rule, trimmed by
			// TrimToFitDatabaseField to fit the BatchLogMsg column. Success stores IDS_OK with
			// complete status.
			if (!IsValid)
			{
                _pBatchLog.BatchStatusCode = (int)BatchStatusCode.StatusError;
                _pBatchLog.BatchLogMsg = BatchLog.TrimToFitDatabaseField(GetBatchLogMessage(), "BatchLogMsg");
			}
			else
			{
				_pBatchLog.BatchLogMsg = Resources.IDS_OK;
				_pBatchLog.BatchStatusCode = (int)BatchStatusCode.StatusComplete;
			}
			_pBatchLog.BatchStatusDate = DateTimeHelper.Now;
			_pBatchLog.Update(context);
			Logger.LogDebug("Batch: Transaction processing complete for #{0}. Status={1}, Message={2}", this.BatchLogNo, _pBatchLog.BatchStatusCode, _pBatchLog.BatchLogMsg);
		}

        private string GetBatchLogMessage()
        {
			// Falls back to IDS_UNKNOWNERROR when there is no error-severity rule or the first one
			// has empty text.
			string strMessage = String.Empty;
			string[] strRules = this.BrokenRulesCollection.ToArray(RuleSeverity.Error);
			if (strRules.Length > 0)
			{
				strMessage = strRules[0];
			}

            if (String.IsNullOrEmpty(strMessage))
			{
				strMessage = Resources.IDS_UNKNOWNERROR;
			}
			return strMessage;
        }

		#region WO Number

		public int? WONo
		{
			get { return GetProperty<int?>(WONoProperty); }
			set { SetProperty(WONoProperty, value); }
		}

		[Browsable(false)]
		public WO WOObject
		{
			get
			{
				// Keyed by WONo. ResolveWorkOder assigns it, and IssueTransaction reads it through
				// GetWO.
				return GetDependencyProperty<WO, int?>(WOObjectProperty, this.WONo);
			}
			set
			{
				SetDependencyProperty<WO, int?>(WOObjectProperty, value, WONoProperty);
			}
		}

		public WO GetWO()
		{
			return WOObject;
		}

		#endregion

		#region IssueProcessing
		/*
		 * function:	CBatchManager::SBmgrProcessIssue
		 *
		 * description:	Processes an issue and records the transaction in the batch file.
		 */
		private void IssueTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Stale batches go to StaleIssueTransaction, which records serial status only as
			// history.
			if (IsStale)
			{
				StaleIssueTransaction(transaction, mgr);
				return;
			}
			// The employee is reloaded from EmployeeID for the totals update instead of being
			// taken from _pEmployee1.
			EMPLOYEE r = EMPLOYEE.Get(this.EmployeeID);
			INVENTRY m = this.ItemObject;
			CHECKOUT c = null;
			ItemSerial pItemSerial = this.ItemSerialObject;
			TRANS t = null;
			WO pWO = null;
			WOTaskItem pWOTaskItem = null;
			bool bGeneratedTempBin = false;
			STATION s = this.GetBinObject();
			// The bin name is kept from before ResolveSerialIDBinRecord may replace s, so that
			// both the old and the new bin get delayed updates.
			string strOldBin1 = s == null ? string.Empty : s.CribBin;
			decimal d;
			if (m == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
			}

			//
			// Check for bin object type matching item object
			if (String.IsNullOrEmpty(this.SerialID) && m.IsSerialized)
			{
				pItemSerial = this.ItemSerialObject;
			}
			
			// A serialized item cannot be issued without a resolved ItemSerial.
			if (m.IsSerialized && pItemSerial == null)
			{
				throw new WxException(String.Format(Resources.IDS_SERIALIDREQUIREDFORITEM_0, this.ItemNumber));
			}

			if (m.IsSerialized)
			{
				// For serialized items, the bin may be moved to the home crib or to a temporary
				// bin. bGeneratedTempBin then suppresses the quantity decrements below.
				BatchAssistant.ResolveSerialIDBinRecord(transaction, pItemSerial, this.Crib, ref s, out bGeneratedTempBin);
			}
			if (s == null)
			{
				throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
			}
			LotNumberManager pLotNumberManager = null;
			string strTransactionCode;
			string strBin = s.CribBin;
			if (m == null)
			{
				throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
			}
            bool bfodcontrol;

            // An issue becomes a checkout when the crib applies FOD control to this item and
            // employee, or when the item is returnable. Otherwise it counts as usage.
            bfodcontrol = s.CribObject.IsFODControl(m, r);
            bool bIsResolvedAsReturnable = bfodcontrol || m.IsReturnable;
            
			int qtyIssueTotal, qtyIssueInterval;
			DelayedUpdateFlags DelayedFlags = 0;

			// PreProcessTransaction has already filled Quantity from the log, the serial ID or the
			// bin's default.
			qtyIssueTotal = this.Quantity.GetValueOrDefault();	// Validated
			qtyIssueInterval = 0;
			
			// A lot manager is created only for a non-zero lot number. It later adjusts the lot
			// for each TRANS row.
			if (this.LotNo.GetValueOrDefault() != 0)
			{
				pLotNumberManager = new LotNumberManager();
				pLotNumberManager.SetLotNumber((int)this.LotNo);
			}
			
			if ((pWO = this.GetWO()) != null)
			{
				// Picks the first task line for this item that is not yet met. A line is skipped
				// only when ActualQuantity is non-zero and at least TaskQuantity, so actual 5
				// against task 5 is skipped, while actual 0 against task 0 is kept.
				foreach (WOTaskItem ti in pWO.WOTaskItemList)
				{
					if (string.Equals(ti.ItemNumber, this.ItemNumber))
					{
						if ((ti.ActualQuantity ?? 0) != 0
							&& (ti.ActualQuantity ?? 0) >= (ti.TaskQuantity ?? 0))
						{
							continue;
						}
						pWOTaskItem = ti;
						break;
					}
				}
			}

			// IssueAsNeeded items post as ISSUE; every other item posts as ISSRT.
			if (_pInventory.IsItemType(ItemTypes.IssueAsNeeded))
			{
				strTransactionCode = "ISSUE";
			}
			else
			{
				strTransactionCode = "ISSRT";
			}

			bool bSchedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

			// Each pass posts one TRANS row at one price. With scheduled price changes on and a
			// pending price for 4 units, an issue of 10 posts 4 at the current price, applies the
			// change, refreshes the bin, and posts the remaining 6 in a further pass. When the
			// pending quantity exceeds the issue, one pass posts everything and the pending
			// quantity shrinks by that amount.
			while (qtyIssueTotal > 0)
			{
				PendingPrice pPendingPrice = null;

				if (bSchedulePriceChange && s.PendingPriceList.Count > 0)
				{
					pPendingPrice = s.PendingPriceList[0];
				}

				if (pPendingPrice != null && pPendingPrice.Quantity > 0 && qtyIssueTotal > pPendingPrice.Quantity)
				{
					qtyIssueTotal -= (int)pPendingPrice.Quantity;
					qtyIssueInterval = (int)pPendingPrice.Quantity;
				}
				else
				{
					qtyIssueInterval = qtyIssueTotal;
				qtyIssueTotal = 0;
				}
				
				// Cost is the interval times the bin's issue price; for example, 4 units at 2.50
				// cost 10.00. That cost is added to the item and employee totals.
				d = s.IssuePrice; // Uneffected issue cost
				decimal dTotalCost = qtyIssueInterval * d;
				m.UpdateTotals(transaction, dTotalCost);
				r.UpdateTotals(transaction, dTotalCost);

				//
				// Decrement Bin Quantity by issued amount - For serialized inventry, this is done during create, so dont do it
				
				if (!bGeneratedTempBin && _pItemSerial == null)
				{
					s.BinQuantity -= qtyIssueInterval;
				}
				t = TRANS.Create(s, strTransactionCode, TransDate);
				t.Cost = dTotalCost;
				t.Employee = this.EmployeeID;
				t.IssuedTo = this.IssuedToID;
				t.Quantity = qtyIssueInterval;

				// Retain current status value - legacy behavior and our best guess at what the user wanted.
				if (s.BinQuantity < 0)
				{
					// When the bin goes below zero, High error tolerance or an RFID batch clamps
					// it to 0 and clears Binqty. Otherwise the negative balance is kept.
					if (BatchManager.CheckBatchErrorTolerance(BatchManager.ErrorTolerance.High) || RFIDNo != 0)
					{
						s.BinQuantity = 0;
						t.Binqty = null; // Don't show a balance change in the trans log
					}
				}

				if (pPendingPrice != null)
				{
					if (pPendingPrice.Quantity > t.Quantity)
					{
						pPendingPrice.Quantity = pPendingPrice.Quantity - t.Quantity;
					}
					else
					{
						pPendingPrice.ApplyPriceChange(s);
					}
				}

				// For usage, UsageThisMonth grows, and the station Quantity drops as well unless a
				// temporary bin was generated. Checkout-style issues leave Quantity alone.
				if (!bIsResolvedAsReturnable)
				{
					if (!bGeneratedTempBin)
					{
						s.Quantity -= t.Quantity;
					}
					t.UsageType = UsageTypes.Issue;
					s.UsageThisMonth = (s.UsageThisMonth ?? 0) + (t.Quantity ?? 0);
				}

				s.UpdateDateLastIssue(t.Transdate);

				// Update the database with the changes
				s.Update(transaction);

				if (pItemSerial != null)
				{
					// Update the serial ID
					t.RepairCalCycle = pItemSerial.RepairCalCycle;
					// For a serial issue, the time the serial spent inactive is measured in whole
					// days from its status date to TransDate and added to the gauge's
					// InactiveDays. With the status at 15:00 three days before a 09:00
					// transaction, the span from midnight is 3 days 9 hours, so 3 days are added.
					int nUsability = 0;
					if (pItemSerial.IsStatus(GaugeStatuses.Inactive))
					{
						// Capture how long the item was in this status for use in update
						// the cycle life extender.
						DateTime d2 = pItemSerial.StatusDate ?? t.Transdate.Value;

						TimeSpan span = this.TransDate - d2.Date;		// Use date not time in hours per legacy implementation
						nUsability = span.Days;
					}

					// The serial becomes IssuedToUser, with its status and issue dates set to the
					// TRANS date. It is assigned to the issued-to employee and the resolved bin,
					// and a status history row is written before the gauge and the serial are
					// saved.
					pItemSerial.Status = (int) GaugeStatuses.IssuedToUser;
					pItemSerial.StatusDate = t.Transdate;
					pItemSerial.DateLastIssue = t.Transdate;
					t.SerialID = pItemSerial.SerialID;

					// DateLastCount follows the status date when the bin's cycle count
					// AutoUpdateSerialIDOption is non-zero.
					if (s.GetCycleCountStatisticsObject().CacheObject.AutoUpdateSerialIDOption.GetValueOrDefault((byte)0)!=0)
							pItemSerial.DateLastCount = pItemSerial.StatusDate;

					pItemSerial.SerialIDEmployee = t.IssuedTo;
					pItemSerial.CribBin = s.CribBin;
					SerialItemManager.SerialItemManager.RecordStatusHistory(pItemSerial.SerialID, pItemSerial.Status.Value, t.Employee, pItemSerial.StatusDate.Value, pItemSerial.SerialIDEmployee, String.Empty, pItemSerial.CribBin, pItemSerial.ParentID);
					if (pItemSerial.Gauge != null)
					{
						pItemSerial.Gauge.InactiveDays = (pItemSerial.Gauge.InactiveDays ?? 0) + nUsability;
						SerialItemManager.SerialItemManager.RecalcGaugeDates(pItemSerial.Gauge, pItemSerial, -1, SerialStatusTransitionFlags.fBatchIssue);
						pItemSerial.Gauge.Update(transaction);
					}

					pItemSerial.Update(transaction);
				}

				// Existing checkouts are cleared before a new one is written. For a serial, every
				// CHECKOUT row for the serial ID is removed; for other issues, the RFID's checkout
				// is removed when reliability is High.
				PurgeCheckOutRecord(transaction);

				if (bIsResolvedAsReturnable)
				{
					// The checkout takes its cost, item, quantity (narrowed to short) and user
					// fields, in CHECKOUT context, from this issue, and is filed under the
					// resolved bin strBin.
					c = CHECKOUT.Create();
					c.Consignment = t.Consignment;
					c.Employee = t.IssuedTo;
					
					UserTableInfo.CopyUserFields(this, c, UserTableInfo.context.CHECKOUT);
					
					c.Cost = t.Cost;
					c.Item = t.Item;
					c.Quantity = (short)t.Quantity.Value;
					c.SerialID = this.SerialID;
					c.DateIssued = t.Transdate;
                    c.CribBin = strBin;

					// If using a return to home crib value, need to populate the OtherCribBin field in the transaction
					if (String.Compare(this.CribBin, strBin) != 0)
					{
						// When the resolved bin differs from the requested CribBin, as after a
						// home-crib reassignment, the TRANS row also records it as OtherCribBin.
						t.OtherCribBin = strBin;
					}

					// The due date is the issue date plus the bin's checkout limit. A gauge's
					// earlier NextCertifyDate replaces it, so a 7-day limit with certification due
					// in 3 days gives a 3-day due date. With no limit, the certify date is used.
					TimeSpan? tsChecked = s.ComputeCheckOutTimeLimit();
					if (tsChecked != null)
					{
						c.DATEDUE = c.DateIssued.Value.Add(tsChecked.Value);
					}

					//
					// if returning a checkout item that is an inventoriable gauge then set the checkout due date the same as the inventotiable gauges recert date
					// (if it has been serialized and defines one)
					if (pItemSerial != null && pItemSerial.Gauge != null && pItemSerial.Gauge.NextCertifyDate != null)
					{
						if (!c.DATEDUE.HasValue || (pItemSerial.Gauge.NextCertifyDate.HasValue && pItemSerial.Gauge.NextCertifyDate.Value < c.DATEDUE.Value))
						{
							c.DATEDUE = pItemSerial.Gauge.NextCertifyDate;
						}
					}

					// Check to see if we need to track lot number data
					if (pLotNumberManager != null)
					{
						c.LotNo = pLotNumberManager.LotNo;
					}

					if (bfodcontrol == true)
					{
						// Record that this transaction was resolved as Fod-controlled
						c.CheckoutFODControl = 1;
					}

					// The checkout is saved first so that its Id can be written into the TRANS
					// RelatedKey.
					c.Update(transaction);
					
					t.RelatedKey = string.Format("{0}", c.Id);

					// Check if inventory item is using the warning dialog with the issue dialog - if it is, then we want to
					// record the fact that the item was issued using warning interface (the scrap process requires this).
					// Prompted warning - inserting transaction flag (Tk#69738)
					if (2 == _pInventory.AutoScrapOption)
					{
						DelayedFlags |= DelayedUpdateFlags.fInsertedPromptedDefaultedTransaction;
					}
				}

				// Delayed updates are queued for the resolved bin. They are also queued by name
				// for strBin and for the original bin whenever those differ from the requested
				// CribBin. DelayedFlags accumulates across passes.
				s.DelayedUpdateBin(DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate | DelayedFlags);
				if (!String.IsNullOrEmpty(strBin) && !strBin.Equals(CribBin))
				{
					STATION.DelayedUpdateBin(strBin, DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate | DelayedFlags);
				}
				if (!String.IsNullOrEmpty(strOldBin1) && !strOldBin1.Equals(CribBin))
				{
					STATION.DelayedUpdateBin(strOldBin1, DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate | DelayedFlags);
				}

				//
				// Update the user fields and totals
				UserTableInfo.CopyUserFields(this, t);
				UserTableInfo.UpdateUserFieldTotals(transaction, this, dTotalCost);

				// If this is a serial ID and we're processing a work order, see if we have work order tasks
				if (pWO != null)
				{
					// When pWO is set, the TRANS carries its WONo and the cost accrues into WOCost
					// unless WOCostOvr is set. Pull types add to RequestedQuantity. The chosen
					// task line gains the quantity and is marked complete once it reaches
					// TaskQuantity. With no matching line, a new, already-complete line is added
					// for this item.
					t.WONo = pWO.WONo;

					if (!pWO.WOCostOvr.HasValue)
					{
						pWO.WOCost = (pWO.WOCost ?? decimal.Zero) + dTotalCost;
					}

					if (pWO.IsWOType(WOTypes.Pull))
					{
						pWO.RequestedQuantity = (pWO.RequestedQuantity ?? 0) + t.Quantity;
					}

					if (pWOTaskItem == null)
					{
						// No work order tasks.. The issue quantity is how many
						// we need to get the rest of the way there.
						pWOTaskItem = pWO.WOTaskItemList.AddNew();
						pWOTaskItem.ItemNumber = ItemNumber;
						pWOTaskItem.ActualQuantity = t.Quantity;
						pWOTaskItem.WOTIComplete = true;
						pWOTaskItem.WOTIStatusDate = t.Transdate;
						pWOTaskItem.Update(transaction);
					}
					else
					{
						pWOTaskItem.ActualQuantity = (pWOTaskItem.ActualQuantity ?? 0) + t.Quantity;
						if (pWOTaskItem.ActualQuantity >= (pWOTaskItem.TaskQuantity ?? 0))
						{
							pWOTaskItem.WOTIComplete = true;
							pWOTaskItem.WOTIStatusDate = t.Transdate;
						}
					}
						
					pWO.Update(transaction);
				}
	
				if (pLotNumberManager != null)
				{
					pLotNumberManager.AdjustLotNumber(transaction, t);
				}

				// HACK: CHECK for updateing be4 creating transactions for forein cribs - to make sure the batch parent ids get set so foreign cribs can be properly resolved in below
				if (!mgr.TransactionBatchId.HasValue || mgr.TransactionBatchId == 0)
				{
					// The first TRANS in the set is saved early to obtain a Transnumber. That
					// number becomes mgr.TransactionBatchId and the BatchId of this row and of
					// every later row that any assistant in the set writes.
					t.Update(transaction);
					mgr.TransactionBatchId = t.Transnumber;
				}

				t.BatchId = mgr.TransactionBatchId;

				// update transaction row so that the foreign crib field gets set
				ForceForeignCribTransaction(t);

				// The row is saved again because ForceForeignCribTransaction may have moved its
				// bin into OtherCribBin.
				t.Update(transaction);

				// Issuing an assembly with a serial ID explodes its kit by serial ID and records
				// the member transactions through IssueBin.
				if (!String.IsNullOrEmpty(SerialID) && m.IsItemType(ItemTypes.Assembly))
				{
					KitBOM.Criteria criteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID) { ExplodeFlags = ExplodeFlags.fAllSerialID };
					IssueBin.RecordKitMemberTransactions(transaction, t, KitBOM.Get(criteria), null, true);
				}

				if (qtyIssueTotal > 0)
				{
					// The bin is reloaded before the next price pass, so that pass starts from the
					// saved row.
					s = s.Refresh();	// Refresh updateable
				}
			}
			
			// TransNumber keeps the number of the last TRANS row posted.
			TransNumber = t.Transnumber;
		}

        //[Remarks] This method is same to his legacy one
        /*
		 * function:	CBatchManager::SBmgrProcessReturn
		 *
		 * description:	Updates quantity on hand and records transactions for an tool return.
		 */
        public void ReturnTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Stale returns go to StaleReturnTransaction, which ignores checkout records.
			if (IsStale)
			{
				StaleReturnTransaction(transaction, mgr);
				return;
			}
			EMPLOYEE r = EMPLOYEE.Get(this.EmployeeID);
			INVENTRY m = this.ItemObject;
			CHECKOUT c = null;
			ItemSerial pItemSerial = this.ItemSerialObject;
			TRANS t = null;
			STATION pBin = this.GetBinObject();
			string strOldBin1 = pBin == null ? string.Empty : pBin.CribBin;
			decimal price;
			bool bGeneratedTempBin = false;

			price = (decimal)0;

			// The checkout is resolved before validation, by serial ID, by RFID, or by bin and
			// employee. It supplies the prorated price, the consignment and the issued-to
			// employee.
			c = ResolveCheckOutRecord();

			if (m == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(string.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
			}

			if (!String.IsNullOrEmpty(this.SerialID) && m.IsSerialized)
			{
				pItemSerial = this.ItemSerialObject;
			}
			
			// Check for bin object type matching item object
			if (m.IsSerialized && pItemSerial == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(string.Format(Resources.IDS_VALIDSERIALIDREQUIREDFORITEM_0, ItemNumber));
			}

			if (m.IsSerialized)
			{
				// Passing true prefers a permanent home-crib bin over a temporary one when the
				// serial sits in a temporary bin.
				BatchAssistant.ResolveSerialIDBinRecord(transaction, pItemSerial, this.Crib, true, ref pBin, out bGeneratedTempBin);
			}
			if (pBin == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, CribBin));
			}

            // It would appear that if bfodcontrol, this object wont return in the idm, ATR returns always, W/O return with custom events.
            bool bfodcontrol = (pBin != null ? pBin.CribObject : ValviVik.PrireZa.Data.Crib.Get(this.Crib)).IsFODControl(m, r);

			// Quantity falls back to the bin's default. FOD control above is evaluated on the
			// resolved bin's crib.
			int nQty = Quantity ?? pBin.EffectiveDefaultQty;
			Gauge pGauge = pItemSerial != null ? pItemSerial.Gauge : null;
			string strTransactionCode;
			//
			// Added AddRule40X /S /s to have TransactionCode as SCRPR
			if (BatchMode.Equals("RETSC"))
			{
				// RETSC, matched exactly, posts SCRPR. A non-returnable item under FOD control
				// posts RETNW, and everything else posts RETN.
				strTransactionCode = "SCRPR";
			}
			else if (!m.IsReturnable && bfodcontrol)
			{
				strTransactionCode = "RETNW";
			}
			else
			{
				strTransactionCode = "RETN";
			}

			t = TRANS.Create(pBin, strTransactionCode, TransDate);

			if (c != null)
			{
				// The returned value is prorated from the checkout: a cost of 30 for 3 units with
				// 2 returned gives 30 × 2 / 3 = 20. Without a checkout, the bin's issue price
				// times the quantity is used.
				price = (c.Cost ?? decimal.Zero) * nQty;
				price = price / (short)c.Quantity;
				t.Consignment = c.Consignment;
				// The checkout's employee takes precedence as the issued-to. IssuedToID is used
				// only when no checkout supplied one.
				t.IssuedTo = c.Employee;
			}
			else
			{
				price = pBin.IssuePrice * nQty;
			}

			t.Employee = this.EmployeeID;
			
			// If the employee isnt coming in from Scan on barcode or from device, then get it from batch log record
			if (String.IsNullOrEmpty(t.IssuedTo))
			{
				t.IssuedTo = this.IssuedToID;
			}

			t.SerialID = this.SerialID;

			if (pItemSerial != null)
			{
                // Paging function once set for the manual interface remains on, wait until ReturnFromUseEvent. 
				if (pGauge != null)
				{
					// Gauge dates are recalculated in the +1 direction for a batch return, and the
					// gauge is saved.
					SerialItemManager.SerialItemManager.TypedRecalcGaugeDates(pGauge, pGauge.InventryGauge, pItemSerial, +1, SerialStatusTransitionFlags.fBatchReturn);
					pGauge.Update(transaction);
				}

				t.RepairCalCycle = pItemSerial.RepairCalCycle;

				// The serial moves into the resolved bin; the mode branches below may then clear
				// that bin.
				pItemSerial.CribBin = pBin.CribBin;

				// If BatchMode=RETSC then put status in scrap
				if (BatchMode.Equals("RETUN", StringComparison.OrdinalIgnoreCase))
				{
					// RETUN, RETRP, RETSC and RETCA, compared ignoring case, force the status to
					// ReturnedUse, Repair, Scrap or Calibration. Repair clears the bin unless
					// Options MaintainBinForInRepair is on, and Scrap always clears it.
					pItemSerial.Status = (int)GaugeStatuses.ReturnedUse;
				}
				else if (BatchMode.Equals("RETRP", StringComparison.OrdinalIgnoreCase))
				{
					pItemSerial.Status = (int)GaugeStatuses.Repair;
					if (!GlobalSettingsCache.Get("Options", "MaintainBinForInRepair", false))
					{
						pItemSerial.CribBin = String.Empty;
					}
				}
				else if (BatchMode.Equals("RETSC", StringComparison.OrdinalIgnoreCase))
				{
					pItemSerial.Status = (int)GaugeStatuses.Scrap;
					pItemSerial.CribBin = String.Empty;
					// If BatchMode=RETCA then put status in calibration
				}
				else if (BatchMode.Equals("RETCA", StringComparison.OrdinalIgnoreCase))
				{
					pItemSerial.Status = (int)GaugeStatuses.Calibration;
				}
				else if (!pItemSerial.IsStatus(GaugeStatuses.InStore))	// No longer "in use" so change the status
				{
					// A plain return restores ReturnedUse, Repair or OnHold when that was the
					// previous status. It leaves the status alone when the current status is
					// already one of them, and otherwise sets InStore. A serial that is already
					// InStore is untouched.
					GaugeStatuses previous = (GaugeStatuses)pItemSerial.GetPreviousStatus();
					if (previous == GaugeStatuses.ReturnedUse
						|| previous == GaugeStatuses.Repair
						|| previous == GaugeStatuses.OnHold)
					{
						pItemSerial.Status = (int)previous;
					}
					else if (pItemSerial.Status == (int)GaugeStatuses.ReturnedUse
						|| pItemSerial.Status == (int)GaugeStatuses.Repair
						|| pItemSerial.Status == (int)GaugeStatuses.OnHold)
					{
						// Do nothing - no state change.
					}
					else
					{
						pItemSerial.Status = (int)GaugeStatuses.InStore;
					}
				}

				pItemSerial.StatusDate = t.Transdate;
				pItemSerial.SerialIDEmployee = String.Empty;	// Given to someone else? No

				// If serial ID items calibration on return, update the last count date to the same day.
				if (pBin.GetCycleCountStatisticsObject().CacheObject.AutoUpdateSerialIDOption.GetValueOrDefault((byte)0) == 1)
				{
					// On return, DateLastCount is set only when AutoUpdateSerialIDOption is
					// exactly 1.
					pItemSerial.DateLastCount = t.Transdate;
				}

				pItemSerial.Update(transaction);

				// The serial is saved before the history row, which is written with the batch
				// employee and the TRANS date.
				pItemSerial.RecordStatusHistory(transaction, this.EmployeeID, t.Transdate.Value);
			}

			if (c != null)
			{
				// User fields come from the checkout when there is one, otherwise from this
				// object, in CHECKOUT context either way.
				UserTableInfo.CopyUserFields(c, t, UserTableInfo.context.CHECKOUT);
			}
			else
			{
				UserTableInfo.CopyUserFields(this, t, UserTableInfo.context.CHECKOUT);
			}

			// Purge any outstanding checkout record for the item/serialid
			if (c != null)
			{
				// The scrap quantity == the returned qty
				if (nQty >= c.Quantity)
				{
					// Returning at least the checked-out quantity deletes the checkout. A partial
					// return keeps it, with the remaining quantity and a proportional cost:
					// returning 2 of 5 that cost 50 leaves 3 costing 30.
					c.Delete(transaction);
				}
				else
				{
					// Adjust the checkout record's current quantity,
					// adjust the cost according to how many "checked out" units are being returned.

					int qtyA = c.Quantity.Value - nQty;
					if (c.Cost != null)
						c.Cost = c.Cost * qtyA / (short)c.Quantity;
					c.Quantity = (short)qtyA;
					c.Update(transaction);
				}
			}

			// Both the station Quantity and BinQuantity grow by the returned amount before the bin
			// is saved.
			pBin.Quantity += nQty;

			pBin.BinQuantity += nQty;

			pBin.Update(transaction);
			
			// Returns post negative quantity and cost, with Binqty showing the bin after the
			// return.
			t.Quantity = -nQty;
			t.Cost = -price;
			t.Binqty = (int?)pBin.BinQuantity;

            // The same batch-id handshake as the issue path: the first TRANS of the set is saved
            // early and its number is shared.
            if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
            {
                t.Update(transaction);
                mgr.TransactionBatchId = (int?)t.Transnumber;
            }

            t.BatchId = mgr.TransactionBatchId;
            //
            // update transaction row so that the foreign crib field gets set
            this.ForceForeignCribTransaction(t);
            t.Update(transaction);

			// Only the original bin needs a delayed update here, and only when the return landed
			// in a different bin.
			if (!String.IsNullOrEmpty(strOldBin1) && !strOldBin1.Equals(pBin.CribBin))
			{
				STATION.DelayedUpdateBin(strOldBin1, DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate);
			}

			// If serial ID assembly, record the kit serial ID transactions as well.
			if (!String.IsNullOrEmpty(SerialID) && m.IsItemType(ItemTypes.Assembly))
			{
				var sKitCriteria = new KitBOM.Criteria(ItemNumber, pBin.CribBin, 1, SerialID) { ExplodeFlags = ExplodeFlags.fAllSerialID };
				// false marks the kit member transactions as a return.
				IssueBin.RecordKitMemberTransactions(transaction, t, KitBOM.Get(sKitCriteria), null, false);
			}

			TransNumber = t.Transnumber;
		}
		#endregion


		#region Staleness Tranaction Processing

		public void StaleReturnTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Posts a return for a batch captured before the serial's latest status change. Unlike
			// ReturnTransaction, it ignores checkouts and takes the consignment and price from the
			// current bin. The ItemSerial row is left as it is apart from a status history entry.
			// The bin goes through ResetBinQuantity instead of having the returned amount added.
			EMPLOYEE pEmployee = EMPLOYEE.Get(this.EmployeeID);
			INVENTRY pInventory = this.ItemObject;
			ItemSerial pItemSerial = this.ItemSerialObject;
			TRANS pTrans = null;
			STATION pOldStation = this.GetBinObject();
			string strOldBin1 = pOldStation == null ? string.Empty : pOldStation.CribBin;

			decimal price=0;

			if (pInventory==null)
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));

			if (pOldStation==null)
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));

			// It would appear that if bfodcontrol, this object wont return in the idm, ATR returns always, W/O return with custom events.
			bool bfodcontrol = pOldStation.CribObject.IsFODControl(pInventory, pEmployee);
			
		    // GetBinObject is read again here instead of pOldStation; both return _pStation.
		    int nQty = Quantity ?? GetBinObject().EffectiveDefaultQty;
			Gauge pGauge = pItemSerial != null ? pItemSerial.Gauge : null;
			string strTransactionCode;
			//
			// Added AddRule40X /S /s to have TransactionCode as SCRPR
			if (BatchMode.Equals("RETSC"))
			{
				strTransactionCode = "SCRPR";
			}
			else if (!pInventory.IsReturnable && bfodcontrol)
			{
				strTransactionCode = "RETNW";
			}
			else
			{
				strTransactionCode = "RETN";
			}

			pTrans = TRANS.Create(GetBinObject(), strTransactionCode, TransDate);

			// Use current location from item master (don't use Transfers/CHECKOUTS table to resolve the but)
			pTrans.Consignment = GetBinObject().Consignment;			
			
			pTrans.Employee = this.EmployeeID;
			pTrans.IssuedTo = this.IssuedToID;
			pTrans.SerialID = this.SerialID;
			price = GetBinObject().IssuePrice;

			if (pItemSerial != null)
			{
				pTrans.SerialID = pItemSerial.SerialID;
				string strcribbin = CribBin;
				GaugeStatuses status;
				if (BatchMode.Equals("RETUN", StringComparison.OrdinalIgnoreCase))
				{
					status = GaugeStatuses.ReturnedUse;
				}
				else if (BatchMode.Equals("RETRP", StringComparison.OrdinalIgnoreCase))
				{
					status = GaugeStatuses.Repair;
					if (!GlobalSettingsCache.Get("Options", "MaintainBinForInRepair", false))
					{
						strcribbin = String.Empty;
					}
				}
				else if (BatchMode.Equals("RETSC", StringComparison.OrdinalIgnoreCase))
				{
					status = GaugeStatuses.Scrap;
					strcribbin = String.Empty;
				}
				else if (BatchMode.Equals("RETCA", StringComparison.OrdinalIgnoreCase))
				{
					status = GaugeStatuses.Calibration;
				}
				else
				{
					status = GaugeStatuses.InStore;
				}

				// The computed status and bin go only into the history row. The TRANS employee is
				// passed as both the acting and the holding employee.
				SerialItemManager.SerialItemManager.RecordStatusHistory(pItemSerial.SerialID, (int)status, pTrans.Employee, TransDate, pTrans.Employee, String.Empty, strcribbin, pItemSerial.ParentID);
			}

			UserTableInfo.CopyUserFields(this, pTrans, UserTableInfo.context.CHECKOUT);

			//
			// Zero out existing stock level
			ResetBinQuantity(transaction, GetBinObject());
			GetBinObject().Update(transaction);

			// Quantity and cost are negative, as in ReturnTransaction. Binqty is the bin after the
			// reset.
			pTrans.Quantity = -nQty;
			pTrans.Cost = -price;
			pTrans.Binqty = GetBinObject().BinQuantity;
			
			if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
			{
				pTrans.Update(transaction);
				mgr.TransactionBatchId = pTrans.Transnumber;
			}
			
			pTrans.BatchId = mgr.TransactionBatchId;
			//
			// update transaction row so that the foreign crib field gets set
			this.ForceForeignCribTransaction(pTrans);
			pTrans.Update(transaction);
			
			if (!String.IsNullOrEmpty(strOldBin1) && !strOldBin1.Equals(CribBin))
			{
				STATION.DelayedUpdateBin(strOldBin1, DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate);
			}
			//
			// If serial ID assembly, record the kit serial ID transactions as well.
			if (!String.IsNullOrEmpty(SerialID) && pInventory.IsItemType(ItemTypes.Assembly))
			{
				var sKitCriteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID) { ExplodeFlags = ExplodeFlags.fAllSerialID };
				// Kit members of a serialized assembly get stale return rows through
				// RecordStaleKitMemberTransactions.
				RecordStaleKitMemberTransactions(transaction, pTrans, KitBOM.Get(sKitCriteria), false);
			}

			TransNumber = pTrans.Transnumber;
		}

		private void StaleIssueTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// The issue counterpart for stale batches. It uses the same price-pass loop and
			// batch-id handshake as IssueTransaction, but makes no pWO, checkout, gauge or serial
			// record updates. Returnability comes from the item alone. Serial issues call
			// ResetPlantQuantity on the bin instead of decrementing it, and every row is marked
			// TRANSAC_STALE.
			EMPLOYEE pEmployee = EMPLOYEE.Get(this.EmployeeID);
			INVENTRY pInventory = this.ItemObject;
			ItemSerial pItemSerial = this.ItemSerialObject;
			TRANS pTrans = null;
			STATION pOldStation = this.GetBinObject();
			string strOldBin1 = pOldStation == null ? string.Empty : pOldStation.CribBin;

			if (pInventory==null)
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
			
			if (pOldStation==null)
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
			decimal d;
			LotNumberManager pLotNumberManager = null;
			string strTransactionCode;
			string strBin = pOldStation.CribBin;
			bool fIsResolvedAsReturnable = pInventory.IsReturnable;

			int qtyIssueTotal, qtyIssueInterval;
			DelayedUpdateFlags dwFlags = 0;

			qtyIssueTotal = Quantity ?? GetBinObject().EffectiveDefaultQty;
			qtyIssueInterval = 0;
			if (LotNo != null && LotNo != 0)
			{
				pLotNumberManager = new LotNumberManager();
				pLotNumberManager.SetLotNumber((int)LotNo);
			}
			if (pInventory.IsItemType(ItemTypes.IssueAsNeeded))
			{
				strTransactionCode = "ISSUE";
			}
			else
			{
				strTransactionCode = "ISSRT";
			}
			
			bool bSchedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

			while(qtyIssueTotal > 0)
			{
				PendingPrice pPendingPrice = null;

				if (bSchedulePriceChange && pOldStation.PendingPriceList.Count > 0)
				{
					pPendingPrice = pOldStation.PendingPriceList[0];
				}

				if (pPendingPrice != null && pPendingPrice.Quantity > 0 && qtyIssueTotal > pPendingPrice.Quantity)
				{
					qtyIssueTotal -= (int)pPendingPrice.Quantity;
					qtyIssueInterval = (int)pPendingPrice.Quantity;
				}
				else
				{
					qtyIssueInterval = qtyIssueTotal;
				qtyIssueTotal = 0;
				}

				d = pOldStation.IssuePrice;
				decimal dTotalCost = qtyIssueInterval * d;
				pInventory.UpdateTotals(transaction, dTotalCost);
				pEmployee.UpdateTotals(transaction, dTotalCost);
				
				if (_pItemSerial == null)
				{
					// Decrement Bin Quantity by issued amount
				pOldStation.Quantity -= qtyIssueInterval;
					
				pOldStation.BinQuantity -= qtyIssueInterval;
				}
				else
				{
					pOldStation.ResetPlantQuantity();
				}
				pTrans = TRANS.Create(pOldStation, strTransactionCode, TransDate);
				pTrans.Cost = dTotalCost;
				pTrans.Employee = this.EmployeeID;
				pTrans.IssuedTo = this.IssuedToID;
				pTrans.Quantity = qtyIssueInterval;

				if (pPendingPrice != null)
				{
					if (pPendingPrice.Quantity > pTrans.Quantity)
					{
						pPendingPrice.Quantity = pPendingPrice.Quantity - pTrans.Quantity;
					}
					else
					{
						pPendingPrice.ApplyPriceChange(pOldStation);
					}
				}
				if (!fIsResolvedAsReturnable)
				{
					pOldStation.Quantity -= pTrans.Quantity;
					pTrans.UsageType = UsageTypes.Issue;
					pOldStation.UsageThisMonth = (pOldStation.UsageThisMonth ?? 0) + (pTrans.Quantity ?? 0);
				}
				pOldStation.UpdateDateLastIssue(pTrans.Transdate);

				pOldStation.Update(transaction);

				if (pItemSerial != null)
				{
					pTrans.SerialID = pItemSerial.SerialID;
					// Serial issues only add a history row with IssuedToUser; the ItemSerial
					// itself is not saved.
					SerialItemManager.SerialItemManager.RecordStatusHistory(pItemSerial.SerialID, (int)GaugeStatuses.IssuedToUser, pTrans.Employee, TransDate, pTrans.Employee, String.Empty, pItemSerial.CribBin, pItemSerial.ParentID);
				}
				
				pOldStation.DelayedUpdateBin(DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate | dwFlags);
				if (!String.IsNullOrEmpty(strBin) && !strBin.Equals(CribBin))
				{
					STATION.DelayedUpdateBin(strBin, DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate | dwFlags);
				}
				if (!String.IsNullOrEmpty(strOldBin1) && !strOldBin1.Equals(CribBin))
				{
					STATION.DelayedUpdateBin(strOldBin1, DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate | DelayedUpdateFlags.fDelayUsageUpdate | dwFlags);
				}

				//
				// Update the user fields and totals
				UserTableInfo.CopyUserFields(this, pTrans);
				UserTableInfo.UpdateUserFieldTotals(transaction, this, dTotalCost);

				if (pLotNumberManager != null)
				{
					pLotNumberManager.AdjustLotNumber(transaction, pTrans);
				}

				// HACK: CHECK for updateing be4 creating transactions for forein cribs - to make sure the batch parent ids get set so foreign cribs can be properly resolved in below
				if (!mgr.TransactionBatchId.HasValue || mgr.TransactionBatchId == 0)
				{
					pTrans.Update(transaction);
					mgr.TransactionBatchId = pTrans.Transnumber;
				}
				
				pTrans.BatchId = mgr.TransactionBatchId;
				//
				// update transaction row so that the foreign crib field gets set
				pTrans.Status = (short) TransactionStatusFlags.TRANSAC_STALE;
				ForceForeignCribTransaction(pTrans);
				pTrans.Update(transaction);

				// If we're issuing an assembly serial ID, record kit serial ID transactions as well.
				if (!String.IsNullOrEmpty(this.SerialID) && pInventory.IsItemType(ItemTypes.Assembly))
				{
					var sKitCriteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID) { ExplodeFlags = ExplodeFlags.fAllSerialID };
					// true records the kit members as issued.
					RecordStaleKitMemberTransactions(transaction, pTrans, KitBOM.Get(sKitCriteria), true);
				}
				if (qtyIssueTotal > 0)
				{
					pOldStation = pOldStation.Refresh();	// Refresh updateable
				}
			}
		   TransNumber = pTrans.Transnumber;
		}
		#endregion
		public void ReturnToRework(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Get the fod from the id.
			CHECKOUT checkout = ResolveCheckOutRecord();
			// A checkout is required. Without one, Message is set, the object turns invalid, and
			// Update throws ValidationExceptionEx with that text.
			if (checkout == null)
			{
				Message = Resources.IDS_NOCHECKOUTSMATCHDATA;
				return;
			}

		    // The rework request is built from the bin, the quantity (0 when null), the checkout
		    // Id and the set's BatchId. If the request is invalid, its own broken rules become
		    // Message.
		    var rework = ItemToRework.Create(GetBinObject(), Quantity ?? 0, "7", "RTOPN", checkout.Id, mgr.BatchId, String.Empty, -1);
			if (!rework.IsValid)
			{
				Message= rework.BrokenRulesCollection.ToString();
				return;
			}
			rework.Update(transaction);
			TransNumber = rework.TransNumber;
		}

		private void ReturnNew(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Returns unissued stock of a non-serialized item into its bin. When no bin was
			// resolved, a temporary bin is created in Crib and saved. Quantities grow; usage and
			// the item and employee totals shrink by the return. The TRANS row carries RETNW with
			// negative quantity and cost.
			EMPLOYEE r = EMPLOYEE.Get(this.EmployeeID);
			INVENTRY m = this.ItemObject;
		    TRANS pTrans;
			STATION pCurrentBin = this.GetBinObject();
			if (m == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
			}

			if (m.IsSerialized)
			{
				throw new ValviVik.PrireZa.Util.WxException(Resources.IDS_TRANSACTIONNOTALLOWEDONSERIALIZEDITEM);
			}

			if (pCurrentBin == null)
			{
                pCurrentBin = BinManager.BinManager.CreateTemporaryBin(this.Crib, m.ItemNumber);
				pCurrentBin.Update(transaction);
			}
			if (pCurrentBin == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
			}
			LotNumberManager pLotNumberManager = null;

			if (m == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(string.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
			}

            // If bfodcontrol is true, this shouldn't return
            bool fIsResolvedAsReturnable = (pCurrentBin.CribObject.IsFODControl(m, r)) ? true : m.IsReturnable;
			
			int nQty = Quantity ?? pCurrentBin.EffectiveDefaultQty;

			if (this.LotNo.GetValueOrDefault() != 0)
			{
				pLotNumberManager = new LotNumberManager();
				pLotNumberManager.SetLotNumber((int)LotNo);
			}

			string strTranCode = "RETNW";
			// Change/Bypass requested effective price at a bin.
            bool bSchedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);
            // With scheduled price changes on, the first pending price's quantity grows by the
            // returned units.
            if (bSchedulePriceChange == true)
            {
                PendingPrice pricingObj = null;
                if (bSchedulePriceChange == true && pCurrentBin.PendingPriceList.Count > 0)
                {
                    pricingObj = pCurrentBin.PendingPriceList[0];
                }
                if (pricingObj != null)
                {
                    PendingPrice p = pricingObj;
                    p.Quantity = p.Quantity + nQty;
                }
            }
			decimal price = pCurrentBin.IssuePrice;

			// Totals are reduced: 3 units at 4.00 pass -12.00 to the item, employee and user-field
			// totals.
			decimal total = nQty * price;
			m.UpdateTotals(transaction, -total);
			r.UpdateTotals(transaction, -total);

			pCurrentBin.BinQuantity = (pCurrentBin.BinQuantity ?? 0) + nQty;
			pCurrentBin.Quantity = (pCurrentBin.Quantity ?? 0) + nQty;

			pTrans = TRANS.Create(pCurrentBin, strTranCode, TransDate);
			pTrans.Cost = -total;
			pTrans.Employee = this.EmployeeID;
			pTrans.IssuedTo = this.IssuedToID;
			pTrans.Quantity = -nQty;
			pTrans.UsageType = UsageTypes.Issue;
			pCurrentBin.UsageThisMonth = (pCurrentBin.UsageThisMonth ?? 0) - nQty;

			pCurrentBin.Update(transaction);

			// Any checkout for the serial is purged, or, at High RFID reliability, the RFID's
			// checkout.
			PurgeCheckOutRecord(transaction);

			pCurrentBin.DelayedUpdateBin(DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate);

			UserTableInfo.CopyUserFields(this, pTrans);
			UserTableInfo.UpdateUserFieldTotals(transaction, this, -total);
		
			if (pLotNumberManager != null)
			{
				pLotNumberManager.AdjustLotNumber(transaction, pTrans);
			}

			// HACK: CHECK for updateing be4 creating transactions for forein cribs - to make sure the batch parent ids get set so foreign cribs can be properly resolved in below
			if (!mgr.TransactionBatchId.HasValue || mgr.TransactionBatchId == 0)
			{
				pTrans.Update(transaction);
				mgr.TransactionBatchId = pTrans.Transnumber;
			}

			pTrans.BatchId = mgr.TransactionBatchId;
			//
			// update transaction row so that the foreign crib field gets set
			ForceForeignCribTransaction(pTrans);
			pTrans.Update(transaction);

			TransNumber = pTrans.Transnumber;
		}

		private void CountTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// A negative count is rejected. When the bin has a positive capacity, a count above it
			// is also rejected: capacity 100 with a count of 120 sets the capacity message and
			// posts nothing.
			if (Quantity < 0)
			{
				Message = Resources.IDS_QUANTITYOUTOFRANGE;
				return;
			}

			if (_pStation.BinCapacity != null && _pStation.BinCapacity > 0 && Quantity > _pStation.BinCapacity)
			{
				Message = Resources.IDS_QUANTITYEXCEEDSBINCAPACTIY;
				return;
			}

			// Serial counts only move DateLastCount forward to TransDate; an older count changes
			// nothing.
			if (_pItemSerial != null)
			{
				if (_pItemSerial.DateLastCount == null || _pItemSerial.DateLastCount < this.TransDate)
				{
					_pItemSerial.DateLastCount = TransDate;
					_pItemSerial.Update(transaction);
					_pStation.DelayedUpdateBin(DelayedUpdateFlags.fDelayMinMaxUpdate);
				}
			}
			else
			{
				// Non-serial counts go through BinQuantityChanger with the employee, the count
				// time, an optional reason code and, when Purchasing AdjustUsage is on, the usage
				// update flag.
				var bcq = BinQuantityChanger.Create(_pStation, (int)Quantity);
				bcq.EmployeeId = EmployeeID;
				bcq.CountDateTime = TransDate;
				
				if (!String.IsNullOrEmpty(_pBatchLog.BatchReasonCode))
				{
					bcq.ReasonCode = _pBatchLog.BatchReasonCode;
				}

				if (GlobalSettingsCache.Get("Purchasing", "AdjustUsage", false))
				{
					bcq.CountOptions = InventoryManager.CountFlags.fRecordCounted | InventoryManager.CountFlags.fUpdateUsage;
				}
				else
				{
					bcq.CountOptions = InventoryManager.CountFlags.fRecordCounted;
				}

				bcq.Update(transaction);
			}
		}

		internal bool ForceForeignCribTransaction(TRANS t)
		{
			// For RFID batches whose TRANS bin lies in a crib other than Crib, the row is
			// re-homed: the bin moves to OtherCribBin, Bin and CribBin are cleared, and Crib
			// becomes this crib. With Crib 2 and a bin in crib 5, the row is booked to crib 2.
			// Returns whether the row was changed.
			if (RFIDNo != 0 && !String.IsNullOrEmpty(t.CribBin) && STATION.CribOf(t.CribBin)!=this.Crib)
			{
				t.OtherCribBin = t.CribBin;
				t.Bin = null;
				t.CribBin = null;
                t.Crib = (short)this.Crib;
				return (true);
			}
			return false;
		}

		internal bool ResetBinQuantity(TransactionContext context, STATION station)
		{
			// Always returns true. The only work is ResetPlantQuantity on the station, which the
			// caller still has to save.
			station.ResetPlantQuantity();
			return true;
		}

		internal void RecordStaleKitMemberTransactions(TransactionContext context, TRANS t, KitBOM KitBOM, bool bIssue)
		{
            //This method is used to record for the new rules

			bool bInstall = false;

			// This routine is meant to take care of recording assembly component serial ID transaction (when and where possible).
			bool bRecordGauges = GlobalSettingsCache.Get("Options", "AssemblyTransGauge", false);
			// Settings decide which components get their own rows. Serialized components use
			// AssemblyTransInspected when inspected and AssemblyTransGauge otherwise; other types
			// use AssemblyTransSerialized. Components without a serial ID are dropped unless
			// AssemblyTransIncludeMissing is on, which it is by default.
			bool bRecordSerialized = GlobalSettingsCache.Get("Options", "AssemblyTransSerialized", false);
			bool bRecordInspected = GlobalSettingsCache.Get("Options", "AssemblyTransInspected", false);

			foreach (KitEssence ess in KitBOM.GetSerializedComponents())
			{
				bInstall = false;

				if (ess.ItemType == ItemTypes.Serialized)
				{
					if (ess.InspectedTool)
					{
						if (bRecordInspected)
						{
							bInstall = true;
						}
					}
					else if (bRecordGauges)
					{
						bInstall = true;
					}
				}
				else if (bRecordSerialized)
				{
					bInstall = true;
				}

				if (String.IsNullOrEmpty(ess.SerialId) && !GlobalSettingsCache.Get("Options", "AssemblyTransIncludeMissing", true))
				{
					bInstall = false;
				}

				if (!String.IsNullOrEmpty(ess.SerialId))
				{
					// A history row is written for each component with a serial ID, InKit on issue
					// and ReturnedToKit on return, whether or not a TRANS row follows.
					SerialItemManager.SerialItemManager.RecordStatusHistory(ess.SerialId, bIssue ? (int)GaugeStatuses.InKit : (int)GaugeStatuses.ReturnedToKit, t.Employee, this.TransDate, t.Employee, String.Empty, KitBOM.CribBin, KitBOM.KitSerialId);
				}

				if (bInstall)
				{
                    //This code works a little differently as it uses the trans object as the reference to create the TRANS object
				    TRANS newTranRecord = t.CloneForCreate();

				    // Each row is cloned from the assembly TRANS, with code ISSKT or RETKT,
				    // quantity 1, zero bin quantity and cost, and the component's item and serial
				    // ID.
				    if (bIssue)
				    {
				        newTranRecord.TypeDescription = "ISSKT";
				    }
				    else
				    {
				        newTranRecord.TypeDescription = "RETKT";
				    }

				    newTranRecord.Item = ess.ItemNumber;
				    newTranRecord.Quantity = 1;
				    newTranRecord.Binqty = 0;
				    newTranRecord.Cost = (decimal) 0;
				    newTranRecord.SerialID = ess.SerialId;

				    newTranRecord.Update(context);

                    //Update Status for the TRANS which was just created, also note that the update method was called before
                    //This needs to be called after the first update statement 
				    newTranRecord.Status = (short) TransactionStatusFlags.TRANSAC_STALE;
				    newTranRecord.Update(context);
				}
			}
		}
		#region CHECKOUT / RFID Processing

		internal void PurgeCheckOutRecord(TransactionContext context)
		{
			// Serial batches delete every CHECKOUT row for SerialID. Other batches purge the
			// RFID's checkout only at High reliability, and otherwise nothing is removed.
			if (_pItemSerial != null)
			{
				CHECKOUT.Delete(context, "SERIALID={0}", SerialID);
			}
			else if (this.CheckRFIDReliability() >= RFIDReliability.High)
			{
				RFIDObject.PurgeCheckOutRecord(context);
			}
		}

		/// <summary>
		/// An overload that passes bFindPermanent false, so a temporary bin the serial already sits
		/// in is kept. IssueTransaction uses it.
		/// </summary>
		internal static void ResolveSerialIDBinRecord(TransactionContext transaction, ItemSerial is1, int Crib, ref STATION _station, out bool bGeneratedTemporaryBin)
		{
			// This routine is originally based off of CMTRANSACTIONBASE::ResolveSerialIDBinRecord,
			// but has been integrated into the logic a bit better better allowing for more legacy-like
			ResolveSerialIDBinRecord(transaction, is1, Crib, false, ref _station, out bGeneratedTemporaryBin);
		}

		/// <summary>
		/// Picks the bin a serial ID transaction should use in crib Crib, and may replace _station.
		/// When no bin was given, or Crib is not the serial's effective home crib, a stored
		/// previous bin or an area bin is used if the return option allows it; otherwise a
		/// return-to-home-crib transfer is created. When the bin sits in another crib outside the
		/// same area, the home bin, an area bin or a new temporary bin is used.
		/// </summary>
		internal static void ResolveSerialIDBinRecord(TransactionContext transaction, ItemSerial is1, int Crib, bool bFindPermanent, ref STATION _station, out bool bGeneratedTemporaryBin)
		{
			// This routine is originally based off of CMTRANSACTIONBASE::ResolveSerialIDBinRecord,
			// but has been integrated into the logic a bit better better allowing for more legacy-like
			bGeneratedTemporaryBin = false;

			string strBin = String.Empty;
			// The || short-circuits, so GetEffectiveHomeCrib and its strBin output are read only
			// when a bin was passed in.
			if (_station == null || Crib != is1.GetEffectiveHomeCrib(out strBin))
			{
				if (is1.GetHomeCribReturnOption() == ItemSerial.ReturnOptions.ReturnToStoredLocation)
				{
					// Should we use previously assigned location for the item? (EJ-5282)
					STATION stn;
					string strPreviousBin = is1.LocatePreviousBin(Crib);
					if (!String.IsNullOrEmpty(strPreviousBin))
					{
						stn = STATION.Get(strPreviousBin);
					}
					else
					{
						stn = BinLocator.GetBinObjectInArea(Crib, is1.ItemNumber, false);	//No assumption inserted for the area process
					}
					if (stn != null)
					{
						// Cancel any outstanding transfers to clean up the stranded transfers.
						TransferManager.DeleteSerializedTrackingTransfers(transaction, is1.SerialID);
						_station = stn;
						// HomeCrib is aligned with the found bin only when the serial already had
						// a non-zero home crib.
						if (is1.HomeCrib.GetValueOrDefault(0) != 0)
						{
							// Force the item's home crib value to match the station
							is1.HomeCrib = _station.Crib;
						}
						Logger.LogDebug("Batch: Reassigned Serial ID '{0}' to home crib '{1}'",is1.SerialID, Crib);
						
						// The early return also skips the permanent-bin preference below.
						return;	// We're done, proceed with return transaction
					}
				}
				
				// Create a "create return to home crib" transfer
				Transfers r = TransferManager.CreateReturnToHomeCribTransfer(transaction, is1, Crib);
				_station = STATION.Get(r.CribBinFrom);
				// A bin taken from the transfer counts as temporary, which later suppresses the
				// quantity decrements in IssueTransaction.
				bGeneratedTemporaryBin = true;
				Logger.LogDebug("Batch: Created return to home crib transfer #{0} for Serial ID '{1}'", r.Counter, is1.SerialID);
			}
			else if (_station.Crib != Crib)
			{
				TransferManager.DeleteSerializedTrackingTransfers(transaction, is1.SerialID);
				if (!ValviVik.PrireZa.Data.Crib.InSameArea((int)_station.Crib, Crib))
				{
					if (!String.IsNullOrEmpty(strBin))
					{
						_station = STATION.Get(strBin);
					}
					else
					{
						_station = BinLocator.GetBinObjectInArea(Crib, is1.ItemNumber, false);	//No assumption inserted for the area process
					}
					if (_station == null)
					{
						_station = BinManager.BinManager.CreateTemporaryBin(transaction, Crib, is1.ItemNumber);
						bGeneratedTemporaryBin = true;
						Logger.LogDebug("Batch: Created temporary bin '{0}' for Serial ID '{1}'", _station.CribBin, is1.SerialID);
					}
				}
			}
			// (EJ-5282 : Prefer permanent HOME CRIB bins over temporary ones.)
			if (!bGeneratedTemporaryBin && _station.IsBinType(STATION.BinTypes.Temporary) && bFindPermanent)
			{
				// With bFindPermanent, a temporary bin in the same crib or area is swapped for the
				// home bin or, failing that, an area bin. It stays if neither exists.
				if (_station.Crib == Crib || ValviVik.PrireZa.Data.Crib.InSameArea((int)_station.Crib, Crib))
				{
					STATION stn;
					if (!String.IsNullOrEmpty(strBin))
					{
						stn = STATION.Get(strBin);
					}
					else
					{
						stn = BinLocator.GetBinObjectInArea(Crib, is1.ItemNumber, false);	//No assumption inserted for the area process
					}
					if (stn != null)
					{
						_station = stn;
						Logger.LogDebug("Batch: Reassigned Serial ID '{0}' to home crib '{1}'", is1.SerialID, Crib);
					}
				}
			}
		}

		public CHECKOUT ResolveCheckOutRecord()
		{
			// Serial batches match on SerialID only. Other batches first try the RFID number at
			// Medium reliability or better. Next, when a bin resolved, they try bin plus
			// issued-to, then item plus issued-to. When only the item resolved, they try item plus
			// issued-to. Returns null when nothing matches.
			CHECKOUT rc = null;

			if (_pItemSerial != null)
			{
				rc = CHECKOUT.GetFirst("SerialID={0}", String.Empty, SerialID);
			}
			else
			{
				if (this.CheckRFIDReliability() >= RFIDReliability.Medium)
				{
					rc = CHECKOUT.GetFirst("CheckOutRFIDNo={0}", String.Empty, RFIDNo);
				}
				if (rc == null)
				{
					if (_pStation != null)
					{
						rc = CHECKOUT.GetFirst("CribBin={0} AND Employee={1}", String.Empty, CribBin, IssuedToID);
						if (rc == null)
						{
							rc = CHECKOUT.GetFirst("Item={0} AND Employee={1}", String.Empty, ItemNumber, IssuedToID);
						}
					}
					else if (_pInventory != null)
					{
						rc = CHECKOUT.GetFirst("Item={0} AND Employee={1}", String.Empty, ItemNumber, IssuedToID);
					}
				}
			}

			return rc;
		}

		/// <summary>
		/// Determines whether the batch transaction is reliable at which RFID tag level
		/// </summary>
		/// <returns></returns>
		public RFIDReliability CheckRFIDReliability()
		{
			// Low means the tag names the same bin, item or serial as this batch, according to its
			// TagType. Medium adds that the tag's last crib equals Crib. High adds that its last
			// transaction came before TransDate by less than RFID_SANITY_MINUTES. So 30 minutes
			// before gives High, while 90 minutes before, or any later time, stays Medium.
			var retval = RFIDReliability.None;
			if (RFIDObject != null)
			{
				switch (RFIDObject.TagType)
				{
					case RFID.TagTypes.Bin:
						if (String.Equals(this.CribBin, RFIDObject.CribBin))
							retval = RFIDReliability.Low;
						break;
					case RFID.TagTypes.Item:
						if (String.Equals(this.ItemNumber, RFIDObject.ItemNumber))
							retval = RFIDReliability.Low;
						break;
					case RFID.TagTypes.SerialId:
						if (this._pItemSerial != null && String.Equals(this.SerialID, RFIDObject.SerialID))
							retval = RFIDReliability.Low;
						break;
				}

				//
				// Is it from the "same" crib & time?
				if (retval > 0)
				{
					if (RFIDObject.LastCrib == this.Crib)
					{
						retval = RFIDReliability.Medium;
						if (RFIDObject.LastTransaction < this.TransDate)
						{
							if (((TimeSpan)((DateTime)this.TransDate - (DateTime)RFIDObject.LastTransaction)).TotalMinutes < RFID_SANITY_MINUTES)
							{
								retval = RFIDReliability.High;
							}
						}
					}
				}

			}

			return retval;
		}

		/// <summary>
		/// The order matters: callers compare with &gt;=, so High satisfies a Medium requirement.
		/// </summary>
		public enum RFIDReliability
		{
			None = 0,
			Low,
			Medium, 
			High
		}

		#endregion

		public void TransferTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Completes a transfer named by the scanned transfer id. TRANS moves a single transfer
			// into the resolved bin and needs that bin. TRACK records a tracking crib, which must
			// be non-zero and must exist. Every rejection sets Message and returns, so Update then
			// throws with that text.
			int nTransactionID;
			bool bIsGroup;
			bool bIsSiteToSite;
			int trackingCrib = 0;
			string strCribBin = String.Empty;
		    BatchLog pBatchLog = this._pBatchLog;
		    bool isATransfer = false;
            bool isTransTransaction = false;
		    if(0 == String.Compare("TRANS", BatchMode, StringComparison.OrdinalIgnoreCase))
            {
                isTransTransaction = true;
                if (this._pStation != null)
			    {
				    strCribBin = this._pStation.CribBin;
			    }
			    else
			    {
				    Message = Resources.IDS_DESTINATIONCRIBBINNOTSPECIFIED;
				    return;
			    }
            }
            else if (0 == String.Compare("TRACK", BatchMode, StringComparison.OrdinalIgnoreCase))
            {
                isATransfer = true;
                trackingCrib = 0;
			    if (pBatchLog.BatchCrib.HasValue)
			    {
				    trackingCrib = (int)pBatchLog.BatchCrib.Value;
			    }

			    if (trackingCrib != 0)
			    {
				    if (ValviVik.PrireZa.Data.Crib.GetCachedCrib(trackingCrib) == null)
				    {
					    Message = String.Format(Resources.IDS_CRIBUDOESNOTEXIST, trackingCrib);
					    return;
				    }
			    }
			    else
			    {
				    Message = Resources.IDS_DESTINATIONCRIBNOTSPECIFIED;
				    return;
			    }
            }

			// A zero id means the scan was empty or did not parse as a number.
			nTransactionID = ExtractTransferID(pBatchLog.BatchTransferID, out bIsGroup, out bIsSiteToSite);
			if (nTransactionID == 0)
			{
				// bad id
				Message = String.Format(Resources.IDS_TRANSFERIDNOTPROPERLYFORMATTEDS, pBatchLog.BatchTransferID);
				return;
			}

			// can't do a move as part of a group tranfer
			if (bIsGroup)
			{
				// Group ids can only be tracked; a TRANS into a bin is refused.
				if (isTransTransaction)
				{
					Message = String.Format(Resources.IDS_SGROUPCANBETRACKEDBUTNOTTRANSFERREDINTOCRIBBINS, pBatchLog.BatchTransferID, strCribBin);
					return;
				}
			}

			if (!bIsGroup)
			{
				if (bIsSiteToSite)
				{
					// Site-to-site ids are mapped to local counters; an unknown site id maps to 0.
					nTransactionID = SiteTransferID2LocalTransferID(nTransactionID);
				}

				TransferRequest trq = null;
				Transfers t = null;
				TransferManager tmgr;
				if ((t = Transfers.Get(nTransactionID)) != null)
				{
					trq = TransferRequest.Create(t, TransferFlags.BatchTransfer);

                    // In batch mode, a serialized transfer must name its own serial ID.
                    if (t.Serialized == 1 && String.IsNullOrEmpty(t.SerialId))
					{
						Message = String.Format(Resources.IDS_TRANSFEROFSERIALIZEDITEMNOTPERMITTEDINBATCHMODE, t.ItemNumber);
						return;
					}

			        if (isTransTransaction)
			        {
				        // The destination may not be the source bin. A bin other than the
				        // transfer's target is also refused when the batch item differs from the
				        // transfer's item.
				        if (String.Compare(strCribBin, t.CribBinFrom, StringComparison.CurrentCultureIgnoreCase) == 0)
				        {
					        Message = String.Format(Resources.IDS_DESTINATIONCRIBBINNOTALLOWTOMATCHORIGINALSOURCECRIBBINS, strCribBin);
					        return;
				        }
				        if (String.Compare(strCribBin, t.CribBinTo, StringComparison.CurrentCultureIgnoreCase) != 0 && _pInventory != null && !_pInventory.ItemNumber.Equals(t.ItemNumber, StringComparison.CurrentCultureIgnoreCase))
				        {
					        Message = String.Format(Resources.IDS_DESTINATIONCRIBBINSDOESNOTHOLDITEMNUMBERS, strCribBin, t.ItemNumber);
					        return;
				        }
                    }
                    else if (isATransfer)
                    {
                        trq.Flags |= TransferFlags.Track;
                        trq.TrackingCrib = trackingCrib;
                    }

					if (isTransTransaction)
					{
						trq.CribBinTo = strCribBin;
					}

					// The whole transfer quantity moves, or 0 when the transfer has none.
					trq.TsfQuantity = t.Quantity ?? 0;

					tmgr = TransferManager.Create();
					tmgr.AddTransfer(trq);

					if (pBatchLog.BatchTransDate.HasValue)
					{
						tmgr.BatchTransDate = pBatchLog.BatchTransDate.Value;
					}

					// The request is validated only after it has been added to the manager and
					// dated. An invalid request stops before tmgr.Update runs.
					if (!trq.IsValid)
					{
						Message = trq.BrokenRulesCollection.ToString();
						return;
					}
					tmgr.Update(transaction);

					// A saved request that did not reach Complete reports its own ErrorMessage.
					if (!trq.IsFlagSet(TransferFlags.Complete))
					{
						Message = trq.ErrorMessage;
						return;
					}
				}
				else
				{
					// transfer id not found
					Message = Resources.IDS_TRANSFERIDNOTVALID;
					return;
				}
			}
			else // group/multitransfer
			{
				if (bIsSiteToSite)
				{
					nTransactionID = SiteGroupTransferID2LocalGroupTransferID(nTransactionID);
				}

                // Each transfer in the group is tracked with its own manager, so a failure records
                // Message and moves on to the next one. When some fail, a summary replaces the
                // last error, so 3 done out of 4 reports only that 3 of 4 were processed.
                WORMapperBusinessListBase<Transfers> lr = Transfers.GetList("Transfers.TransferBatchID={0}", String.Empty, nTransactionID);

				if (lr.Count > 0)
				{
					TransferManager tmgr;
					int count = 0;
					int done = 0;

					foreach (Transfers t in lr)
					{
						++count;

                        var trq = TransferRequest.Create(t, TransferFlags.Track | TransferFlags.BatchTransfer);

						if (trq != null)
						{
							trq.TrackingCrib = trackingCrib;

							tmgr = TransferManager.Create();
							tmgr.AddTransfer(trq);

							if (pBatchLog.BatchTransDate.HasValue)
							{
								tmgr.BatchTransDate = pBatchLog.BatchTransDate.Value;
							}

							trq.TsfQuantity = t.Quantity ?? 0;

							if (!trq.IsValid)
							{
								Message = trq.BrokenRulesCollection.ToString();
								continue;
							}
							tmgr.Update(transaction);

							if (!trq.IsFlagSet(TransferFlags.Complete))
							{
								Message = trq.ErrorMessage;
								continue;
							}
							++done;
						}
					}
					if (count > done)
					{
						Message = String.Format(Resources.IDS_ONLYUOFUWEREPROCESSEDSUCCESSFULLY, done, count);
					}
				}
			}
		}

		/// <summary>
		/// Returns the local Counter of the first transfer carrying this site number, or 0 when
		/// none matches.
		/// </summary>
		private int SiteTransferID2LocalTransferID(Int32 SiteTransferID)
		{
			int iID = 0;
			Transfers t = Transfers.GetFirst("Transfers.SiteTransferNo={0}", String.Empty, SiteTransferID);
			if (t != null)
			{
				iID = t.Counter;
			}
			return iID;
		}
		/// <summary>
		/// Returns the local TransferBatchId of the first transfer carrying this site group number,
		/// or 0 when none matches or the id is null.
		/// </summary>
		private int SiteGroupTransferID2LocalGroupTransferID(int SiteGroupTransferID)
		{
			int iID = 0;
			Transfers t = Transfers.GetFirst("Transfers.SiteTransferBatchID={0}", String.Empty, SiteGroupTransferID);
			if (t != null)
			{
				iID = t.TransferBatchId.GetValueOrDefault();
			}
			return iID;
		}

		/*
		 * function:	CBatchManager::ExtractTransferID
		 *
		 * description:	Extracts the transfer id from the "legacy" barcode form.  Note that this implies that we need
		 *				to look at multiple "legacy" symbology mask forms.. The DLL programmers have thrown a monkey into the works
		 *				by allowing customers to define different symbology mask strings.  For newer programmers, you will need to check
		 *				to see that the correct set of symbologies are being look for.  If a is being missed, there is a change to a user
		 *				issue:  ie. With a CODE39 symbology, the scanner makes *four* passes through the barcode.. A $ $0 $U and $T.. the
		 *				wind-upp winCE dlls however have a different symbology mask... they choose to convert the code to their IT symbology
		 *				which has no prefix substitution.. if you were to see whether the codes contains a $0 for instance, then any time this
		 *				is encounterd you would assume you are looking at a $0 and if you count the characters, and you accidently pull back a subset, the
		 *				database record lookup will fail because it can't find the unique into a 14 character item string (the missed three characters).. this
		 *				may manifest itself to the user as a "transfer not found" from the database fetch.
		 *				
		 * NOTE TO DLL PROGRAMMERS: ALWAYS DO YOUR LEGACY SYMBOLOGY CHECKS AS THOUGH THE USER HAS DISABLED THIS CODE.. KEEP A TEST FOR ALL THREE ARRAYS
		 * AND DO-TEST FOR EACH OF THESE IN THE ONESCAN TEST HARNESS TO INSURE YOUR SCAN WILL WORK NO MATTER WHAT SYMBOLOGY THE USER HAPPENS TO BE USING.
		 */
		private int ExtractTransferID(string p, out bool fGroup, out bool fSite2Site)
		{
			// The barcode identifier decides the kind: $TG sets fGroup, $U sets fSite2Site, $UG
			// sets both, and $T sets neither; the extracted value is then parsed. With any other
			// identifier the whole input is parsed instead, so 12345 gives 12345. A failed parse
			// leaves 0.
			int nReturn = 0;

			fGroup = false;
			fSite2Site = false;
			if (!string.IsNullOrEmpty(p))
			{
				string strToParse;
				switch (BarCodeResolver.GetBarCodeID(p, out strToParse))
				{
					case "$TG":
						fGroup = true;
						break;
					case "$U":
						fSite2Site = true;
						break;
					case "$UG":
						fSite2Site = true;
						fGroup = true;
						break;
					case "$T":
						break;
					default:
						strToParse = p;
						break;
				}

				Int32.TryParse(strToParse, out nReturn);
			}

			return nReturn;
		}

		private void StockTransaction(TransactionContext transaction, BatchTransactionSet mgr)
		{
			// Adds stock of a non-serialized item to its resolved bin: BinQuantity and Quantity
			// grow by Quantity. A STOCK TRANS row with a positive quantity is posted under the
			// set's batch id, costed at quantity times issue price with Backflush usage, so 10
			// units at 1.50 cost 15.00.
			INVENTRY m = this.ItemObject;
			TRANS t = null;
			STATION pCurrentBin = this.GetBinObject();
			if (m == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
			}
			else if (m.IsSerialized)
			{
				throw new ValviVik.PrireZa.Util.WxException(Resources.IDS_TRANSACTIONNOTALLOWEDONSERIALIZEDITEM);
			}
			else if (pCurrentBin == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
			}

			decimal price;
			LotNumberManager pLotNumberManager = null;
			if (m == null)
			{
				throw new ValviVik.PrireZa.Util.WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
			}
			if (this.LotNo != null && this.LotNo != 0)
			{
				pLotNumberManager = new LotNumberManager();
				pLotNumberManager.SetLotNumber((int)LotNo);
			}
			string ltype;
			ltype = "STOCK";	// Legacy hard-coded value
			decimal total;
			price = pCurrentBin.IssuePrice;
			total = (this.Quantity ?? 0) * price;
			pCurrentBin.BinQuantity = (pCurrentBin.BinQuantity ?? 0) + this.Quantity;
			pCurrentBin.Quantity = (pCurrentBin.Quantity ?? 0) + this.Quantity;
			t = TRANS.Create(pCurrentBin, ltype, TransDate);
			t.Cost = total;
			t.Employee = this.EmployeeID;
			t.Quantity = this.Quantity;
			t.UsageType = UsageTypes.Backflush;

			pCurrentBin.Update(transaction);

			pCurrentBin.DelayedUpdateBin(DelayedUpdateFlags.fDelayInactiveItemUpdate | DelayedUpdateFlags.fDelayMinMaxUpdate);

			UserTableInfo.CopyUserFields(this, t);

			if (pLotNumberManager != null)
			{
				pLotNumberManager.AdjustLotNumber(transaction, t);
			}
			// HACK: CHECK for updateing be4 creating transactions for forein cribs - to make sure the batch parent ids get set so foreign cribs can be properly resolved in below
			if (!mgr.TransactionBatchId.HasValue || mgr.TransactionBatchId == 0)
			{
				t.Update(transaction);
				mgr.TransactionBatchId = t.Transnumber;
			}

			t.BatchId = mgr.TransactionBatchId;
			//
			// update transaction row so that the foreign crib field gets set
			ForceForeignCribTransaction(t);
			t.Update(transaction);

			TransNumber = t.Transnumber;
		}
		#endregion

		#region BUSINESS RULES OVERRIDES

		protected override void AddBusinessRules()
		{
			// The trailing number on AddRule is the rule's priority within one property, so
			// StringRequired runs before ValidateBatchMode and AllowedActionsRule on BatchMode.
			// AddDependentProperty(A, B) re-checks B's rules when A changes: an ItemNumber change
			// re-runs the BatchMode rules, and a CribBin change re-runs the ItemNumber rules.
			base.AddBusinessRules();

			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, BatchModeProperty, 1);
			ValidationRules.AddRule<BatchAssistant>(ValidateBatchMode, BatchModeProperty, 2);
			ValidationRules.AddRule<BatchAssistant>(AllowedActionsRule, BatchModeProperty, 3);
			ValidationRules.AddDependentProperty(ItemNumberProperty, BatchModeProperty);

			// The qualifier rule is the entry point. It fills SerialID, CribBin or ItemNumber, or
			// their objects, and their own rules then cascade into bin and item resolution.
			ValidationRules.AddRule<BatchAssistant>(ValidateBatchItemQualifier, BatchItemQualifierProperty);

			//
			// should get flagged when the batch is in error
			ValidationRules.AddRule<BatchAssistant>(MessageIndicator, MessageProperty);

            //
            // MUST HAVE ITEM NUMBER (if not resolved already by serialid or binnumber)
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(ItemNumberProperty, INVENTRYObjectProperty), 1);
            // ItemNumber is first checked for an existing record; then a mismatched serial ID is
            // dropped, and then a unique bin is looked up.
            ValidationRules.AddRule<BatchAssistant>(ClearSerialIDOnItemMismatch,ItemNumberProperty, 2);
            ValidationRules.AddRule<BatchAssistant>(ItemNumberHasUniqueCribBin, ItemNumberProperty, 3);
            // 
			// Serial id must have bin
			ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(SerialIDProperty, ItemSerialObjectProperty), 1);
			// A resolved serial ID pushes its bin and item into CribBin and ItemNumber.
			ValidationRules.AddRule<BatchAssistant>(SerialIDMustHaveBinAssignment, SerialIDProperty, 2);

			//
			// MUST HAVE BIN NUMBER
			ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty, STATIONObjectProperty), 1);
			// A resolved bin overrides ItemNumber with the bin's item.
			ValidationRules.AddRule<BatchAssistant>(SyncCribBinAndItem, CribBinProperty);
			ValidationRules.AddDependentProperty(CribBinProperty, ItemNumberProperty);

			//
			// MUST HAVE EMPLOYEE
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, EmployeeIDProperty, 1);
			// Slash-prefixed IDs that are set after loading are masked and resolved again before
			// the key-exists check; the issued-to rules below do the same.
			ValidationRules.AddRule<BatchAssistant>(HandleEmployeeSlash, EmployeeIDProperty, 2);
			ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(EmployeeIDProperty, EMPLOYEE1ObjectProperty), 3);

			//
			// MUST HAVE ISSUED TO Employee
			ValidationRules.AddRule<BatchAssistant>(HandleIssuedToSlash, IssuedToIDProperty, 1);
			ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(IssuedToIDProperty, EMPLOYEE2ObjectProperty), 2);
	   
			// Each of the six user fields in UserTableInfoList.GlobalList gets a slash-stripping
			// rule and a user field rule. The user field rule runs in CHECKOUT context and treats
			// inactive values as errors.
			for (int nIndex = 0; nIndex < 6; ++nIndex)
			{
				var itd = UserTableInfoList.GlobalList[nIndex];
				ValidationRules.AddRule<BatchAssistant>(HandleUserFieldSlash, itd.FieldName, 1);
				ValidationRules.AddRule(UserFieldRules.ValidateUserField, new UserFieldRuleArgs(itd.FieldName, itd, UserTableInfo.context.CHECKOUT) { InactiveSeverity = RuleSeverity.Error }, 2);

				// Need to examine dependent properties to see if user table cache needs to be prefetched
				if (itd.IsUsed())
				{
					// For a field in use, a change to UserTableContext re-runs that field's rules.
					ValidationRules.AddDependentProperty("UserTableContext", itd.FieldName);
				}
			}

			// Both crib numbers must name existing cribs; the check is made by property name.
			ValidationRules.AddRule(CustomRules.CribExists, "BatchHomeCrib");
			ValidationRules.AddRule(CustomRules.CribExists, "BatchCrib");
		}

		protected static bool ValidateBatchMode(BatchAssistant target, RuleArgs e)
		{
			// An empty mode passes here because StringRequired already reports it. An unknown code
			// fails and sets StopProcessing, so the later BatchMode rules do not run on it.
			bool retval = true;

			if (!String.IsNullOrEmpty(target.BatchMode) && !BatchTransCodeList.GetList().ContainsKey(target.BatchMode))
			{
				e.Description = String.Format(Resources.IDS_UNRECOGNIZEDTRANSACTIONCODES, target.BatchMode);
				e.StopProcessing = true;
				retval = false;
			}

			return retval;
		}

		protected static bool ClearSerialIDOnItemMismatch(BatchAssistant target,RuleArgs e)
		{
            // Drops SerialID when the item is not serialized or the serial belongs to a different
            // item. This rule never fails, and clearing SerialID re-runs the serial rules.
            if (target._pInventory != null)
            {
                if (!target._pInventory.IsSerialized && !String.IsNullOrEmpty(target.SerialID) ||
                    (target._pItemSerial != null && !String.Equals(target.ItemNumber,target._pItemSerial.ItemNumber)))
                {
                    target.SerialID = null;
                }
            }
            return (true);
        }

		protected static bool HandleEmployeeSlash(BatchAssistant target, RuleArgs e)
		{
			// Only IDs that still start with a slash are run back through LoadEmployee, with the
			// matching resolver as the setter.
			if (!String.IsNullOrEmpty(target.EmployeeID) && target.EmployeeID.StartsWith("/"))
			{
				target.LoadEmployee(target.EmployeeID, target.ResolveBatchEmployee);
			}
			return (true);
		}

		protected static bool HandleIssuedToSlash(BatchAssistant target, RuleArgs e)
		{
			if (!String.IsNullOrEmpty(target.IssuedToID) && target.IssuedToID.StartsWith("/"))
			{
				target.LoadEmployee(target.IssuedToID, target.ResolveIssuedToEmployee);
			}
			return (true);
		}
	
		protected static bool HandleUserFieldSlash(BatchAssistant target, RuleArgs e)
		{
			// Reads the field named by the rule through reflection. A value longer than two
			// characters that starts with a slash loses its first two characters, so /X12 becomes
			// 12, while /X is left as it is.
			PropertyInfo pinfo = target.GetType().GetProperty(e.PropertyName);
			string value = (string)pinfo.GetValue(target, null);

			if (!String.IsNullOrEmpty(value) && value.StartsWith("/") && value.Length > 2)
			{
				pinfo.SetValue(target, value.Substring(2), null);
			}

			return (true);
		}

        protected static bool ItemNumberHasUniqueCribBin(BatchAssistant target, RuleArgs e)
        {
            // Applies only when the item resolved and no serial ID is given. If the bin is missing
            // or holds another item, a wrong bin is cleared. The item's bins, excluding BinType 1,
            // are then searched in the home crib, or in all cribs when the home crib is 0. One
            // match becomes the bin, and several fail. With no match, a set home crib retries
            // across its area before failing.
            bool retval = true;

            //
            // Check for unique binnum for item if serial id not defined
            if (target._pInventory != null && String.IsNullOrEmpty(target.SerialID))
            {
                if (target._pStation == null || target._pStation.Item != target.ItemNumber)
                {
                    if (target._pStation != null && target._pStation.Item != target.ItemNumber)
                    {
                        target.CribBin = null;
                    }
                    SQLFilterBuilder filter = new SQLFilterBuilder();
			        int nCrib = target.BatchHomeCrib;

			        if (nCrib != 0)
			        {
				        filter.AppendFormat("ITEM={0} AND Crib={1} AND (BinType IS NULL OR BinType <> 1) ",
					        target.ItemNumber, nCrib);
			        }
			        else
			        {
				        filter.AppendFormat("ITEM={0} AND (BinType IS NULL OR BinType <> 1) ",
					        target.ItemNumber);
			        }
			        int count;
			        if (!target.GetUniqueBinLocation(filter, out count))
			        {
				        if (count > 1)
				        {
					        // !!! Report "item found in multiple bins" warning
					        e.Description = String.Format(Resources.IDS_ITEMSFOUNDINMULTIPLEBINS, target.ItemNumber);
                            retval = false;
				        }
				        else if (nCrib != 0)   // item not found, try search within all cribs in common area
				        {
					        filter = BinLocator.GetAreaCribBinFilter(nCrib, target.ItemNumber, false);
					        if (!target.GetUniqueBinLocation(filter, out count))
					        {
						        if (count > 1)
						        {
							        // !!! Report "item found in multiple bins" warning
							        e.Description = String.Format(Resources.IDS_ITEMSFOUNDINMULTIPLEBINS, target.ItemNumber);
                                    retval = false;
						        }
						        else
						        {
							        // !!! Report "item not found in any bins" warning
							        e.Description = String.Format(Resources.IDS_NOBINFOUNDFORITEMS, target.ItemNumber);
                                    retval = false;
						        }
					        }
				        }
				        else
				        {
					        // !!! Report "item not found in any bins" warning
					        e.Description = String.Format(Resources.IDS_NOBINFOUNDFORITEMS, target.ItemNumber);
                            retval = false;
				        }
			        }
                }
            }

            return (retval);
        }

		protected static bool SerialIDMustHaveBinAssignment(BatchAssistant target, RuleArgs e)
		{
			// A serial without a bin clears CribBin and fails. A bin whose item differs from the
			// serial's item fails without touching CribBin. Otherwise the serial's bin is copied
			// into CribBin. Whenever a serial is resolved, ItemNumber is taken from it.
			bool retval = true;

			if (target._pItemSerial != null)
			{
				if (String.IsNullOrEmpty(target._pItemSerial.CribBin))
				{
					target.CribBin = null;
					e.Description = String.Format(Resources.IDS_SERIALIDSDOESNOTHAVEABINASSIGNMENT, target.SerialID);
					retval = false;
				}
				else if (target._pItemSerial.Station == null || !String.Equals(target._pItemSerial.Station.Item, target._pItemSerial.ItemNumber))
				{
					e.Description = String.Format(Resources.IDS_ITEMNUMBERMISMATCHBIN_0_DOESNOTCONTAINITEM_1, target._pItemSerial.CribBin, target._pItemSerial.ItemNumber);
					retval = false;
				}
				else
				{
					target.CribBin = target._pItemSerial.CribBin;
				}

				target.ItemNumber = target._pItemSerial.ItemNumber;
			}
			return (retval);
		}

		protected static bool SyncCribBinAndItem(BatchAssistant target, RuleArgs e)
		{
			// The bin is the stronger source: its item replaces whatever ItemNumber was set.
			if (target._pStation != null)
			{
				target.ItemNumber = target._pStation.Item;
			}
			return (true);
		}
		
		protected static bool ValidateBatchItemQualifier(BatchAssistant target, RuleArgs e)
		{
			// An exception during resolution is logged with the qualifier and the batch number,
			// then rethrown unchanged.
			try
			{
				return target.ValidateBatchItemQualifier(e);
			}
			catch (Exception ex)
			{
				Logger.LogErrorException(string.Format("Exception occurred validating qualifier '{0}' for batch transaction #{1}", target.BatchItemQualifier, target.BatchLogNo), ex);
				throw;
			}
		}

		protected bool ValidateBatchItemQualifier(RuleArgs e)
		{
			// The qualifier is masked first. Without a barcode identifier, it is tried as a serial
			// ID, a bin, an item number and a UPC code, in that order, and the first match is
			// stored. With an identifier but no value, the rule fails. Otherwise I, S and B set
			// ItemNumber, SerialID and CribBin, $S looks the serial up by AltScanCode, and any
			// other identifier fails.
			bool retval = true;
			string strParsedQualifier = this.BatchItemQualifier;

			// Forget what kind of qualifier this is, we're going to need it either way
			if (!string.IsNullOrEmpty(strParsedQualifier))
			{
				strParsedQualifier = ApplyBarCodeMask(strParsedQualifier);
				string strBarCodeType;
				string strNewQual = BarCodeResolver.GetBarCodeID(strParsedQualifier, out strBarCodeType);
				if (string.IsNullOrEmpty(strNewQual))
				{
					// See if we can resolve by item, serial, bin

					var boolResolved = false;

					//
					// 'S' or '$S'
					ItemSerial serial = ItemSerial.Get(strParsedQualifier);
					if (serial != null)
					{
						this._pItemSerial = serial;
						boolResolved = true;
					}

					// Check bin numbers
					if (!boolResolved)
					{
						STATION bin = STATION.Get(strParsedQualifier);
						if (bin != null)
						{
							this._pStation = bin;
							boolResolved = true;
						}
					}
					// Check item numbers
					if (!boolResolved)
					{
						INVENTRY inv = INVENTRY.Get(strParsedQualifier);
						if (inv != null)
						{
							this._pInventory = inv;
							boolResolved = true;
						}
						else
						{
							//
							// Try by UPC code
							inv = INVENTRY.GetFirst("UPCCODE={0}","ITEMNUMBER", strParsedQualifier);
							if (inv != null)
							{
								this._pInventory = inv;
								boolResolved = true;
							} 
						}
					}
					if (!boolResolved)
					{
						e.Description = String.Format(Resources.IDS_ITEMQUALIFIERDOESNOTCORRESPOND, strParsedQualifier);
						retval = false;
					}
				}
				else if(String.IsNullOrEmpty(strBarCodeType))
				{
					e.Description = String.Format(Resources.IDS_ITEMQUALIFIERDOESNOTCORRESPOND, strParsedQualifier);
					retval = false;
				}
				else
				{
					strParsedQualifier = strBarCodeType;

					switch (strNewQual)
					{
						case "I":
							this.ItemNumber = strParsedQualifier;
							break;
						case "S":
							this.SerialID = strParsedQualifier;
							break;
						case "$S":
                            var serial = ItemSerial.GetFirst("AltScanCode={0}", String.Empty, strParsedQualifier);
							if (serial == null)
							{
							    e.Description = String.Format( Resources.IDS_SERIALIDNOTFOUNDFORALTERNATESCANCODE_0, strParsedQualifier );
						        retval = false;
							} else {
							    this._pItemSerial = serial;
							}
							break;
						case "B":
							this.CribBin = strParsedQualifier;
							break;
						default:
							e.Description = String.Format(Resources.IDS_UNRECOGNIZEDTRIGGERCHARACTERINSTRINGS, this.BatchItemQualifier);
							retval = false;
							break;
					}
				}
			}
			else
			{
				// No Qualifier
			}

			return (retval);
		}

		protected static bool AllowedActionsRule(BatchAssistant target, RuleArgs e)
		{
			// Runs only once an item and a mode are known, and then passes only when no mode check
			// objects. RETRE needs a Reworkable item, and RETSC refuses Serialized item types.
			// RETCA, RETRP and RETUN need a serialized item, while BULK and RETNE refuse one.
			bool bReturn = true;

			if (target._pInventory != null && !String.IsNullOrEmpty(target.BatchMode))
			{
				bReturn = false;

				if (target.BatchMode.Equals("RETRE", StringComparison.OrdinalIgnoreCase) && (!target._pInventory.IsItemType(ItemTypes.Reworkable)))
				{
					e.Description = string.Format(Resources.IDS_ITEMISNOTREWORKABLE, target.ItemNumber);
				}
				else if (target.BatchMode.Equals("RETSC", StringComparison.OrdinalIgnoreCase) && (target._pInventory.IsItemType(ItemTypes.Serialized)))
				{
					e.Description = string.Format(Resources.IDS_CANNOTSCRAPAGAUGES, target.SerialID);
				}
				else if (!target._pInventory.IsSerialized && target.BatchMode.Equals("RETCA", StringComparison.OrdinalIgnoreCase))
				{
					e.Description = string.Format(Resources.IDS_ITEMSDOESNOTHAVEASERIALIDANDCANNOTBESENTTOCALIBRATION, target.ItemNumber);
				}
				else
				{
					if (!target._pInventory.IsSerialized && (0 == String.Compare("RETRP", target.BatchMode, StringComparison.OrdinalIgnoreCase) || 0 == String.Compare("RETUN", target.BatchMode, StringComparison.OrdinalIgnoreCase)))
					{
						e.Description = string.Format(Resources.IDS_ITEMSDOESNOTHAVEASERIALIDANDCANNOTBERETURNEDUNUSABLE, target.ItemNumber);
					}
					else if (target._pInventory.IsSerialized && (0 == String.Compare("BULK", target.BatchMode, StringComparison.OrdinalIgnoreCase) || 0 == String.Compare("RETNE", target.BatchMode, StringComparison.OrdinalIgnoreCase)))
					{
						e.Description = Resources.IDS_THISFUNCTIONCANNOTBEUSEDONSERIALIZED;
					}
					else
					{
						bReturn = true;
					}
				}
			}

			return bReturn;
		}

		protected static bool MessageIndicator(BatchAssistant target, RuleArgs e)
		{
			bool retval;

			// Turns any Message other than empty, IDS_OK or IDS_PROCESSINGPENDING into an
			// error-severity rule with that text. This is how handlers that only set Message make
			// IsValid false.
			if (!string.IsNullOrEmpty(target.Message) && !target.Message.Equals(Resources.IDS_OK) && !target.Message.Equals(Resources.IDS_PROCESSINGPENDING))
			{
				e.Severity = RuleSeverity.Error;
				e.Description = target.Message;
				retval = false;
			}
			else
			{
				retval = true;
			}

			return retval;
		}
		#endregion

		#region IUserValuePrefix Members

		string IUserValuePrefix.UserValuePrefix
		{
			// This object has no prefix for user values.
			get { return string.Empty; }
		}

		#endregion

		internal static SafeLogger Logger
		{
			// The shared logger from SingletonLogger, used by both static and instance code.
			get { return (SingletonLogger._logger); }
		}
	}
}
