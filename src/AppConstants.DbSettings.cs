sealed partial class AppConstants
{
    public sealed partial class DbSettings
    {
        /// <summary>
        /// MySQL connection string from the stored parts: user, port, host, password, database.
        /// </summary>
        public static string GetConnectionString()
        {
            return string.Format("server={0};port={1};user id={2};password={3};database={4}",
                host, port, userName, password, databaseName);
        }
    }
}
