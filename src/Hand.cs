/// <summary>
/// Older spelling of the handler types (Hand.HandlerType.X) kept by some files.
/// </summary>
public static class Hand
{
    public static class HandlerType
    {
        public const global::HandlerType ACTIVITY = global::HandlerType.ACTIVITY;
        public const global::HandlerType LIMIT_ACTIVITY = global::HandlerType.LIMIT_ACTIVITY;
        public const global::HandlerType ChongZhi = global::HandlerType.ChongZhi;
        public const global::HandlerType LimitCaptain = global::HandlerType.LimitCaptain;
    }
}
