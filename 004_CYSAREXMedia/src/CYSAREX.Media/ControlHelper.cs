namespace CYSAREX.Media
{
    public static class ControlHelper
    {
        /// <summary>
        /// Set when a player has been started.
        /// </summary>
        public static bool IsPlaying { get; set; }
    }
}
