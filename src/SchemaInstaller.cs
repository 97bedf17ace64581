/*
 * Makes sure the current MySQL database has the nextsmsstatus table, using the command object the
 * caller passes in. InstallSchema delegates to VerifyCore, which counts the table's columns in
 * INFORMATION_SCHEMA. When none are found, it creates the table and seeds row (1, 0). Submit runs
 * each of these statements and logs a failure instead of throwing.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

internal sealed class SchemaInstaller {
	public SchemaInstaller() {
	}
	#region private methods
	private static void Submit(IDbCommand cmd) {
		try {
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex) {
			ErrorReporter.LogError("Periksa tabel nextsmsstatus" , ex.Message, ex);
		}
	}
	#endregion
	#region public methods
	public static void InstallSchema(IDbCommand cmd) {
		VerifyCore(cmd);
	}
	#endregion
	#region private methods
	private static void VerifyCore(IDbCommand cmd) {
		string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'nextsmsstatus'";
		cmd.CommandText = sql;
		int count = 0;
		try {
			count = Convert.ToInt32(cmd.ExecuteScalar());
		}
		catch (Exception ex) {
			// A failed count is treated as 0, so creating the table is still attempted.
			count = 0;
			FileLogger.Write("err", ex.Message, ex);
		}

		if (count != 0) { return; }

		sql = "CREATE TABLE `nextsmsstatus` (`ID` BIGINT NOT NULL, `STATUS` int(4) default NULL, PRIMARY KEY  (`ID`)) ENGINE=InnoDB DEFAULT CHARSET=utf8";
		cmd.CommandText = sql;
		Submit(cmd);

		sql = "insert into nextsmsstatus values (1, 0)";
		cmd.CommandText = sql;
		Submit(cmd);

	}
	#endregion
}
