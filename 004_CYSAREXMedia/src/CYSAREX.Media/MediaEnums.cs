namespace CYSAREX.Media
{
    /// <summary>
    /// State of a player after it opened its media.
    /// </summary>
    public enum PlayerType
    {
        NoPlay,
        Error
    }

    public enum PlayState
    {
        Play,
        Stop,
        Pause,
        Loading
    }

    /// <summary>
    /// Picture transition: from black to the regular picture, or back.
    /// </summary>
    public enum FilterState
    {
        RegularToBlack,
        BlackToRegular
    }
}
