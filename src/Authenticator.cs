using System;
using MySql.Data.MySqlClient;

/// <summary>
/// Checks a set of connection settings by opening (and closing) a connection to the letter database
/// named by DbSettings.databaseName.
/// </summary>
public sealed class Authenticator
{
    public bool TryConnect(string user, string port, string host, string password)
    {
        MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
        try
        {
            builder.Server = host;
            builder.Port = Convert.ToUInt32(port);
            builder.UserID = user;
            builder.Password = password;
            builder.Database = AppConstants.DbSettings.databaseName;
            using (MySqlConnection connection = new MySqlConnection(builder.ConnectionString))
            {
                connection.Open();
            }
            return true;
        }
        catch (Exception ex)
        {
            Logger.WriteLogWithException(typeof(Authenticator).Name, ex.Message, ex);
            return false;
        }
    }
}
