/*
 * Calendar and clock helpers that use Indonesian day and month names. TotalMinutes turns a date
 * into a minute count from its own fixed origin, built from DaysInMonth and DaysInYears.
 * TotalMinutesOf, CurrentTotalMinutes and CompareTimes all rely on it, so such counts are
 * comparable only with each other. The name helpers map month numbers, DayOfWeek values and
 * "yyyy-mm-dd" text to names, and MonthNumber maps names back. The time-of-day helpers parse
 * "hh:mm" or "hh:mm:ss" strings, subtract them and format durations; every member is static and no
 * state is kept.
 */
using System;
using System.Collections.Generic;

internal sealed class DateTimeHelper {
	#region constructor
	public DateTimeHelper() {
	}
	#endregion

	#region public methods
	/// <summary>
	/// Months 1, 3, 5, 7, 8, 10 and 12 fall through to 31. February is 29 when year is divisible by
	/// 4 and 28 otherwise. Every other value gets 30, including out-of-range months such as 0 or
	/// 13.
	/// </summary>
	public static int DaysInMonth(int year, int month) {
		int iret;

		switch (month) {
			#region case 1
			case 1:
			#endregion
			#region case 3
			case 3:
			#endregion
			#region case 5
			case 5:
			#endregion
			#region case 7
			case 7:
			#endregion
			#region case 8
			case 8:
			#endregion
			#region case 10
			case 10:
			#endregion
			#region case 12
			case 12:
			#endregion
				iret = 31;

			break;

			#region case 2
			case 2: {
				#region
				if (year % 4 == 0) {
					iret = 29;
				}
				else {
					iret = 28;
				}
				#endregion
			}
			break;
			#endregion

			#region default
			default:
				iret = 30;
			break;
			#endregion
		}

		return iret;
	}
	public static int GetDaysInMonth(int year, int month) {
		return DaysInMonth(year, month);
	}
	/// <summary>
	/// Counts years/4 years at 366 days and the rest at 365. For example, 2024 gives 506*366 + 1518*365
	/// = 739266.
	/// </summary>
	public static int DaysInYears(int years) {
		int leapYears, commonYears;

		leapYears = years/4;
		commonYears = years - leapYears;

		return leapYears * 366 + commonYears * 365;
	}
	/// <summary>
	/// Minutes from a fixed origin, meant for comparing. The day is added as is, not as day - 1.
	/// For example, 2024-03-01 00:00 gives 1440 + 60*1440 + 739266*1440 = 1064630880. The int
	/// product DaysInYears*1440 fits only up to year 4082.
	/// </summary>
	public static long TotalMinutes(int year, int month, int day, int hour, int min) {
		long iret = min;
		iret += hour * 60;
		iret += day * 60 * 24;

		// Adds the full days of every month before the given one, using that year's February; for
		// March 2024 this is 31 + 29 = 60 days.
		for (int i=1; i<month; i++) {
			iret += GetDaysInMonth(year, i) * 60 * 24;
		}

		iret += DaysInYears(year) * 60 * 24;
		return iret;
	}
	public static long CurrentTotalMinutes() {
		System.DateTime dt = System.DateTime.Now;
		return TotalMinutes(
				dt.Year,
				System.DateTime.Now.Month,
				System.DateTime.Now.Day,
				System.DateTime.Now.Hour,
				System.DateTime.Now.Minute
			);
	}
	public static long TotalMinutesOf(System.DateTime dt) {
		return TotalMinutes(
				dt.Year,
				dt.Month,
				dt.Day,
				dt.Hour,
				dt.Minute
			);
	}
	/// <summary>
	/// Text without a colon is read as whole hours, so "8" gives 480. Otherwise only the first two
	/// parts count, so "08:30" and "08:30:45" both give 510. A part that fails to parse counts as
	/// 0, because TryParse leaves its output at 0.
	/// </summary>
	public static int ParseMinutes(string time) {
		int iH = 0, iM = 0;
		if (time.IndexOf(':') < 0) {
			int.TryParse(time, out iH);
			return iH * 60;
		}
		string[] sTimes = time.Split(':');
		int.TryParse(sTimes[0], out iH);
		int.TryParse(sTimes[1], out iM);
		return iH * 60 + iM;
	}
	/// <summary>
	/// Compares to the minute through TotalMinutesOf, so seconds are ignored and 10:15:05 equals
	/// 10:15:59 on the same day.
	/// </summary>
	public static int CompareTimes(System.DateTime dt1, System.DateTime dt2) {
		long d1 = TotalMinutesOf(dt1);
		long d2 = TotalMinutesOf(dt2);
		if (d1 == d2) { return 0; }
		if (d1 < d2) { return -1; }
		return 1;
	}
	/// <summary>
	/// Lists every calendar day from from to to, both ends included, each at midnight. The first
	/// month starts at from.Day, the last ends at to.Day, and months between run from 1 to
	/// DaysInMonth. For 2024-01-30 to 2024-02-02 this gives Jan 30, Jan 31, Feb 1 and Feb 2. When
	/// from is after to, the loops do not run and the list is empty.
	/// </summary>
	public static List<System.DateTime> DatesBetween(System.DateTime from, System.DateTime to) {
		List<System.DateTime> mLst = new List<System.DateTime>();

		for (int i = from.Year; i <= to.Year; i++) { 
			int cM1;
			if (i == from.Year) { cM1 = from.Month; }
			else { cM1 = 1; }

			int cM2;
			if (i != to.Year) { cM2 = 12; }
			else { cM2 = to.Month; }

			for (int j=cM1; j<=cM2; j++) {
				int cD1;
				if (i == from.Year && j == from.Month) { cD1 = from.Day; }
				else { cD1 = 1; }

				int cD2;
				if (i == to.Year && j == to.Month) { cD2 = to.Day; }
				else { cD2 = DaysInMonth(i, j); }

				for (int k=cD1; k<=cD2; k++) {
					mLst.Add(new System.DateTime(i, j, k));
				}
			}
		}

		return mLst;
	}
	/// <summary>
	/// Trims, then prefixes "0" only to a one-character result, so "7" becomes "07" while "12" and
	/// "" stay as they are.
	/// </summary>
	public static string ZeroPadSingleDigit(string s) {
		s = s.Trim();
		if (s.Length != 1) { return s; }
		return "0" + s;
	}
	/// <summary>
	/// For (2024, 3, 5) this gives "05-Maret-2024"; the year is not padded.
	/// </summary>
	public static string FormatDateLong(int year, int month, int day) {
		return string.Format("{0}-{1}-{2}", ZeroPadSingleDigit(day.ToString()), MonthName(month), year);
	}
	/// <summary>
	/// Needs exactly one colon, with minutes in 0..59 and hours in 0..23 as checked by
	/// RangeValidator; "12:30:00" fails because it has three parts.
	/// </summary>
	public static bool IsValidTime(string s) {
		s = s.Trim();
		if (s.IndexOf(':') < 0) { return false; }
		string[] tokens = s.Split(':');
		if (tokens.Length != 2) { return false; }
		if (!RangeValidator.TryParseInRange(tokens[1], 0, 59)) { return false; }
		if (!RangeValidator.TryParseInRange(tokens[0], 0, 23)) { return false; }
		return true;
	}
	/// <summary>
	/// Unlike FormatDateLong, the day is not padded: 5 March 2024 gives "5-Maret-2024".
	/// </summary>
	public static string FormatDayMonthYear(System.DateTime dt) {
		return dt.Day + "-" + MonthName(dt.Month) + "-" + dt.Year;
	}
	/// <summary>
	/// Turns "2024-03-05" into "05-Maret-2024", keeping the day and year text as written. Input
	/// without exactly three dash-separated parts comes back unchanged, and a non-numeric month
	/// makes Convert.ToInt32 throw.
	/// </summary>
	public static string ReformatIsoDate(string s) {
		string[] tokens = s.Split('-');
		if (tokens.Length != 3) { return s; }
		return tokens[2] + "-" + MonthName(Convert.ToInt32(tokens[1])) + "-" + tokens[0];
	}
	/// <summary>
	/// Index 0 is Monday here, unlike DayOfWeek where 0 is Sunday; 6 and any value outside 0..5
	/// give "Minggu".
	/// </summary>
	public static string DayNameFromIndex(int day) {
		switch (day) {
			#region case 0
			case 0:
				return "Senin";
			#endregion
			#region case 1
			case 1:
				return "Selasa";
			#endregion
			#region case 2
			case 2:
				return "Rabu";
			#endregion
			#region case 3
			case 3:
				return "Kamis";
			#endregion
			#region case 4
			case 4:
				return "Jumat";
			#endregion
			#region case 5
			case 5:
				return "Sabtu";
			#endregion
			#region default: "Minggu"
			default:
				return "Minggu";
			#endregion
		}
	}
	public static string DayNameOf(DayOfWeek dw) {
		switch (dw) {
			#region case DayOfWeek.Monday
			case DayOfWeek.Monday:
				return "Senin";
			#endregion
			#region case DayOfWeek.Tuesday
			case DayOfWeek.Tuesday:
				return "Selasa";
			#endregion
			#region case DayOfWeek.Wednesday
			case DayOfWeek.Wednesday:
				return "Rabu";
			#endregion
			#region case DayOfWeek.Thursday
			case DayOfWeek.Thursday:
				return "Kamis";
			#endregion
			#region case DayOfWeek.Friday
			case DayOfWeek.Friday:
				return "Jumat";
			#endregion
			#region case DayOfWeek.Saturday
			case DayOfWeek.Saturday:
				return "Sabtu";
			#endregion
			#region default: "Minggu"
			default:
				return "Minggu";
			#endregion
		}
	}
	/// <summary>
	/// Sunday is listed explicitly, so only Saturday reaches the default "Sabtu".
	/// </summary>
	public static string DayNameOfDate(System.DateTime dt) {
		switch (dt.DayOfWeek) {
			#region case DayOfWeek.Sunday
			case DayOfWeek.Sunday:
				return "Minggu";
			#endregion
			#region case DayOfWeek.Monday
			case DayOfWeek.Monday:
				return "Senin";
			#endregion
			#region case DayOfWeek.Tuesday
			case DayOfWeek.Tuesday:
				return "Selasa";
			#endregion
			#region case DayOfWeek.Wednesday
			case DayOfWeek.Wednesday:
				return "Rabu";
			#endregion
			#region case DayOfWeek.Thursday
			case DayOfWeek.Thursday:
				return "Kamis";
			#endregion
			#region case DayOfWeek.Friday
			case DayOfWeek.Friday:
				return "Jumat";
			#endregion
			#region default: "Sabtu"
			default:
				return "Sabtu";
			#endregion
		}
	}
	public static string DayNameOfParts(int year, int month, int day) {
		return DayNameOfDate(new System.DateTime(year, month, day));
	}
	/// <summary>
	/// "2024-03-05" is read as year, month, day and gives "Selasa". Text without three parts is
	/// returned as is, while non-numeric parts or an impossible date throw.
	/// </summary>
	public static string DayNameFromIsoText(string s) {
		string[] tokens = s.Split('-');
		if (tokens.Length != 3) { return s; }
		System.DateTime dt = new System.DateTime(Convert.ToInt32(tokens[0]), Convert.ToInt32(tokens[1]), Convert.ToInt32(tokens[2]));
		return DayNameOfDate(dt);
	}
	/// <summary>
	/// Months outside 1..12 give an empty string; November is spelled "Nopember", which MonthNumber
	/// also accepts.
	/// </summary>
	public static string MonthName(int month) {
		switch (month) {
			#region case 1
			case 1:
				return "Januari";
			#endregion
			#region case 2
			case 2:
				return "Februari";
			#endregion
			#region case 3
			case 3:
				return "Maret";
			#endregion
			#region case 4
			case 4:
				return "April";
			#endregion
			#region case 5
			case 5:
				return "Mei";
			#endregion
			#region case 6
			case 6:
				return "Juni";
			#endregion
			#region case 7
			case 7:
				return "Juli";
			#endregion
			#region case 8
			case 8:
				return "Agustus";
			#endregion
			#region case 9
			case 9:
				return "September";
			#endregion
			#region case 10
			case 10:
				return "Oktober";
			#endregion
			#region case 11
			case 11:
				return "Nopember";
			#endregion
			#region case 12
			case 12:
				return "Desember";
			#endregion
			#region default
			default:
				return "";
			#endregion
		}
	}
	/// <summary>
	/// Case and surrounding spaces are ignored, both "november" and "nopember" give 11, and any
	/// other text gives 0.
	/// </summary>
	public static int MonthNumber(string s) {
		s = s.Trim().ToLower();
		switch (s) {
			#region januari
			case "januari":
				return 1;
			#endregion
			#region februari
			case "februari":
				return 2;
			#endregion
			#region maret
			case "maret":
				return 3;
			#endregion
			#region april
			case "april":
				return 4;
			#endregion
			#region mei
			case "mei":
				return 5;
			#endregion
			#region juni
			case "juni":
				return 6;
			#endregion
			#region juli
			case "juli":
				return 7;
			#endregion
			#region agustus
			case "agustus":
				return 8;
			#endregion
			#region september
			case "september":
				return 9;
			#endregion
			#region oktober
			case "oktober":
				return 10;
			#endregion
			#region november
			case "november":
				return 11;
			#endregion
			#region nopember
			case "nopember":
				return 11;
			#endregion
			#region desember
			case "desember":
				return 12;
			#endregion
		}
		return 0;
	}
	/// <summary>
	/// Writes the absolute difference between two clock times to hour, min and sec, whichever order
	/// they come in. Text without a colon gets ":00" appended, so "8" means 08:00, and a missing
	/// seconds part counts as 0.
	/// </summary>
	public static void TimeDifference(string time1, string time2, ref int hour, ref int min, ref int sec) {
		int hour1 = 0, min1 = 0, sec1 = 0, hour2 = 0, min2 = 0, sec2 = 0;
		if (time1.IndexOf(":") < 0) {
			time1 = time1 + ":00";
		}
		if (time2.IndexOf(":") < 0) {
			time2 = time2 + ":00";
		}

		#region time 1
		string[] sTimes = time1.Split(new Char[] {':'});
		if (sTimes.Length == 3) {
			hour1 = ParseInt(sTimes[0]);
			min1 = ParseInt(sTimes[1]);
			sec1 = ParseInt(sTimes[2]);
		}
		else {
			hour1 = ParseInt(sTimes[0]);
			min1 = ParseInt(sTimes[1]);
		}
		#endregion
		#region time 2
		sTimes = time2.Split(new Char[] {':'});
		if (sTimes.Length == 3) {
			hour2 = ParseInt(sTimes[0]);
			min2 = ParseInt(sTimes[1]);
			sec2 = ParseInt(sTimes[2]);
		}
		else {
			hour2 = ParseInt(sTimes[0]);
			min2 = ParseInt(sTimes[1]);
		}
		#endregion

		// Swaps the times when the first is later, so the subtraction below always takes the
		// earlier from the later.
		if ((hour1 * 60 * 60 + min1 * 60 + sec1) > (hour2 * 60 * 60 + min2 * 60 + sec2)) {
			int[] aTime = new int[] {hour1, min1, sec1};
			hour1 = hour2; min1 = min2; sec1 = sec2;
			hour2 = aTime[0]; min2 = aTime[1]; sec2 = aTime[2];
		}

		// Subtracts part by part with borrowing. For 10:10:20 minus 08:50:40, seconds 20 - 40
		// become 40 with a minute borrowed, and minutes 10 - 50 become 20 with an hour borrowed.
		// The borrowed minute then gives 20 - 1 = 19, and hours are 10 - 8 - 1 = 1, so the result
		// is 1:19:40.
		int minuteBorrow = 0;
		int diff = sec2 - sec1;
		if (diff < 0) {
			sec = 60 + diff;
			minuteBorrow = 1;
		}
		else {
			sec = diff;
		}

		int hourBorrow = 0;
		diff = min2 - min1;
		if (diff < 0) {
			min = 60 + diff;
			hourBorrow = 1;
		}
		else {
			min = diff;
		}
		// The borrowed minute can push a zero minute difference to -1, which wraps to 59 and
		// borrows an hour; 08:10:40 to 09:10:20 gives 0:59:40.
		min = min - minuteBorrow;
		if (min < 0) {
			min = 60 + min;
			hourBorrow = 1;
		}

		hour = hour2 - hour1;
		hour = hour - hourBorrow;
	}
	/// <summary>
	/// Carries when a part reaches 60. For example, (0, 90, 125) gives "01:32:05" and (0, 60, 0)
	/// gives "01:00:00".
	/// </summary>
	public static string FormatDuration(int hour, int min, int sec) {
		if (sec >= 60) {
			min += sec/60;
			sec %= 60;
		}
		if (min >= 60) {
			hour += min/60;
			min %= 60;
		}

		string s = sec.ToString().PadLeft(2, '0');
		string m = min.ToString().PadLeft(2, '0');
		// Hours are not wrapped at 24, so 100 hours prints as "100".
		string h = hour.ToString().PadLeft(2, '0');
		return string.Format("{0}:{1}:{2}", h, m, s);
	}
	/// <summary>
	/// Writes zeros when divider is 0. Otherwise the parts are first carried as in FormatDuration,
	/// then each is divided on its own with integer division, so (3, 40, 30) by 2 gives (1, 20,
	/// 15).
	/// </summary>
	public static void DivideTime(int hour, int min, int sec, int divider, ref int hour2, ref int min2, ref int sec2) {
		if (divider == 0) {
			hour2 = 0; min2 = 0; sec2 = 0;
			return;
		}
		if (sec >= 60) {
			min += sec/60;
			sec %= 60;
		}
		if (min >= 60) {
			hour += min/60;
			min %= 60;
		}
		sec2 = sec/divider;
		min2 = min/divider;
		hour2 = hour/divider;
	}
	/// <summary>
	/// 135 gives "02:15" and 45 gives "00:45"; hours are not wrapped at 24.
	/// </summary>
	public static string FormatHoursMinutes(int min) {
		int hour = 0;
		if (min >= 60) {
			hour = min/60;
			min %= 60;
		}
		string m = min.ToString().PadLeft(2, '0');
		string h = hour.ToString().PadLeft(2, '0');
		return string.Format("{0}:{1}", h, m);
	}
	#endregion

	#region private methods
	/// <summary>
	/// Returns 0 for text that does not parse, since TryParse sets its output to 0 on failure.
	/// </summary>
	private static int ParseInt(string s) {
		int iS;
		int.TryParse(s, out iS);
		return iS;
	}
	#endregion
}
