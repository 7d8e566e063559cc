using System;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// TransType as a name/value pair: code and description (TransTypeList).
    /// </summary>
    public partial class TransType : INameValueBase<string, string>
    {
        Csla.NameValueListBase<string, string>.NameValuePair INameValueBase<string, string>.ToNameValuePair()
        {
            return new Csla.NameValueListBase<string, string>.NameValuePair(_typeDescription, string.IsNullOrEmpty(_description) ? _typeDescription : _description);
        }
    }
}
