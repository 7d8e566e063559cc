using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.Collections;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.Data;
using Csla.WORMapper;
using Csla.WORMapper.Internals;
using ValviVik.PrireZa.Util;
using WORMapper = Csla.WORMapper;

namespace PrireZa.ImportManager.Data {
	//-- this generic class is used to encapsulate common methods and properties
	// used as a mixed-in with BO's that are specific to the plant 
	[Serializable()]
    public abstract partial class RetrieveBase<T> : WORMapper.WORMapperBusinessBase<T>, System.ComponentModel.ICustomTypeDescriptor, Interfaces.IWxCustomFields
        where T : RetrieveBase<T> {

        public static PrireZa.ImportManager.Data.Interfaces.SchemaCategory _SchemaCategory = PrireZa.ImportManager.Data.Interfaces.SchemaCategory.Pending;

        public static PrireZa.ImportManager.Data.Interfaces.SchemaCategory GetSchemaCategory() {
            return _SchemaCategory;			
		}

        // static constructor. it only runs the first time you reference the class. 
        static RetrieveBase() {
            // Static field initializers run before the static constructor body, so the assembly is
            // registered under the name of the schema category's initial value. Reassigning
            // _SchemaCategory later does not re-register it.
            WORMapper.Cfg.RegisterMappingAssembly(_SchemaCategory.ToString(), System.Reflection.Assembly.GetExecutingAssembly());
        }

        protected static void SetDatabaseKey() {
            // The database key follows whatever _SchemaCategory holds at call time, so set the
            // category before calling this.
            _databaseKey = _SchemaCategory.ToString();
		}

		private Guid _uniqueId;

		public RetrieveBase() {
		}

		//--- These are for RetrieveBase ICustomTypeDescriptor implementation
		// note: The "Custom Type Descriptor" is an interface for specifying some
		//  metadata about custom fields before the fields are unknown.
		// For clarity, "Custom fields" are defined (and hence aware of) the plant-specific realization of the subclass.
		// "Custom Type Descriptor" announces these custom fields to a caller asking about fields of a type.

		#region -- CSLA Security -------------------------------------------------------
		public static bool HasObjectPermission(Csla.WORMapper.Util.PermissionType type) {
			// Always return TRUE, since the permissions are checked against the database.
			// If return FALSE, then we can't instantiate the object.  We aren't using the object
			// so we don't want it to be created, just so we can check the permissions.
			return true;
		}

		// the following methods are called to initialize the CSLAAuthorizationProvider
		public static bool CanViewObject() {
			bool valueToReturn = CanEditObject() || HasObjectPermission(Csla.WORMapper.Util.PermissionType.View);

			return valueToReturn;
		}

		public static bool CanEditObject() {
			bool valueToReturn = HasObjectPermission(Csla.WORMapper.Util.PermissionType.Edit);

			return valueToReturn;
		}

		public static bool CanAddObject() {
			bool valueToReturn = HasObjectPermission(Csla.WORMapper.Util.PermissionType.Create);

			return valueToReturn;
		}

		public static bool CanDeleteObject() {
			bool valueToReturn = HasObjectPermission(Csla.WORMapper.Util.PermissionType.Delete);

			return valueToReturn;
		}
		#endregion


		#region "Delegated methods that support custom field declarations."

		//--- Implements the ICustomTypeDescriptor

		System.ComponentModel.AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes() {
			return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
		}
		string System.ComponentModel.ICustomTypeDescriptor.GetClassName() {
			return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
		}
		string System.ComponentModel.ICustomTypeDescriptor.GetComponentName() {
			return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
		}
		System.ComponentModel.TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter() {
			return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
		}
		System.ComponentModel.EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent() {
			return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
		}
		System.ComponentModel.PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty() {
			return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
		}
		object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
			return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
		}
		System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents() {
			return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
		}
		System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] atttributes) {
			return System.ComponentModel.TypeDescriptor.GetEvents(this, atttributes, true);
		}
		object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd) {
			return this;
		}

		private static System.ComponentModel.PropertyDescriptorCollection _propCache;
		private static FilterCache _filterCache;

		System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties() {
            // This overload returns the standard descriptors only, without the custom fields.
            // Those come only from the overload that takes attributes.
            System.ComponentModel.PropertyDescriptorCollection collection = System.ComponentModel.TypeDescriptor.GetProperties(this, true);
			return collection;
		}

		System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
			System.ComponentModel.PropertyDescriptorCollection collection = GetPropertyDescriptorCollection(attributes);
			return collection;
		}

		private System.ComponentModel.PropertyDescriptorCollection GetPropertyDescriptorCollection(Attribute[] attributes) {
			bool hasAttributes = attributes != null && attributes.Length > 0;
			System.ComponentModel.PropertyDescriptorCollection pdc = _propCache, tmp, all;
			FilterCache filter = _filterCache;
			// The filtered cache is reused only when the same attributes are passed in the same
			// order; see FilterCache.IsValid.
			if (hasAttributes && filter != null && filter.IsValid(attributes)) {
				return filter.FilteredProperties;
			} else if (!hasAttributes && pdc != null) {
				return pdc;
			} else {
				// On a cache miss, a new collection is built from the real properties plus one
				// descriptor per custom field name.
				pdc = new System.ComponentModel.PropertyDescriptorCollection(null);

				//--- The 'real' properties:
                all = System.ComponentModel.TypeDescriptor.GetProperties(GetType(), attributes);
				foreach (System.ComponentModel.PropertyDescriptor pd in all) {
					pdc.Add(pd);
				}

				// Custom fields are always exposed as browsable string properties, whatever the
				// attribute filter asked for.
				if (_CustomFieldNames != null) {
					Interfaces.IWxCustomFields wx = this;
					if (wx != null) {
						// Each custom name becomes a descriptor flagged custom, so its get and set
						// go through the IWxCustomFields indexer.
						foreach (string fieldname in _CustomFieldNames) {
							pdc.Add(
								new GenericPropertyDescriptor(
									this.GetType(), typeof(String), fieldname,
									new Attribute[] {new System.ComponentModel.BrowsableAttribute(true)}, true
								)
							);// end of (Add (new ...
						}// end of foreach
					}// end of is wx custom fields??
				}// end of if customfield names not empty

				// Only one filtered result is kept, so a call with different attributes replaces
				// it. Both caches are static, so every instance of the same closed type shares
				// them. If the custom field names change after a cache is filled, that cache still
				// returns the earlier descriptors.
				if (hasAttributes) {
					FilterCache newFilter = new FilterCache();
					newFilter.Attributes = attributes;
					newFilter.FilteredProperties = pdc;
					_filterCache = newFilter;
				} else _propCache = pdc;

				return pdc;
			}
		}
        private class FilterCache {
            public Attribute[] Attributes;
            public System.ComponentModel.PropertyDescriptorCollection FilteredProperties;
            /// <summary>
            /// Comparison is positional: the same attributes in another order count as a miss. A
            /// null on either side is also a miss, so the unfiltered path never uses this cache.
            /// </summary>
            public bool IsValid(Attribute[] other) {
                if (other == null || Attributes == null) return false;
                if (Attributes.Length != other.Length) return false;

                for (int i = 0; i < other.Length; i++) {
                    // Attribute.Match is used per position rather than reference equality, so
                    // equivalent attribute instances still hit the cache.
                    if (!Attributes[i].Match(other[i])) return false;
                }
                return true;
            }
        } // eo: FilterCache


		//-- An 'old' trick for extending designer descriptions of properties.
		/// <summary>Create a new property descriptor based on an existing.</summary>
		internal class GenericPropertyDescriptor : System.ComponentModel.PropertyDescriptor {
            private System.ComponentModel.PropertyDescriptor source;
			private Type componentType, propertyType;

			/// <summary>
			/// Only objects that derive from Attribute are copied from the reflected custom
			/// attributes.
			/// </summary>
			internal static GenericPropertyDescriptor GetProperty(System.Reflection.PropertyInfo pi) {
				System.Collections.ArrayList list = new System.Collections.ArrayList();

				foreach (object attr in pi.GetCustomAttributes(true))
					if (attr is Attribute) list.Add(attr);

				return new GenericPropertyDescriptor(pi.DeclaringType, pi.PropertyType, pi.Name, (Attribute[])list.ToArray(typeof(Attribute)));
			}

			private bool custom = false;

			public GenericPropertyDescriptor(Type componentType, Type propertyType, string name, Attribute[] attrs) : base(name, attrs) {
				this.componentType = componentType; this.propertyType = propertyType;
			}
			public GenericPropertyDescriptor(Type componentType, Type propertyType, string name, Attribute[] attrs, bool isCustom) : base(name, attrs) {
				this.componentType = componentType; this.propertyType = propertyType; custom = isCustom;
			}
			public GenericPropertyDescriptor(System.ComponentModel.PropertyDescriptor source, Attribute[] attrs) : base(source.Name, attrs) {
                this.source = source;
            }
            public override Type ComponentType {
                get { return source == null ? componentType : source.ComponentType; }
            }
            public override bool IsReadOnly {
                // Read-only status comes only from the attributes passed in, not from the wrapped
                // source descriptor.
                get { return Attributes.Matches(System.ComponentModel.ReadOnlyAttribute.Yes); }
            }
            public override Type PropertyType {
                get { return source == null ? propertyType : source.PropertyType; }
            }
			public override bool CanResetValue(object component) {
                return source != null && source.CanResetValue(component);
            }
            public override object GetValue(object component) {
				// Custom descriptors have no source and read through the component's indexer. The
				// component must implement IWxCustomFields.
				if (custom) {
					return ((Interfaces.IWxCustomFields)component)[base.Name];
				} else return source.GetValue(component);
            }
            public override void ResetValue(object component) {
                // Descriptors built without a source cannot be reset.
                if (source == null) throw new NotSupportedException();
                source.ResetValue(component);
            }
            public override void SetValue(object component, object value) {
				if (custom) {
					((Interfaces.IWxCustomFields)component)[base.Name] = (string)value;
				} else                     source.SetValue(component, value);
            }
            public override bool ShouldSerializeValue(object component) {
                // Descriptors without a source always report that their value should be
                // serialized.
                if (source == null) return true;
                return source.ShouldSerializeValue(component);
            }
        }// end of class generic property descriptor.
		#endregion


		#region "Interface implementation: CustomField Names Cached."
		private string[] _customFields;


		[System.ComponentModel.Browsable(false)]
		public string[] CustomFields {
			get {
				// The value array is created lazily, sized from the static name count at first
				// access. With no names it stays null.
				if (_customFields == null && CustomFieldCount>0) _customFields = new string[CustomFieldCount];
				return _customFields;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public static int CustomFieldNameCount {
			get {
				// With no names registered the count is 0, which turns off the custom field paths
				// below.
				if (_CustomFieldNames != null) return _CustomFieldNames.GetLength(0);
				else return 0;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int CustomFieldCount {
			get { return CustomFieldNameCount; }
		}
		protected static string[] _CustomFieldNames;
		protected static Dictionary<string, int> _customFieldMap;


		private void SetCustomField(string aliasName, string fieldValue) {
			// A name that is not in the map throws KeyNotFoundException from the dictionary
			// lookup.
			CustomFields[ CustomFieldMap[aliasName] ] = fieldValue;
		}

		private string GetCustomField(string aliasName) {
			return CustomFields[CustomFieldMap[aliasName]];
		}

		[System.ComponentModel.Browsable(false)]
        string Interfaces.IWxCustomFields.this[string aliasName] {
			get { return GetCustomField(aliasName); }
			set {
				// Change handling runs only when the value really differs. The old value is passed
				// first so it can be cached as the original before the write.
				if (GetCustomField(aliasName) != value) {
					OnPropertyChanging(aliasName, GetCustomField(aliasName), aliasName);
					SetCustomField(aliasName, value);
					// The change notification comes after the store, so listeners see the new
					// value.
					this.OnPropertyChanged(aliasName);
				}
			}
		}

		// -- This uses the instance CustomFields property 
		[NonSerialized]
        private Interfaces.CustomFieldList _fieldList;
        [System.ComponentModel.Browsable(false)]
        public Interfaces.CustomFieldList FieldList {
			get {
				if (_fieldList == null) {
					_fieldList = new PrireZa.ImportManager.Data.Interfaces.CustomFieldList();
                    // The list is built once per instance from the names present at first access.
                    // It is marked NonSerialized, so it is rebuilt after deserialization.
                    for (int i = 0; i < CustomFieldNameCount; i++) {
						_fieldList.Add(new PrireZa.ImportManager.Data.Interfaces.CustomField(_CustomFieldNames[i], this));
					}
				}
				return _fieldList;
			}
		}

		protected virtual object IObjectHelperUnknownGet(string memberName) {
			// With no custom fields defined, any unknown member access is an error. Otherwise the
			// name must be in the map or the lookup throws.
			if (CustomFieldCount>0) 
				return GetCustomField(memberName);
			else throw new Exception(string.Format("IObjectHelperUnknownGet request for unknown custom field '{0}'", memberName));
		}

		protected virtual void IObjectHelperUnknownSet(string memberName, object o) {
            if (CustomFieldCount > 0) {
                // The value is cast to string, so a value of another type throws
                // InvalidCastException.
                SetCustomField(memberName, (string)o);
            } else throw new Exception(string.Format("IObjectHelperUnknownSet request for unknown custom field '{0}'", memberName));
		}

		protected static Dictionary<string,int> CustomFieldMap {
			get {
				// The map is built lazily from the current names, name to array index. A duplicate
				// name makes Dictionary.Add throw ArgumentException. Lookups are case-sensitive.
				if (_customFieldMap == null) {
					_customFieldMap = new Dictionary<string,int>(CustomFieldNameCount);
					for (int x = 0; x < CustomFieldNameCount; x++) {
						_customFieldMap.Add(_CustomFieldNames[x], x);
					}
				}
				return _customFieldMap;
			}
		}
        public static void SetCustomFieldList(string[] fieldNames) {
            // Dropping the map forces it to be rebuilt from the new names on next use. Assigning
            // null names leaves the count at 0.
            if (_customFieldMap != null) {
                _customFieldMap.Clear();
                _customFieldMap = null;
            }
            _CustomFieldNames = fieldNames;
        }
		#endregion
	}

	//====== Parent and child objects =============================//
	[Serializable]
    public class TransactionableObject<T> : Csla.BusinessBase<T>, WORMapper.ISimpleTransaction,
		DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo, WORMapper.Util.ISyncEditLevel, WORMapper.Util.ICslaValidation,
		WORMapper.IChild, WORMapper.Util.IRecheckRules 
		where T : TransactionableObject<T> {
		/// <summary>
		/// Identity comes from a fresh Guid per instance, not from database keys, so two objects
		/// holding the same row are still distinct.
		/// </summary>
		private Guid _objectId = Guid.NewGuid();

		protected System.Collections.Specialized.HybridDictionary _valueCache = null;
        private static Dictionary<string, Csla.Core.IPropertyInfo> _propertyTable;

		private bool _autoBeginTrans = true;
		protected virtual bool TokenRequired {
			get {
				return true;
			}
		}

		#region --Constructors:
		protected TransactionableObject() {
		}
		#endregion

		// Override:
		protected override void DataPortal_OnDataPortalInvoke(Csla.DataPortalEventArgs e) {
			base.DataPortal_OnDataPortalInvoke(e);
		}

		public static T Create() { // constructor for transactionable objects
			return Csla.DataPortal.Create<T>();
		}
        public static T CreateChild() {
            T item = Csla.DataPortal.Create<T>();
            item.MarkAsChild();
            return item;
        }

        protected override object GetIdValue() {
			return _objectId;
		}


        public object GetUniqueId() {
            return GetIdValue();
        }
        internal virtual string DatabaseKey {
            get {
                return "Pending";
            }
        }

		// 
		// Not Thread Safe.  Transactions aren't thread safe, so multiple calls to BeginTransaction won't work
        protected WORMapper.TransactionContext BeginTransaction() {
            WORMapper.TransactionContext context = new WORMapper.TransactionContext(DatabaseKey);
			// The assertion only fires in debug builds. Release builds call BeginTrans regardless.
			System.Diagnostics.Debug.Assert(context.TransactionInProgress == false, "Nested transactions not supported");
			context.BeginTrans();
			return context;
		}

		// Security Requirement: ALL ADDS, UPDATES AND DELETES must go through the Server-Side methods
		public override bool CanReadProperty(string propertyName) {
			// Code running on the server side of the data portal bypasses per-property
			// authorization entirely.
			if (Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Server) {
				return true;
			} else {
				return base.CanReadProperty(propertyName);
			}
		}
		public override bool CanWriteProperty(string propertyName) {
			if (Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Server) {
				return true;
			} else {
				return base.CanWriteProperty(propertyName);
			}
		}


        protected override void DataPortal_OnDataPortalInvokeComplete(Csla.DataPortalEventArgs e) {
            base.DataPortal_OnDataPortalInvokeComplete(e);
            // After an update the original-value cache is discarded, so the saved values become
            // the new baseline for dirty checks.
            if (e.Operation == Csla.DataPortalOperations.Update) ClearConcurrencyCache();
        }

		// Though the object is generic, for each BO we will have to explicitly load the collection with a distinct DataSet
		protected override void DataPortal_Fetch(object criteria) {
			// Fetching through the data portal is unsupported; subclasses load themselves.
			throw new NotSupportedException();
		}

        protected override void DataPortal_Update() {
			DoInsertOrUpdate();
		}

        protected override void DataPortal_Insert() {
			DoInsertOrUpdate();
		}

		[System.ComponentModel.Browsable(false)]
        public virtual bool ForceUpdate {
            get { return false; }
        }
		//--- Override as neccesary for subclasses.
        protected internal virtual void Init() {
            // Init marks the object old, which also clears the value cache through the MarkOld
            // override.
            this.MarkOld();
        }
        protected override void MarkOld() {
            base.MarkOld();
            // Clearing here keeps the cached originals tied to the last persisted state.
            ClearConcurrencyCache();
        }

        public virtual bool IsSaved() {
            return !IsNew && !IsDirty;
        }

        public virtual void Update(WORMapper.TransactionContext transaction) {
			throw new NotSupportedException();
		}

		// OVERRIDEABLE By extending classes:
		protected virtual void OnBeginTrans() {
		}


		[System.ComponentModel.Browsable(false)]
		public virtual bool AutoBeginTrans {
			get { return _autoBeginTrans; }
			protected set { _autoBeginTrans = value; }
		}

		public T Save(bool forceUpdate) {
			// Forcing marks the object old and then dirty, so the data portal routes it through
			// the update path rather than insert, even for a new object.
			if (forceUpdate) {
				MarkOld();
				MarkDirty(true);
			}
			return Save();
		}

		public override T Save() {
			T result;

			// Children and objects inside an edit session go through the base save first. The
			// checks below still run afterwards.
			if (IsChild || EditLevel > 0) {
				result = base.Save();
			}

			// Deleted objects are allowed through even while invalid, so a delete is not blocked
			// by broken rules.
			if (!IsValid && !IsDeleted) {
				throw new WORMapper.Validation.ValidationExceptionEx(this);
			}

			// A clean object is returned as is, with no data portal call. OnSaved is still raised.
			if (IsDirty) {
				// about to execute update, may have to start a transaction.
				result = (T)Csla.DataPortal.Update<TransactionableObject<T>>(this);
			} else {
				result = (T)(object)this;
			}

			OnSaved(result);
			return result;
		}
        

		private void DoInsertOrUpdate() {
			// Nothing is written unless the object is dirty or a subclass forces the update.
			if (IsDirty || ForceUpdate) {
                WORMapper.TransactionContext context = WORMapper.TransactionContext.GetTransactionContext(DatabaseKey);
				// An update joins a transaction already running on this database key, or runs bare
				// when auto-begin is off. In that case commit and MarkOld are the caller's job.
				if (!AutoBeginTrans || context.TransactionInProgress) {
					Update(context);
				} else {
					OnBeginTrans();
					using (WORMapper.TransactionContext tc = BeginTransaction()) {
						// Any exception rolls back and is rethrown. MarkOld is reached only after
						// a successful commit, so a failed save keeps its dirty state and cached
						// originals.
						try {
							Update(tc);
							// if an update method throws, rollback automatically
							tc.Commit();
						} catch {
							tc.Rollback();
							throw;
						}
						MarkOld();
					}
				}				
			}
		}

        [Csla.RunLocal]
        protected override void DataPortal_Create() {
		}




		public bool Save(out T resultBO) {
			Exception ex;
			return Save(out resultBO, out ex);
		}
		/// <summary>
		/// This overload does not throw update failures. It returns false and hands the exception
		/// back, but an exception whose type is not serializable is dropped, leaving e null.
		/// </summary>
		public bool Save(out T resultBO, out Exception e) {
			// Command throws no exceptions back to caller.
			SaveCommand cmd = new SaveCommand((T)this);
			cmd = DataPortal.Execute<SaveCommand>(cmd);
			resultBO = (T)cmd.Argument;
			e = cmd.SaveException;
			return cmd.SaveResult;
		}

		[Serializable()]
        private class SaveCommand : TransactionalCommand<SaveCommand, T> {

			public SaveCommand(T bo) {
				_arg = bo;
			}

			//--- Since we intervise the BO's transaction we don't want the command to
			// automatically submit a transaction.  The object tells us what to do.
			public override bool AutoBeginTrans { get { return false; }
				set { throw new NotSupportedException(); }
			}

			public Exception SaveException { get; protected set; }
			public bool SaveResult { get; protected set; }

			protected override void Execute(WORMapper.TransactionContext context) {
				//--- If a nested transaction, than execute, otherwise, let the command manage the transaction
                WORMapper.TransactionContext tc = WORMapper.TransactionContext.GetTransactionContext(_databaseKey);
				// Inside an existing transaction the update joins it, and commit or rollback is
				// left to whoever opened it.
				if (tc.TransactionInProgress) {
					_arg.Update(context);
					SaveResult = true;
				} else {
					using(WORMapper.TransactionContext newTc = new WORMapper.TransactionContext(_databaseKey)) {
						newTc.BeginTrans();
						try {
							_arg.Update(newTc);
							newTc.Commit();
							SaveResult = true;
						} catch (Exception ex) {
							// Only serializable exceptions are kept, since the command travels
							// back through the data portal.
							if (ex.GetType().IsSerializable) SaveException = ex;
							newTc.Rollback();
							SaveResult = false;
						}
					}
				}
			}
		}


		//------ Events:
		protected virtual void OnPropertyChanging(string propertyName, object oldValue, string memberfieldName) {
			base.CanWriteProperty(propertyName, true);

			// Originals are not tracked for new objects, because there is no persisted value to
			// compare against.
			if (!IsNew && !string.IsNullOrEmpty(propertyName)) {
				CacheValue(propertyName, oldValue);
			}
		}

		protected void CacheValue(string propertyName, object oldValue) {
            // Only the first old value per property is kept, so later edits still compare against
            // the loaded value. Nested business objects are skipped; only null, value types and
            // other non-BusinessBase references are stored.
            if (!ValueCache.Contains(propertyName)) {
				// Note: keep the EXISTING unchanged values.
				// That's why I preserve the cached value rather than resetting it,
				// because later the value may change, but we need that first one so that
				// we can compare both values to see if anything actually changed.
                if (oldValue == null || oldValue.GetType().IsValueType
                        || !typeof(Csla.Core.BusinessBase).IsAssignableFrom(oldValue.GetType())
                        )
                    ValueCache.Add(propertyName, oldValue); // BUILD THE CACHE
			}
		}
		public void ClearConcurrencyCache() {
			if (_valueCache != null) _valueCache.Clear();
			_valueCache = null;
		}
		protected System.Collections.Specialized.HybridDictionary ValueCache {
			get {
				// The cache is created on first use; ClearConcurrencyCache sets it back to null.
				if (_valueCache == null) _valueCache = new System.Collections.Specialized.HybridDictionary();
				return _valueCache;
			}
		}

		/// <summary>
		/// The clone gets its cached fields reset through reflection to their first cached values,
		/// giving a copy of the state as loaded.
		/// </summary>
		protected T ReconstructOriginal() {
			// Clone the current BO using base csla code.
			T result = Clone();
			// Restore the 'cached' fields with the values they held when HYbridProperty was invoked.
			if (_valueCache != null && _valueCache.Count > 0) {
				foreach (object key in _valueCache.Keys) {
					ReflectHelper.SetPropertyValue(result, key.ToString(), _valueCache[key]);
				}
			}
			return result;
		}

		/// <summary>
		/// Copies the cached original values onto another object by property name. The target must
		/// have writable properties with those names.
		/// </summary>
		protected void CopyChangedFields(T target) {
			// Restore the 'cached' fields with the values they held when HYbridProperty was invoked.
			if (_valueCache != null && _valueCache.Count > 0) {
				foreach (object key in _valueCache.Keys) {
					ReflectHelper.SetPropertyValue(target, key.ToString(), _valueCache[key]);
				}
			}
		}

        public bool IsDirtyProperty(string fieldMember) {
            object original;
            return IsDirtyProperty(fieldMember, out original);
        }
        public bool IsDirtyProperty(string fieldMember, out object original) {
            bool isD = false;
            original = null;
            // Only properties with a cached original can report dirty. Properties changed while
            // the object was new never do.
            if (_valueCache != null && _valueCache.Contains(fieldMember)) {
                // Compare the cached value with the CLONE's current value!
                object ov = _valueCache[fieldMember];//OBJECT value from when it was loaded.
                object nv = ReflectHelper.GetPropertyValue(this, fieldMember);
                // The comparison uses object.Equals, so a value changed and then changed back is
                // not dirty.
                if (!object.Equals(ov, nv)) {
                    original = ov; isD = true;
                }
            }
            return isD;
        }

        public Csla.Core.BusinessBase GetBaseObject() {
            return GetAncestor(typeof(Csla.Core.BusinessBase)) as Csla.Core.BusinessBase;
        }
        public object GetAncestor(Type findType) {
            return WORMapper.Internals.CslaHelper.GetAncestor(this, findType);
        }


        #region | ISyncEditLevel - Supports Local edit levels  |

        Dictionary<string, Csla.Core.IPropertyInfo> WORMapper.Util.ISyncEditLevel.ManagedPropertyTable {
            get { return ManagedPropertyTable; }
        }
        internal Dictionary<string, Csla.Core.IPropertyInfo> ManagedPropertyTable {
            get {
                // The table is static per closed type and filled once from the first instance's
                // registered properties.
                if (_propertyTable == null) {
                    _propertyTable = new Dictionary<string, Csla.Core.IPropertyInfo>();
                    LoadManagedPropertyTable();
                }
                return _propertyTable;
            }
        }

        private void LoadManagedPropertyTable()  {
            _propertyTable.Clear();
            List<Csla.Core.IPropertyInfo> list = this.FieldManager.GetRegisteredProperties();
            foreach (Csla.Core.IPropertyInfo pi in list) {
                // A duplicate property name would make Add throw here.
                _propertyTable.Add(pi.Name, pi);// enforce always the same objects for property names.
            }
        }

        List<WORMapper.ISimpleTransaction> WORMapper.Util.ISyncEditLevel.ActiveChildList {
            get {
                List<WORMapper.ISimpleTransaction> gbos = new List<WORMapper.ISimpleTransaction>();
                // Only children that implement ISimpleTransaction are returned; other children are
                // skipped.
                foreach (object item in this.FieldManager.GetChildren()) {
                    WORMapper.ISimpleTransaction gbo = item as WORMapper.ISimpleTransaction;
                    if (gbo != null) {
                        gbos.Add(gbo);
                    }
                }
                return gbos;
            }
        }

        Csla.Core.FieldManager.FieldDataManager WORMapper.Util.ISyncEditLevel.FieldManager {
            get { return this.FieldManager; }
        }

        void WORMapper.Util.ISyncEditLevel.SyncEditLevel(Csla.Core.IUndoableObject child) {
            // after this child is added to collection it will need to have 
            // its edit level synched with the other child objects
            if (this.EditLevel == 0 || child == null) return;
            WORMapper.Internals.CslaHelper.ResetChildEditLevel(child, this.EditLevel, this.BindingEdit);
        }

        /// <summary>Override if need is for other than new objects e.g. all, but new for identity.</summary>
        protected virtual bool OnCacheProperty(string propertyName) {
            // By default only objects that are not new cache originals, which matches the check in
            // the three-argument OnPropertyChanging.
            return !IsNew;
        }
        protected override void OnPropertyChanging(string propertyName) {
            base.OnPropertyChanging(propertyName);
            if (!string.IsNullOrEmpty(propertyName) && OnCacheProperty(propertyName)) {
                Csla.Core.IPropertyInfo info;
                if (ManagedPropertyTable.TryGetValue(propertyName, out info)) {
                    // cache the first value, so we can compare if the object changed later
                    // and so we can restore the first value if the user calls BeginEdit();
                    if (info.Type.IsValueType || info.Type == typeof(string)) {
                        CacheValue(propertyName, ReadProperty(info));
                    }
                }
            }
        }
        /// <summary>Used to synchronize the EditLevel cache of Child with the parent objects EditLevel.  				#cascade-down-child-reset</summary>
        public void ClearChildProperty(string propertyName) {
            Csla.Core.IPropertyInfo info;
            if (ManagedPropertyTable.TryGetValue(propertyName, out info)) {
                ClearChildProperty(info);
            }
        }
        /// <summary>Used to synchronize the EditLevel cache of Child with the parent objects EditLevel.              #cascade-down-child-reset</summary>
        protected void ClearChildProperty(Csla.Core.IPropertyInfo info) {
            if (FieldManager.FieldExists(info)) {
                // Set it to null, so we reset the child's value, and 
                // we remove the old value (child) from the edit level cache; any support value(s)  
                // makes this property's value to not rely on the old value above for cancel-edit.      #cascade-down-child-reset
                LoadProperty(info, null);
            }
        }
        #endregion


        /// <summary>
        /// Use this method to set a property to a DependencyPropertyInfo.  Use DependecnyPropertyInfo to get,
        /// if the item has already been loaded, or the cached item is stale - the object will be refreshed.
        /// </summary>
        /// <typeparam name="P">BO that corresponds to the Data</typeparam>
        /// <typeparam name="K">A datatype to be used as a key</typeparam>
        protected void SetDependencyProperty<P, K>(
                    WORMapper.DependencyPropertyInfo<P, K> propertyInfo, P newValue, Csla.PropertyInfo<K> keyValuePropertyInfo
                )
                where P : WORMapperBusinessBase<P> {
            K keyValue;
            SetDependencyProperty<P, K>(propertyInfo, newValue, out keyValue);
            // The key property is set after the reference, so it picks up the key derived from the
            // new value.
            SetProperty(keyValuePropertyInfo, keyValue);
        }
        /// <summary>
        /// Use this method to set a property to a DependencyPropertyInfo.  Use DependecnyPropertyInfo to get,
        /// if the item has already been loaded, or the cached item is stale - the object will be refreshed.
        /// </summary>
        /// <typeparam name="P">BO that corresponds to the Data</typeparam>
        /// <typeparam name="K">A datatype to be used as a key</typeparam>
        protected void SetDependencyProperty<P, K>(WORMapper.DependencyPropertyInfo<P, K> propertyInfo, P newValue, out K keyValue) where P : WORMapper.WORMapperBusinessBase<P> {
            base.SetProperty(propertyInfo, newValue);
            WORMapper.DependencyPropertyData<P, K> data = (WORMapper.DependencyPropertyData<P,K>)base.FieldManager.GetFieldData(propertyInfo);
            // A null reference maps to the key type's default, which GetDependencyProperty treats
            // as no reference.
            if (newValue == null) {
                keyValue = default(K);
            } else {/* else: good object: transfer the key value now.*/
                keyValue = (K)(object)newValue.GetPrimaryKeyValue();
            }
            // Storing the key marks the cached reference as current for that key.
            data.KeyValue = keyValue; // copy the keyvalue so we know that we have cached it; and we can check the key against future references
        }

        protected P GetDependencyProperty<P, K>(WORMapper.DependencyPropertyInfo<P, K> propertyInfo, K keyValue) where P : WORMapper.WORMapperBusinessBase<P> {
            WORMapper.DependencyPropertyData<P, K> data = base.FieldManager.GetFieldData(propertyInfo) as WORMapper.DependencyPropertyData<P, K>;
            // The default key means no reference. Any cached object is cleared along with its key,
            // and null is returned.
            if (object.Equals(keyValue, default(K))) {
                if (data != null && data.Value != null) { //but there is something there.
                    // Clear the cache
                    LoadProperty(propertyInfo, (P)null); data.KeyValue = default(K);
                }
                return null;
            } else {
                // The cached object is reused when the keys match, or when it is a new unsaved
                // object that the database could not return by key.
                if (data != null && (object.Equals(data.KeyValue, keyValue) || data.Value != null && data.Value.IsNew)) {
                    // Note: unlike UseDependency, with Keyvalues,
                    // if we have one new reference and the dependency is given a new keyvalue not found in the database,
                    // then return what we already have, so we don't create CRAZY empty references
                    return GetProperty(propertyInfo); //a copy of the reference we already have.
                } else {
                    // The object is fetched by key. The key is cached even when nothing is found,
                    // so the same key is not fetched again.
                    P newObject = WORMapper.WORMapperBusinessBase<P>.Get(keyValue);// Could return null if nothing found
                    LoadProperty(propertyInfo, newObject);
                    data = (WORMapper.DependencyPropertyData<P, K>)base.FieldManager.GetFieldData(propertyInfo);
                    data.KeyValue = keyValue;// make sure keyvalue gets cached (even if null)
                    return newObject;
                }
            }
        }



		#region "XtraMessageBoxDXErrorProvider"
		public void GetPropertyError(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info) {
			// Gets the error message for the specified property, if available
			DXDataErrorInfo.GetPropertyError(base.BrokenRulesCollection, propertyName, info);
		}

		public void GetError(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info) {
			// You can use this method to report an overall error for the object (i.e. mismatched dates)
			DXDataErrorInfo.GetError(base.BrokenRulesCollection, info);
		}

		#endregion



        public void DebugOutputEditLevel() {
			// Too frequently we are speculating over whether a local EditLevel has incremented
			// or not, reporting it here will allow you to switch it off at the end of developement.
            System.Diagnostics.Debug.WriteLine(string.Format(
                "{0}{1} edit level is: {2}"
                , WORMapper.Util.Debug.ToString(this)
                , IsDirty?" (dirty) ":""
                , EditLevel
            ));
        }

		protected override void AcceptChangesComplete() {
			base.AcceptChangesComplete();
		}

		protected override void CopyStateComplete() {
			base.CopyStateComplete();
		}

		protected override void UndoChangesComplete() {
			base.UndoChangesComplete();
		}


        #region Developer: editlevel / valuecache data inspection
		[System.ComponentModel.Browsable(false)]
		public int DebugGetEditLevel { get { return EditLevel; } }

        #endregion


        #region ICslaValidation Members

        Csla.Validation.BrokenRulesCollection WORMapper.Util.ICslaValidation.BrokenRulesCollection {
            get { return base.BrokenRulesCollection; }
        }

        Csla.Validation.ValidationRules WORMapper.Util.ICslaValidation.ValidationRules {
            get { return base.ValidationRules; }
        }
        #endregion

        #region IChild Members


        /// <summary>
        /// Returns the CSLA parent, which is null for a root object.
        /// </summary>
        public object GetParent() {
            return base.Parent;
        }

        bool WORMapper.IChild.IsChild {
            get { return base.IsChild; }
        }

        #endregion

        #region IRecheckRules Members

        public virtual void RecheckRules() {
            // Rules are re-run against the current broken-rules collection.
            WORMapper.Validation.BrokenRulesAnalyzer.RecheckRules(base.ValidationRules, base.BrokenRulesCollection);
        }
        #endregion

    } // end of transactionable base object.

} // eo: namespace
