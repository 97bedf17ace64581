/*
 * Creates a database schema on first use through a single caller-supplied command object. A probe
 * query runs first, and if it returns any row the schema is treated as present and nothing else
 * runs. Otherwise a fixed sequence of statements runs in order on the same command. Each statement
 * goes through a wrapper that logs and swallows its failure, so later statements still run.
 */
using System;
using System.Data;

internal sealed class DatabaseInitializer {
    public DatabaseInitializer() { }

    /// <summary>
    /// Failures are logged through ErrorReporter and not rethrown, so a failing statement does not
    /// stop the sequence, and the caller gets no signal that a step failed.
    /// </summary>
    private static void ExecuteSafely(IDbCommand command) {
        try {
            command.ExecuteNonQuery();
        } catch (Exception ex) {
            ErrorReporter.LogError(StringResources.bin(206010709), ex.Message, ex);
        }
    }

    /// <summary>
    /// The command must already have an open connection, since CreateSchema only sets CommandText
    /// and executes it.
    /// </summary>
    public static void EnsureSchema(IDbCommand command) {
        CreateSchema(command);
    }

    private static void CreateSchema(IDbCommand command) {
        IDataReader reader = null;

        try {
            string sql = StringResources.bin(206010742);
            command.CommandText = sql;
            // A row from the probe means the schema exists; no row means it is built below.
            reader = command.ExecuteReader();

            if (reader.Read()) {
                // The reader is closed on both paths before the command is reused, because a
                // connection generally cannot run another statement while a reader on it is open.
                reader.Close();
                return;
            }

            reader.Close();
            // The statements run strictly in this order, so any statement that depends on objects
            // created by an earlier one must stay after it.
            sql = StringResources.bin(206010780);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206010814);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206010282);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206009667);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206009120);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206009087);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206008529);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205999748);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205999304);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205998801);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205998074);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205997115);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205997021);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(205996365);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206004036);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206003894);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206002967);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206002874);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206002218);
            command.CommandText = sql;
            ExecuteSafely(command);

            sql = StringResources.bin(206001701);
            command.CommandText = sql;
            ExecuteSafely(command);
        } finally {
            // This closes the reader if ExecuteReader or Read threw while it was open; that probe
            // failure itself still propagates to the caller.
            if (reader != null && !reader.IsClosed)
                reader.Close();
        }
    }
}
