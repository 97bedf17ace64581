using System;


/// <summary>
/// Holds the current date and the start of the search period (plus four values nothing reads) as
/// static fields; every value stays 0 until LoadStatistics reads a row, and keeps its old value if
/// a later load fails.
/// </summary>
sealed class DatabaseStatistics
{
    static int _currentYear ;
    static int _statistic4 ;
    static int _statistic5 ;
    static int _statistic6 ;
    static int _statistic7 ;
    static int _startMonth ;

    static int _currentDay ;
    static int _currentMonth ;

    static int _startYear ;

    public static int GetCurrentYear() { return _currentYear; }
    private static void SetCurrentYear(int value) { _currentYear = value; }

    public static int GetStatistic4() { return DatabaseStatistics._statistic4; }
    private static void SetStatistic4(int value) { DatabaseStatistics._statistic4 = value; }

    public static int GetStatistic5() { return DatabaseStatistics._statistic5; }
    private static void SetStatistic5(int value) { DatabaseStatistics._statistic5 = value; }

    public static int GetStatistic6() { return DatabaseStatistics._statistic6; }
    private static void SetStatistic6(int value) { DatabaseStatistics._statistic6 = value; }

    public static int GetStatistic7() { return DatabaseStatistics._statistic7; }
    private static void SetStatistic7(int value) { DatabaseStatistics._statistic7 = value; }

    public static int GetStartMonth() { return _startMonth; }
    private static void SetStartMonth(int value) { _startMonth = value; }

    public static int GetCurrentDay() { return _currentDay; }
    private static void SetCurrentDay(int value) { _currentDay = value; }

    public static int GetCurrentMonth() { return _currentMonth; }
    private static void SetCurrentMonth(int value) { _currentMonth = value; }

    public static int GetStartYear() { return _startYear; }
    private static void SetStartYear(int value) { _startYear = value; }

    /// <summary>
    /// Fills all nine values from the first row of a single query, in column order 0..8. If the
    /// query returns no row, nothing changes; any failure is reported and swallowed, so callers
    /// never see an exception.
    /// </summary>
    public static void LoadStatistics()
    {
        MySql.Data.MySqlClient.MySqlConnection conn = null;
        MySql.Data.MySqlClient.MySqlDataReader rdr = null;

        try
        {
            conn = new MySql.Data.MySqlClient.MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            conn.Open();
            // The query text comes from StringResources; its column order must match the
            // rdr[0]..rdr[8] mapping below.
            string sqlTxt = StringResources.bin(206007041);

            MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = sqlTxt;

            rdr = cmd.ExecuteReader();
            if (rdr.Read())
            {
                // Convert.ToInt32 throws on DBNull or on values beyond int range, which lands in
                // the catch with earlier fields in this block already assigned.
                _currentDay = Convert.ToInt32(rdr[0]);
                _currentMonth = Convert.ToInt32(rdr[1]);

                _currentYear = Convert.ToInt32(rdr[2]);
                _statistic4 = Convert.ToInt32(rdr[3]);
                _statistic5 = Convert.ToInt32(rdr[4]);
                _statistic6 = Convert.ToInt32(rdr[5]);
                _statistic7 = Convert.ToInt32(rdr[6]);
                _startMonth = Convert.ToInt32(rdr[7]);

                _startYear = Convert.ToInt32(rdr[8]);
            }

            // The reader is closed only on success; on failure, closing the connection in finally
            // also ends the reader.
            rdr.Close();
        }
        catch (Exception exp)
        {
            ErrorReporter.LogErrorAndReport("Sistem tidak dapat membaca profile instansi", exp.Message, exp);
        }
        finally
        {
            // conn stays null if the constructor threw, so the guard avoids a
            // NullReferenceException here.
            if (null != conn)
                conn.Close();
        }
    }
}
