namespace Windows4FendaToFileRepair.Core
{
    /// <summary>
    /// Names of the messages the pages send each other
    /// </summary>
    public static class Event
    {
        public const string UpdateUserInfoEvent = nameof(UpdateUserInfoEvent);

        public const string OpenAdMainPageType = nameof(OpenAdMainPageType);
    }
}
