/*
 * Declares the set of document kinds values can be tagged with.
 */
namespace TsDocument
{
    public enum DocumentType
    {
        /// <summary>
        /// Value zero, so default-initialized fields hold this.
        /// </summary>
        DT_NONE,
        DT_WORD,
        DT_EXCEL,
        Ppt,
        DT_PDF,
        Mpp,
        Vsd
    }
}
