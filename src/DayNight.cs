/// <summary>
/// A day-or-night flag that every script can read; until something sets it, it holds DAY, the
/// enum's first value.
/// </summary>
public static class DayNight
{
    public enum STATE { DAY, NIGHT }
    public static STATE DayNightState;
}
