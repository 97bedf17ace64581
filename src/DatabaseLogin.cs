using System;
using MySql.Data.MySqlClient;

internal sealed class DatabaseLogin {
	public DatabaseLogin() {
	}
	#region public methods
	/// <summary>
	/// Returns true only if the connection opens and table aplikasi has a row named SMSGATEWAY. Any
	/// failure is logged and returns false. Empty host, user or database returns false without
	/// connecting. An empty password is allowed.
	/// </summary>
	public static bool TestConnection(string host, string user, string database, string password) {
		if (host.Length == 0 || user.Length == 0 || database.Length == 0) { return false; }
		MySqlConnection cn = null;
		try {
			string src = MYCONFIG.TARGET_CONNECTION;
			src = string.Format(src, host, user, database, password);

			cn = new MySqlConnection(src);
			cn.Open();

			MySqlCommand cmd = new MySqlCommand();
			cmd.Connection = cn;
			cmd.CommandText = "SET NAMES utf8";
			cmd.ExecuteNonQuery();

			cmd.CommandText = "SELECT COUNT(*) FROM aplikasi WHERE nama = 'SMSGATEWAY'";
			if (Convert.ToInt32(cmd.ExecuteScalar()) == 0) {
				throw new Exception("Sistem ini belum terinstal untuk database '" + host + "', user '" + user);
			}

			return true;
		}
		catch (Exception ex) {
			ErrorReporter.LogError("Koneksi target database gagal", ex.Message, ex);
			return false;
		}
		finally {
			if (cn != null) {
				cn.Close();
			}
		}
	}
	#endregion
}
