namespace CYSAREX.Language
{
    /// <summary>
    /// Reads the texts that logs and analytics record.
    /// </summary>
    public interface ILog
    {
        string ReadText(string key);
    }
}
