namespace CYSAREX.Media
{
    /// <summary>
    /// A media file to open.
    /// </summary>
    public class MediaSource
    {
        public MediaSource(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
