/*
 * Runs SQL text against MySQL, opening a new connection from the shared connection string for each
 * call and closing it afterwards. Single statements, scalar queries and table queries log their
 * failures and rethrow them. Statements can instead be collected in a static queue and run
 * together in one transaction by FlushQueue, which empties the queue whether or not it commits.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

internal sealed class MySqlHelper {
    public MySqlHelper() { }

    public static string EscapeString(string value) {
        // The full namespace is needed because inside this class the bare name MySqlHelper refers
        // to this class itself.
        return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
    }

    /// <summary>
    /// This queue is shared by all callers with no locking; QueueCommand adds to it, while
    /// FlushQueue and ClearQueue empty it.
    /// </summary>
    private static readonly List<string> commandQueue = new List<string>();

    public static void ExecuteCommand(string sql) {
        MySqlConnection connection = null;
        try {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            MySqlCommand command = new MySqlCommand {
                Connection = connection, CommandText = sql
            }
            ;

            command.ExecuteNonQuery();
        } catch (Exception ex) {
            Logger.WriteLogWithException(StringResources.bin(206001172), ex.Message, ex);
            // A bare throw rethrows the exception with its original stack trace after logging, and
            // the finally block still closes the connection.
            throw;
        } finally {
            if (connection != null)
                connection.Close();
        }
    }

    public static object QueryScalar(string sql) {
        MySqlConnection connection = null;
        try {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            MySqlCommand command = new MySqlCommand {
                Connection = connection, CommandText = sql
            }
            ;
            // ExecuteScalar returns the first column of the first row, or null when the query
            // yields no rows.
            return command.ExecuteScalar();
        } catch (Exception ex) {
            Logger.WriteLogWithException(StringResources.bin(206001208), ex.Message, ex);
            throw;
        } finally {
            if (connection != null)
                connection.Close();
        }
    }

    public static DataTable QueryTable(string sql) {
        MySqlConnection connection = null;
        try {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();
            MySqlDataAdapter adapter = new MySqlDataAdapter(sql, connection);
            DataTable result = new DataTable();
            // Fill runs the query and loads every row into memory before the connection is closed
            // in finally.
            adapter.Fill(result);

            return result;
        } catch (Exception ex) {
            Logger.WriteLogWithException(StringResources.bin(206001242), ex.Message, ex);
            throw;
        } finally {
            if (connection != null)
                connection.Close();
        }
    }

    public static void ClearQueue() {
        commandQueue.Clear();
    }

    public static void QueueCommand(string sql) {
        commandQueue.Add(sql);
    }

    public static void FlushQueue() {
        MySqlConnection connection = null;
        MySqlTransaction transaction = null;
        try {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();

            // All queued statements share this transaction, so they commit together or not at all.
            transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
            MySqlCommand command = new MySqlCommand {
                Connection = connection, Transaction = transaction
            }
            ;

            foreach (string sql in commandQueue) {
                command.CommandText = sql;
                // The first failing statement leaves the loop, so later statements in the queue
                // are not run.
                command.ExecuteNonQuery();
            }

            transaction.Commit();
        } catch (Exception ex) {
            // The transaction is still null if opening the connection failed, so Rollback is only
            // attempted once a transaction exists.
            if (transaction != null)
                transaction.Rollback();

            Logger.WriteLogWithException(StringResources.bin(206001277), ex.Message, ex);
            throw;
        } finally {
            if (connection != null) connection.Close();
            // The queue is cleared even on failure, so statements must be queued again before a
            // retry.
            commandQueue.Clear();
        }
    }
}
