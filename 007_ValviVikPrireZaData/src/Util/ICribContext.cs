using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// An object that carries the crib it works in (security checks per crib read it).
    /// </summary>
    public interface ICribContext
    {
        int GetCrib();
    }
}
