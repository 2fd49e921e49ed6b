/// <summary>
/// The program's own text lookup. Every call hands its text back exactly as written.
/// </summary>
public static class Strings
{
    public static string Decrypt(string text)
    {
        return text;
    }

    public static string bof(string text)
    {
        return Decrypt(text);
    }

    public static string Get(string text)
    {
        return Decrypt(text);
    }
}
