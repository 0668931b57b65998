// Stand-in for the maker's store (billing service): the licence prices and sales come from the goods the
// store sends; it is not reachable here, so there are no goods and no sale.
using System;
using System.Collections.Generic;
using System.Linq;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public class Lic17Json
    {
        private static readonly Lic17Json _instance = new Lic17Json();

        public static Lic17Json GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// The price of each licence type among the goods.
        /// </summary>
        public Dictionary<LicenseType, string> AppLicenseVMGetLic(List<GoodsInfo> goodsInfos)
        {
            return goodsInfos.GroupBy(g => g.Auth.ConvertToLicenseType()).ToDictionary(g => g.Key, g => g.First().Price);
        }
    }

    public class TimeLimitSaleInfo
    {
        private static readonly TimeLimitSaleInfo _instance = new TimeLimitSaleInfo();

        public static TimeLimitSaleInfo GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Whether a time-limited sale runs, and its remaining time.
        /// </summary>
        public Tuple<bool, string> IsCanDiscount()
        {
            return Tuple.Create(false, string.Empty);
        }
    }

    public static class FormatPriceUtil
    {
        /// <summary>
        /// True when there is no former price to show beside the price.
        /// </summary>
        public static bool IsNeedChangePrice(string priceBefore, string price)
        {
            return string.IsNullOrEmpty(priceBefore) || priceBefore == price;
        }

        public static string FormattingPrice(string price, bool checkMinuteNumber, bool withCurrency)
        {
            return checkMinuteNumber && price != null && price.EndsWith(".00") ? price[..^3] : price;
        }
    }

    public static class ResString
    {
        public static string MainWindowBuyDiscount => LanguageManager.Instance["MainWindowBuyDiscount"];

        public static string DialogMessagebox => LanguageManager.Instance["DialogMessagebox"];

        public static string BuyNow => LanguageManager.Instance["BuyNow"];
    }
}
