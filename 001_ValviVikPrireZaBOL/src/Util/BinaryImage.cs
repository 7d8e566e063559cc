/*
 * Binds the generic image dictionary and helper to the data layer's BinaryImage type as concrete
 * classes.
 */
namespace ValviVik.PrireZa.BOL.Util
{
  using System;

  using Csla;

  using ValviVik.PrireZa.Data;

  [Serializable]
  public class BinaryImageDictionary : BinaryImageDictionary<ValviVik.PrireZa.Data.BinaryImage, BinaryImageDictionary>
  { }

  public class BinaryImageHelper : BinaryImageHelper<ValviVik.PrireZa.Data.BinaryImage>
  { }
}
