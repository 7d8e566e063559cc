using System;
using System.Data.Common;
using System.Resources;
using Csla.Serialization;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.Receiving
{
	#region ReceiveOneItemList

	[Serializable]
	public class ReceiveOneItemList : TransactionalObjectEditableRootListEx<ReceiveOneItemList, ReceiveOneItem, PODETAIL>
	{
		#region Business Methods

		private ReceiveSelector _manager;

		/// <summary>
		/// Each open order line becomes one receive row.
		/// </summary>
		public override ReceiveOneItem CreateChild(PODETAIL source)
		{
			return ReceiveOneItem.Create(source);
		}

		//execute for save work, not suitable for checking "Is Exist" of PODetail and Item
		public override ReceiveOneItem SaveItem(int index)
		{
			return this[index];
		}
		#endregion

		/// <summary>A receive row for each open order line of the filter.</summary>
		public static ReceiveOneItemList GetList(string filter)
		{
			return GetAll(filter, null);
		}

		public ReceiveSelector Manager
		{
			get
			{
				return _manager;
			}
			set
			{
				if (!Object.Equals(_manager, value))
				{
					_manager = value;
				}
			}
		}
	}
	#endregion
}
