/*
 * Serializable bundle of currencies, items and shop offerings whose arrays start empty rather than
 * null, with type preset.
 */
using System;

namespace SharedLogicUtils.source.DataTypes
{
  [Serializable]
  public class CommerceDoc
  {
    public string type = "commercedoc";
    public CurrencyInfo[] currencies = new CurrencyInfo[0];
    public CommerceItem[] items = new CommerceItem[0];
    public RainierShopOffering[] shopOfferings = new RainierShopOffering[0];
  }
}
