public static class TimeUtils
{
    /// <summary>
    /// Minutes, seconds and hundredths: 65.3 seconds gives "01:05.30".
    /// </summary>
    public static string FormatInMSMS(float seconds)
    {
        int hundredths = (int)System.Math.Round(seconds * 100);
        return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
    }
}
