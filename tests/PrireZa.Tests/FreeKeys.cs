using Csla.WORMapper;

namespace PrireZa.Tests
{
    /// <summary>
    /// Keys for the rows that a test makes, free in the shared database (every test project links
    /// this file): random picks can meet a row an earlier test or run left behind.
    /// </summary>
    public static class FreeKeys
    {
        /// <summary>A crib number that no CRIB row holds, picked at random among the free ones.</summary>
        public static short Crib()
        {
            return SQLCommandScalarParamsEx<short>.ExecuteScalarOn("Base",
                "SELECT n FROM generate_series(1000, 32767) n WHERE NOT EXISTS (SELECT 1 FROM CRIB WHERE CRIB = n) ORDER BY random() LIMIT 1");
        }
    }
}
