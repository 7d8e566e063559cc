/*
 * Lets an object hold a replaceable callback that returns a non-generic list.
 */
using System.Collections.Generic;

namespace ValviVik.PrireZa.BOL.Util
{
    public delegate System.Collections.IList DataGeneratorHandler();

    public interface IDataGenerator
    {
        DataGeneratorHandler DataGenerator { get; set; }
    }
}
