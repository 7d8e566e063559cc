/*
 * Holds reservation filter criteria and turns them into SQL through SQLFilterBuilder against the
 * VReservFillableByArea view. GetList loads a read-only Reservation list with the GetListFilter
 * clause. GetFillableReservationCount runs a count query, and GetItemFilter produces an ITEMNUMBER
 * IN subquery for filtering items. Each named property change raises FilterContextChanged so that
 * listeners can re-query. Handlers are kept in two delegate fields, split by whether they can be
 * serialized with the object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using Csla;
using Csla.WORMapper;
using Csla.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;




namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    [Serializable()]
    public class ReservationSelector : ValviVik.PrireZa.Data.Util.TransactionableObject<ReservationSelector>
	{
        #region Definition Methods

        #region Factory methods
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Joins the Value of each reservation type with commas and no spaces; values A, B and C
        /// give "A,B,C".
        /// </summary>
        private static String GetReservationTypeCSVList()
        {
            System.Text.StringBuilder builder = new StringBuilder();

            foreach (var pair in ValviVik.PrireZa.Data.NameValueLists.ReservationTypeList.GetList())
            {
                if (builder.Length > 0)
                    builder.Append(',');

                builder.Append(pair.Value);
            }

            return builder.ToString();
        } 
        #endregion
        #endregion

        #region Property Definitions and Load/Save

        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
        public string ItemNumber
        {
            get { return GetProperty<string>(ItemNumberProperty); }
            set { SetProperty<string>(ItemNumberProperty, value); }
        }

        /// <summary>
        /// 0 means no single type. A positive value n selects type key n-1 in every query, so 3
        /// filters on RESERVATIONTYPE=2.
        /// </summary>
        private static PropertyInfo<int> ReservationTypeFilterProperty = RegisterProperty<int>(new PropertyInfo<int>("ReservationTypeFilter"));
        public int ReservationTypeFilter
        {
            get { return GetProperty<int>(ReservationTypeFilterProperty); }
            set { SetProperty<int>(ReservationTypeFilterProperty, value); }
        }
        private static PropertyInfo<string> ReservationTypeFilterListProperty = RegisterProperty<string>(new PropertyInfo<string>("ReservationTypeFilterList"));
        /// <summary>
        /// On first read the field is loaded with every type value through LoadProperty, which
        /// marks nothing as changed and raises no FilterContextChanged.
        /// </summary>
        public string ReservationTypeFilterList
        {
             get 
            {
                if (!FieldManager.FieldExists(ReservationTypeFilterListProperty))
                {
                    LoadProperty<string>(ReservationTypeFilterListProperty, GetReservationTypeCSVList());
    
                }
                return GetProperty<string>(ReservationTypeFilterListProperty); 
            }
            set { SetProperty<string>(ReservationTypeFilterListProperty, value); }
        }

        /// <summary>
        /// When false, GetListFilter limits the list to the current area.
        /// </summary>
        private static PropertyInfo<bool> AllCribsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AllCribs"));
        public bool AllCribs
        {
            get { return GetProperty<bool>(AllCribsProperty); }
            set { SetProperty<bool>(AllCribsProperty, value); }
        }

        /// <summary>
        /// When false, queries keep only rows with ExcessAvailableQty &gt;= 0.
        /// </summary>
        private static PropertyInfo<bool> IncludePartiallyFillableProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IncludePartiallyFillable"));
        public bool IncludePartiallyFillable
        {
            get { return GetProperty<bool>(IncludePartiallyFillableProperty); }
            set { SetProperty<bool>(IncludePartiallyFillableProperty, value); }
        }
        #endregion


        /// <summary>
        /// Creates the description reader for Description1 on first use and looks up the current
        /// ItemNumber on every read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string ItemDescription
        {
            get
            {
                if (_itemDescription == null)
                {
                    _itemDescription = new ValviVik.PrireZa.Data.Util.LightWeightDescription<ValviVik.PrireZa.Data.INVENTRY>("Description1");
                }

                return _itemDescription.GetDescription(ItemNumber);
            }

        }

        LightWeightDescription<INVENTRY> _itemDescription = null;

        /// <summary>
        /// Raises FilterContextChanged for every named property change; a null or empty property
        /// name raises nothing.
        /// </summary>
        protected override void PropertyHasChanged(string propertyName)
        {
            base.PropertyHasChanged(propertyName);
            if (!String.IsNullOrEmpty(propertyName))
            {
                OnFilterContextChanged();
            }
        
        }

        #region Events And Event Handlers

       



        /// <summary>
        /// NonSerialized keeps handlers that cannot be serialized out of the object's serialized
        /// form. NotUndoable keeps them out of undo snapshots.
        /// </summary>
        [NonSerialized()]
        [NotUndoable()]
        private EventHandler _nonSerializableFilterContextChangedHandlers;

        /// <summary>
        /// These handlers travel with the object when it is serialized, but are excluded from undo
        /// snapshots.
        /// </summary>
        [NotUndoable()]
        private EventHandler _serializableFilterContextChangedHandlers;

        /// <summary>
        /// Event raised when a filter value was changed.
        /// </summary>
        public event EventHandler FilterContextChanged
        {
            // A handler goes to the serializable field only when its method is public and either
            // static or declared on a serializable type. Lambdas and private handlers go to the
            // other field. Remove applies the same test, so a handler is removed from the field it
            // was added to.
            add
            {
                if (value.Method.IsPublic && 
                    (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                {
                    _serializableFilterContextChangedHandlers = 
                        (EventHandler)Delegate.Combine(_serializableFilterContextChangedHandlers, value);
                }
                else
                {
                    _nonSerializableFilterContextChangedHandlers = 
                        (EventHandler)Delegate.Combine(_nonSerializableFilterContextChangedHandlers, value);
                }
            }
            remove
            {
                if (value.Method.IsPublic && 
                    (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                {
                    _serializableFilterContextChangedHandlers = 
                        (EventHandler)Delegate.Remove(_serializableFilterContextChangedHandlers, value);
                }
                else
                {
                    _nonSerializableFilterContextChangedHandlers = 
                        (EventHandler)Delegate.Remove(_nonSerializableFilterContextChangedHandlers, value);
                }
            }
        }



        /// <summary>
        /// Raises the <see cref="FilterContextChanged"/> event.
        /// </summary>
        protected void OnFilterContextChanged()
        {
            // Each field is copied to a local before the null check, so an unsubscribe between the
            // check and the call cannot leave a null delegate. Non-serializable handlers run
            // first.
            var args = EventArgs.Empty;
            var handler1 = _nonSerializableFilterContextChangedHandlers;
            if (handler1 != null)
                handler1(this, args);

            var handler2 = _serializableFilterContextChangedHandlers;
            if (handler2 != null)
                handler2(this, args);
        }

        #endregion 

        /// <summary>
        /// Loads the read-only list with the GetListFilter clause, passing the builder's parameters
        /// with it.
        /// </summary>
        public System.Collections.Generic.IList<Reservation> GetList()
        {
            SQLFilterBuilder filterbuilder = GetListFilter();
            return Reservation.GetReadOnlyList(filterbuilder.GetFilterString(), string.Empty, filterbuilder.Parameters);
        }


        /// <summary>
        /// Opener for reservation fill, check if they can do anything.
        /// </summary>

        public int GetFillableReservationCount(string itemNumber)
        {
            // The count is always limited to the current crib's area, whatever AllCribs says. For
            // type filter 2, partially fillable off and item X, the conditions are
            // RESERVATIONTYPE=1, ExcessAvailableQty >= 0 and RESERVATIONITEMNUMBER=X.
            SQLFilterBuilder filterbuilder = new SQLFilterBuilder("select count(*) from VReservFillableByArea");


            SQLFilterBuilder wherebuilder = new SQLFilterBuilder();
            PrireZa.Data.Crib.CurrentCrib.AppendAreaFilter(wherebuilder, Reservation.CribFieldName);

            if (ReservationTypeFilter > 0)
            {
                wherebuilder.AppendWhereSQL("AND", "RESERVATIONTYPE={0}", ReservationTypeFilter - 1);
            }
            
            // the way ExcessAvailableQty comes from the view
            // if >= 0, reservation can be fill with any cnt
            //    < 0, meaning it still can be fill but less the ExcessAvailableQty value
            if (!IncludePartiallyFillable)
            {
                wherebuilder.AppendWhereSQL("AND", "ExcessAvailableQty >= 0");
            }

            if (!string.IsNullOrEmpty(itemNumber))
            {
                wherebuilder.AppendWhereSQL("AND", "RESERVATIONITEMNUMBER={0}", itemNumber);
            }

            // WHERE is added only when at least one condition was built.
            if (!wherebuilder.IsEmpty)
            {
                filterbuilder.AppendWhereSQL("WHERE",wherebuilder);
            }

            return SQLCommandScalarParamsEx<int>.ExecuteScalar(filterbuilder.GetFilterString(),
                filterbuilder.Parameters);

        }
        /// <summary>
        /// Unlike the count, this subquery applies no area restriction, and the type condition is
        /// added with AppendFormat rather than AppendWhereSQL.
        /// </summary>
        public SQLFilterBuilder GetItemFilter(string itemNumber)
        {
            SQLFilterBuilder filterbuilder 
                = new SQLFilterBuilder("ITEMNUMBER IN (select RESERVATIONITEMNUMBER From VReservFillableByArea");

            SQLFilterBuilder wherebuilder = new SQLFilterBuilder();

            if (ReservationTypeFilter > 0)
            {
                wherebuilder.AppendFormat("RESERVATIONTYPE={0}", ReservationTypeFilter - 1);
            }
            
            // the way ExcessAvailableQty comes from the view
            // if >= 0, reservation can be fill with any cnt
            //    < 0, meaning it still can be fill but less the ExcessAvailableQty value
            if (!IncludePartiallyFillable)
            {
                wherebuilder.AppendWhereSQL("AND", "ExcessAvailableQty >= 0");
            }

            if (!string.IsNullOrEmpty(itemNumber))
            {
                wherebuilder.AppendWhereSQL("AND", "RESERVATIONITEMNUMBER={0}", itemNumber);
            }

            if (!wherebuilder.IsEmpty)
            {
                filterbuilder.AppendWhereSQL("WHERE", wherebuilder);
            }

            // Closes the parenthesis opened in the constructor string.
            filterbuilder.Append(')');

            return filterbuilder;
        }

        /// <summary>
        /// An empty item number adds no item condition.
        /// </summary>
        public SQLFilterBuilder GetItemFilter()
        {
            return GetItemFilter(string.Empty);
        }

        /// <summary>
        /// Starts from reservations whose status is Reserved or PartiallyFilled. A type condition
        /// comes from the single ReservationTypeFilter or else from the list. The clause is then
        /// ANDed with a subquery of reservation numbers from the fillable view, filtered by item,
        /// area and excess quantity.
        /// </summary>
        public SQLFilterBuilder GetListFilter()
        {
            SQLFilterBuilder filterbuilder = new SQLFilterBuilder();
            SQLFilterBuilder wherebuilder = new SQLFilterBuilder();

            filterbuilder.AppendFormat("(Reservation.ReservationStatus = {0} OR Reservation.ReservationStatus = {1})",
                (int)ValviVik.PrireZa.Data.NameValueLists.ReservationStatusTypes.Reserved,
                (int)ValviVik.PrireZa.Data.NameValueLists.ReservationStatusTypes.PartiallyFilled);

            if (ReservationTypeFilter != 0)
            {
                // Wrapping keeps the status OR grouped before the AND: "(A OR B)" becomes "((A OR
                // B))" followed by the type condition.
                filterbuilder = "(" + filterbuilder + ")";

                filterbuilder.AppendWhereSQL("AND", "RESERVATION.RESERVATIONTYPE={0}", ReservationTypeFilter - 1);
            }
            else if (!String.IsNullOrEmpty(ReservationTypeFilterList))
            {
                //"Issued,Permanent,Temporary"
                string[] strReservVal = ReservationTypeFilterList.Split(',');

                // The list is applied only when it has fewer entries than the full type list. The
                // lazily loaded default names every type, so it adds no condition.
                if (strReservVal.Length < ValviVik.PrireZa.Data.NameValueLists.ReservationTypeList.GetList().Count)
                {
                    int cnt = 0;

                    foreach (string s in strReservVal)
                    {
                        // Names are trimmed and matched by value. Unrecognized names are skipped,
                        // and if none match, no type condition is added.
                        var nv = ValviVik.PrireZa.Data.NameValueLists.ReservationTypeList.GetList().GetItemByValue(s.Trim());
                        if (nv != null)
                        {
                            if (cnt++ == 0)
                            {
                                wherebuilder.Append("RESERVATION.RESERVATIONTYPE IN (");
                            }
                            else
                            {
                                wherebuilder.Append(",");
                            }

                            // Each recognized name contributes its key: "A, C" with keys 0 and 2
                            // yields RESERVATION.RESERVATIONTYPE IN (0,2).
                            wherebuilder.AppendFormat("{0}",
                                nv.Key);
                        }

                    }

                    if (cnt > 0)
                    {
                        wherebuilder.Append(")");

                        //No parens in this comparison and we need 'em for the ANDs
                        filterbuilder = "(" + filterbuilder + ")";
                        filterbuilder.AppendWhereSQL("AND", wherebuilder);
                        // Emptied so that the same builder can collect the subquery conditions.
                        wherebuilder.Clear();
                    }
                }
            }

            // Opens the subquery; the parenthesis is closed after its WHERE clause.
            filterbuilder.AppendWhereSQL("AND","RESERVATION.RESERVATIONNO IN (select reservationno from VReservFillableByArea");

            if (!string.IsNullOrEmpty(ItemNumber))
            {
                wherebuilder.AppendWhereSQL("AND", "RESERVATIONITEMNUMBER={0}", ItemNumber);
            }
            
            if (!AllCribs)
            {
                wherebuilder.AppendWhereSQL("AND",ValviVik.PrireZa.Data.Crib.GetCurrentAreaFilter(ValviVik.PrireZa.Data.Reservation.CribFieldName));
            }

            // the way ExcessAvailableQty comes from the view
            // if >= 0, reservation can be fill with any cnt
            //    < 0, meaning it still can be fill but less the ExcessAvailableQty value
            if (!IncludePartiallyFillable)
            {
                wherebuilder.AppendWhereSQL("AND", "ExcessAvailableQty >= 0");
            }

            if (!wherebuilder.IsEmpty)
            {
                // The WHERE keyword and conditions are appended by hand here, inside the open
                // subquery.
                filterbuilder.Append(" WHERE ");
                filterbuilder.Append(wherebuilder);
            }

            filterbuilder.Append(')');

            return filterbuilder;
           
        }




    }
}
