/*
 * Reads and writes gateway.conf in the application data folder, a text file of KEY=VALUE lines. It
 * holds the target database login, up to three modem port entries and a few runtime and display
 * options. LoadConfig copies each recognised value into the shared static settings in
 * AppConfig.ProfileSettings, AppConfig.EntryList, AppSettings.RuntimeSettings and
 * AppConfig.OptionSettings. SaveConfig rewrites the whole file from those same settings with the
 * same key names. The password is stored encrypted through CryptoHelper and decrypted on load, so
 * a file written by SaveConfig can be read back by LoadConfig.
 */
using System;
using System.IO;

internal sealed class GatewayConfigFile {
	public GatewayConfigFile() {
	}
	public static void LoadConfig() {
		#region gateway.conf
		string gatewayconf = Path.Combine(AppConfig.AppPaths.appData, "gateway.conf");
		// A missing file throws before any setting is touched.
		if (!File.Exists(gatewayconf)) { throw new Exception("Unable to locate gateway.conf file."); }
		using (StreamReader sr = new StreamReader(gatewayconf)) {
			while (sr.Peek() >= 0) {
				// Each line is trimmed first, so blank lines are skipped, and so are lines
				// starting with "#" after leading spaces and lines without "=".
				String line = sr.ReadLine().Trim();
				if (line.Length == 0) { continue; }
				if (line.Substring(0, 1) == "#") { continue; }
				if (line.IndexOf("=") < 0) { continue; }
				// The key ends at the first "=", so a value may itself contain "="; key and value
				// are both trimmed.
				int p = line.IndexOf("=");
				if (p >= 0) {
					string k = line.Substring(0, p).Trim();
					string v = line.Substring(p + 1).Trim();
					// Keys match case-sensitively, unknown keys are ignored, and a key that
					// appears twice keeps its last value.
					if (k.Equals("TARGET.HOST")) {
						AppConfig.ProfileSettings.host = v;
						// The Temp copy of each target and port value is set to the same value as
						// the live one.
						AppConfig.ProfileSettings.hostTemp = AppConfig.ProfileSettings.host;
					}
					else if (k.Equals("TARGET.USER")) {
						AppConfig.ProfileSettings.user = v;
						AppConfig.ProfileSettings.userTemp = AppConfig.ProfileSettings.user;
					}
					else if (k.Equals("TARGET.PASS")) {
						// TARGET.PASS carries the database name, not the password; the password is
						// under TARGET.WORD, and SaveConfig writes the same pairing.
						AppConfig.ProfileSettings.database = v;
						AppConfig.ProfileSettings.databaseTemp = AppConfig.ProfileSettings.database;
					}
					else if (k.Equals("TARGET.WORD")) {
						// An empty value gives an empty password without calling DecryptString.
						AppConfig.ProfileSettings.password = v.Length == 0 ? "" : CryptoHelper.DecryptString(v);
						AppConfig.ProfileSettings.passwordTemp = AppConfig.ProfileSettings.password;
					}
					#region port1
					else if (k.Equals("PORT.1.PORT")) {
						// A port entry is added only when the list has fewer entries than the port
						// number, and at most one per key. Keys for port N therefore rely on ports
						// 1 to N-1 already existing, and files written by SaveConfig list the
						// ports in that order.
						if (AppConfig.EntryList.Count() < 1){ AppConfig.EntryList.AddPort(); }
						AppConfig.EntryList.GetPorts().GetItem(0).portNumber = v;
						AppConfig.EntryList.GetPorts().GetItem(0).portTempNumber = v;
					}
					else if (k.Equals("PORT.1.BAUDRATE")) {
						if (AppConfig.EntryList.Count() < 1) {AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(0).portBaudRate = v;
						AppConfig.EntryList.GetPorts().GetItem(0).portTempBaudRate = v;
						// validate is called only after the baud rate is stored, once per BAUDRATE
						// key.
						AppConfig.EntryList.GetPorts().GetItem(0).validate();
					}
					else if (k.Equals("PORT.1.SMSC")) {
						if (AppConfig.EntryList.Count() < 1){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(0).portSmsc = v;
						AppConfig.EntryList.GetPorts().GetItem(0).portTempSmsc = v;
					}
					else if (k.Equals("PORT.1.REPLY")) {
						if (AppConfig.EntryList.Count() < 1){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(0).portSmscReply = v;
						AppConfig.EntryList.GetPorts().GetItem(0).portTempSmscReply = v;
					}
					else if (k.Equals("PORT.1.SLEEP")) {
						if (AppConfig.EntryList.Count() < 1){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(0).portInternalSleep = v;
					}
					else if (k.Equals("PORT.1.RETRY")) {
						if (AppConfig.EntryList.Count() < 1){AppConfig.EntryList.AddPort();}
						// Convert.ToInt32 throws on non-numeric text, which ends the load with the
						// remaining lines unread. The same holds for Convert.ToBoolean on the
						// boolean keys, which accepts "True" or "False" in any case.
						AppConfig.EntryList.GetPorts().GetItem(0).portInternalRetry = Convert.ToInt32(v);
					}
					#endregion
					#region port2
					else  if (k.Equals("PORT.2.ACTIVE")) {
						// Port 1 has no ACTIVE key in either LoadConfig or SaveConfig.
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portActive = Convert.ToBoolean(v);
					}
					else if (k.Equals("PORT.2.PORT")) {
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portNumber = v;
						AppConfig.EntryList.GetPorts().GetItem(1).portTempNumber = v;
					}
					else if (k.Equals("PORT.2.BAUDRATE")) {
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portBaudRate = v;
						AppConfig.EntryList.GetPorts().GetItem(1).portTempBaudRate = v;
						AppConfig.EntryList.GetPorts().GetItem(1).validate();
					}
					else if (k.Equals("PORT.2.SMSC")) {
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portSmsc = v;
						AppConfig.EntryList.GetPorts().GetItem(1).portTempSmsc = v;
					}
					else if (k.Equals("PORT.2.REPLY")) {
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portSmscReply = v;
						AppConfig.EntryList.GetPorts().GetItem(1).portTempSmscReply = v;
					}
					else if (k.Equals("PORT.2.SLEEP")) {
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portInternalSleep = v;
					}
					else if (k.Equals("PORT.2.RETRY")) {
						if (AppConfig.EntryList.Count() < 2){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(1).portInternalRetry = Convert.ToInt32(v);
					}
					#endregion
					#region port3
					else  if (k.Equals("PORT.3.ACTIVE")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portActive = Convert.ToBoolean(v);
					}
					else if (k.Equals("PORT.3.PORT")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portNumber = v;
						AppConfig.EntryList.GetPorts().GetItem(2).portTempNumber = v;
					}
					else if (k.Equals("PORT.3.BAUDRATE")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portBaudRate = v;
						AppConfig.EntryList.GetPorts().GetItem(2).portTempBaudRate = v;
						AppConfig.EntryList.GetPorts().GetItem(2).validate();
					}
					else if (k.Equals("PORT.3.SMSC")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portSmsc = v;
						AppConfig.EntryList.GetPorts().GetItem(2).portTempSmsc = v;
					}
					else if (k.Equals("PORT.3.REPLY")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portSmscReply = v;
						AppConfig.EntryList.GetPorts().GetItem(2).portTempSmscReply = v;
					}
					else if (k.Equals("PORT.3.SLEEP")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portInternalSleep = v;
					}
					else if (k.Equals("PORT.3.RETRY")) {
						if (AppConfig.EntryList.Count() < 3){AppConfig.EntryList.AddPort();}
						AppConfig.EntryList.GetPorts().GetItem(2).portInternalRetry = Convert.ToInt32(v);
					}
					#endregion
					else if (k.Equals("AUTOINCOMING")) {
						// Key names differ from the fields: BROADCAST.SLEEP maps to MaxLevel and
						// BROADCAST.SLOTTIME to Mode. SaveConfig uses the same pairing.
						AppSettings.RuntimeSettings.AutoIncoming = Convert.ToBoolean(v);
					}
					else if (k.Equals("AUTOINCOMING.SLEEP")) {
						AppSettings.RuntimeSettings.AutoIncomingSleep = Convert.ToInt32(v);
					}
					else if (k.Equals("BROADCAST.SLEEP")) {
						AppSettings.RuntimeSettings.MaxLevel = Convert.ToInt32(v);
					}
					else if (k.Equals("BROADCAST.SLOTTIME")) {
						AppSettings.RuntimeSettings.Mode = Convert.ToInt32(v);
					}
					else if (k.Equals("PRIVATE.SHOWDEVICE")) {
						AppConfig.OptionSettings.showDevices = Convert.ToBoolean(v);
					}
				}
			}
			sr.Close();	
		}
		#endregion
	}
	public static void SaveConfig() {
		string gatewayconf = Path.Combine(AppConfig.AppPaths.appData, "gateway.conf");
		// Opens with append set to false, so the file is replaced, not extended.
		StreamWriter gc = new StreamWriter(gatewayconf, false);
		#region target
		gc.WriteLine("#");
		gc.WriteLine("# CONFIGURATION TARGET DATABASE");
		gc.WriteLine("#");
		gc.WriteLine("");
		gc.WriteLine("# target database");
		gc.WriteLine("TARGET.HOST="+AppConfig.ProfileSettings.host);
		gc.WriteLine("TARGET.USER="+AppConfig.ProfileSettings.user);
		gc.WriteLine("TARGET.PASS="+AppConfig.ProfileSettings.database);
		// The password is always encrypted here, and LoadConfig decrypts it from TARGET.WORD.
		gc.WriteLine("TARGET.WORD="+CryptoHelper.EncryptString(AppConfig.ProfileSettings.password));
		#endregion
		#region port
		gc.WriteLine("");
		gc.WriteLine("# CONFIGURATION PORT");
		// Writes one block per port in list order, numbered from 1; LoadConfig reads back only
		// blocks 1 to 3.
		for (int i=0;i<AppConfig.EntryList.Count();i++) {
			int idx = i+1;
			if (idx != 1) {
				// Booleans are written through ToString as "True" or "False", which
				// Convert.ToBoolean reads back.
				gc.WriteLine("PORT." + idx + ".ACTIVE=" + AppConfig.EntryList.GetPorts().GetItem(i).portActive);
			}
			gc.WriteLine("PORT." + idx + ".PORT=" + AppConfig.EntryList.GetPorts().GetItem(i).portNumber);
			gc.WriteLine("PORT." + idx + ".BAUDRATE=" + AppConfig.EntryList.GetPorts().GetItem(i).portBaudRate);
			gc.WriteLine("PORT." + idx + ".SMSC=" + AppConfig.EntryList.GetPorts().GetItem(i).portSmsc);
			gc.WriteLine("PORT." + idx + ".REPLY=" + AppConfig.EntryList.GetPorts().GetItem(i).portSmscReply);
			gc.WriteLine("PORT." + idx + ".SLEEP=" + AppConfig.EntryList.GetPorts().GetItem(i).portInternalSleep);
			gc.WriteLine("PORT." + idx + ".RETRY=" + AppConfig.EntryList.GetPorts().GetItem(i).portInternalRetry);
			gc.WriteLine("");
		}
		#endregion
		#region private
		gc.WriteLine("");
		gc.WriteLine("# CONFIGURATION PRIVATE SMS");
		gc.WriteLine("PRIVATE.SHOWDEVICE=" + AppConfig.OptionSettings.showDevices);
		#endregion
		#region autoread
		gc.WriteLine("AUTOINCOMING=" + AppSettings.RuntimeSettings.AutoIncoming);
		gc.WriteLine("AUTOINCOMING.SLEEP=" + AppSettings.RuntimeSettings.AutoIncomingSleep);
		#endregion
		#region broadcast
		gc.WriteLine("BROADCAST.SLEEP=" + AppSettings.RuntimeSettings.MaxLevel);
		gc.WriteLine("BROADCAST.SLOTTIME=" + AppSettings.RuntimeSettings.Mode);
		gc.WriteLine("");
		#endregion
		gc.Close();
	}
}
