public static class Utils
{
    /// <summary>
    /// "gameCenter" gives "GameCenter".
    /// </summary>
    public static string FirstLetterToUpper(string str)
    {
        if (str.IsEmpty()) return str;
        return char.ToUpper(str[0]) + str.Substring(1);
    }
}
