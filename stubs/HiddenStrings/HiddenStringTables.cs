// Stand-in for the product's hidden-string tables (StringResources, StringTable, KeyProvider,
// ResourceStringLoader). The tables are not part of the source; each lookup returns the id's own
// decimal digits, the same for the same id every time, and decodes nothing.
internal static class StringResources
{
    public static string Get(int id) { return id.ToString(); }
    public static string GetString(int id) { return id.ToString(); }
    public static string bin(int id) { return id.ToString(); }
}

internal static class StringTable
{
    public static string Get(int id) { return id.ToString(); }
}

internal static class KeyProvider
{
    public static string GetString(int id) { return id.ToString(); }
    public static string GetKey(int id) { return id.ToString(); }
}

internal static class ResourceStringLoader
{
    public static string ResolveString(int id) { return id.ToString(); }
}
