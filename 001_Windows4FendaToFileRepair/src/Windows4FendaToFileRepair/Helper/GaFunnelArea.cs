namespace Windows4FendaToFileRepair.Helper
{
    public enum GaFunnelAreaPageView
    {
        page_vidcom_result,
        page_vidcom_folder
    }

    public enum GaClickArea
    {
        ad_basket
    }
}
