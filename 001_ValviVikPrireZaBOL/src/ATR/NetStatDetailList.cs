/*
 * Editable root list that turns each NetStatX source record into a NetStatDetail row through
 * NetStatDetail.Create, and ignores save requests that carry no valid index.
 */
using System;
using Csla;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using Csla.Validation;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.ATR
{
	[Serializable()]
	public class NetStatDetailList : Csla.WORMapper.TransactionalObjectEditableRootList<NetStatDetailList, NetStatDetail, NetStatX>
    {
        public override NetStatDetail CreateChild(NetStatX source)
        {
            return NetStatDetail.Create(source);
        }

		/// <summary>
		/// An index of -1 means no item, so nothing is saved and null is returned.
		/// </summary>
		public override NetStatDetail SaveItem(int index)
		{
			if (index == -1)
				return null;
			else
				return base.SaveItem(index);
		}
	}
}
