// Stand-in for the goods of the maker's online store (billing service): plain data. The store is not
// reachable here, so no goods arrive and every buy goes to the buy address in the browser.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Models
{
    public enum PayType
    {
        DEFAULT,
        STRIPE
    }

    public enum GoodsAuth
    {
        Month,
        Year,
        Lifetime
    }

    public enum EnumGoodsType
    {
        GoodsTypeSubscription,
        GoodsTypeYearlySubscription
    }

    public class GoodsInfo
    {
        public string GoodsType { get; set; }

        public int ExpireDays { get; set; }

        public int GoodsCount { get; set; }

        public int CurrencyCount { get; set; }

        public GoodsAuth Auth { get; set; }

        public List<GoodsAuths> GoodsAuthses { get; set; }

        public PayType PayType { get; set; }

        public object DealInfo { get; set; }

        public string Price { get; set; }

        public string PriceBefore { get; set; }

        public bool IsLogined { get; set; }

        public AuthInfo AuthInfo { get; set; }

        public int AddScore { get; set; }
    }

    public class GoodsAuths
    {
        public int FeatureId { get; set; }

        public string FeatureValue { get; set; }

        public string AuthInfo { get; set; }
    }

    public class AuthInfo
    {
        public EnumGoodsType EnumGoodsType { get; set; }

        public int Quota { get; set; }
    }

    public class DefaultDealInfo
    {
        public string Price { get; set; }
    }

    public class StripeDealInfo
    {
        public string Price { get; set; }
    }

    public class LicensePcOptionModel
    {
        public int PcCount { get; set; }
    }

    public static class GoodsAuthExtensions
    {
        public static LicenseType ConvertToLicenseType(this GoodsAuth auth)
        {
            return auth == GoodsAuth.Month ? LicenseType.OneMonthLicense : auth == GoodsAuth.Year ? LicenseType.OneYearLicense : LicenseType.LifeTimeLicense;
        }

        // The goods carry no update service of their own.
        public static GoodsAuth AuthNoUpdate(this GoodsAuth auth)
        {
            return auth;
        }
    }

    public static class JsonUtil
    {
        public static T deserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
