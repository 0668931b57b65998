using TS.MvvmLight;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// A plan card of the cloud enhance credits dialog.
    /// </summary>
    public class CloudEnhanceScoreModel : BindBase
    {
        private bool _isBuying;

        public CloudEnhanceScoreModel(GoodsInfo goodsInfo, RepairType repairType, bool isRecommended = false)
        {
            GoodsInfo = goodsInfo;
            RepairType = repairType;
            IsRecommended = isRecommended;
        }

        public GoodsInfo GoodsInfo { get; }

        public RepairType RepairType { get; }

        public bool IsRecommended { get; }

        public bool IsBuying
        {
            get => _isBuying;
            set => SetValue(ref _isBuying, value);
        }
    }
}
