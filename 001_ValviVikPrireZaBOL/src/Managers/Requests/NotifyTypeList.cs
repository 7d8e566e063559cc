/*
 * Name-value list over the NotifyType enumeration with int values; all of its behaviour comes from
 * the generic base class.
 */
using System;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Data;
using ValviVik.PrireZa.Data.NameValueLists;

namespace ValviVik.PrireZa.BOL.Managers.Requests
{
    [Serializable()]
    public class NotifyTypeList : EnumNameValueListBase<EmailNotificationOptions.NotifyType, int, NotifyTypeList>
    {
    }
}
