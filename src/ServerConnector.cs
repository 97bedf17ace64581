using System;

internal sealed class ServerConnector
{
    private static string serverUrl;

    public ServerConnector()
    {
    }

    private static bool serverFound = false;

    public static bool IsServerFound()
    {
        return serverFound;
    }

    public static string GetServerUrl()
    {
        return serverUrl;
    }

    /// <summary>
    /// Tries each AppConfig.ServerList entry in order and keeps the first whose test post returns
    /// without throwing. If none answers, it throws. serverFound is never cleared, so after one
    /// success a later call that reaches no server neither throws nor changes serverUrl.
    /// </summary>
    public static void FindServer()
    {
        for (int index = 0; index < AppConfig.ServerList.Length; index++)
        {
            string url = string.Format(KeyProvider.GetString(15513088), AppConfig.ServerList[index]);
            try
            {
                FormRequest request = new FormRequest();
                request.AddField(KeyProvider.GetString(15509440), KeyProvider.GetString(15513550));
                request.Post(url);
                // Set only after Post returns, so a server that threw is never recorded.
                serverFound = true;
                serverUrl = url;
            }
            catch (Exception)
            {
                continue;
            }
            break;
        }
        if (!IsServerFound())
        {
            throw new Exception(KeyProvider.GetString(15513327));
        }
    }

    /// <summary>
    /// Up to three posts to the found server; the third failure is rethrown to the caller.
    /// </summary>
    private static string SendQuery(string query)
    {
        string response = string.Empty;
        int attempt = 0;
        int maxAttempts = 3;
        while (attempt < maxAttempts)
        {
            try
            {
                FormRequest request = new FormRequest();
                request.AddField(KeyProvider.GetString(15509440), KeyProvider.GetString(15513304));
                request.AddField(KeyProvider.GetString(15513260), query);
                request.AddField(KeyProvider.GetString(15511465), AppConfig.ClientVersion);
                response = request.Post(GetServerUrl());
            }
            catch (Exception ex)
            {
                attempt++;
                if (attempt >= maxAttempts)
                {
                    throw ex;
                }
                continue;
            }
            break;
        }
        return response;
    }

    public static string QueryServer(string query)
    {
        // Until FindServer has succeeded, this returns an empty string without posting anything.
        if (IsServerFound())
        {
            return SendQuery(query);
        }
        return string.Empty;
    }
}
