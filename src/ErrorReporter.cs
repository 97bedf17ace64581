/*
 * Sends errors to the file log, optionally also showing them in a dialog, and checks whether text
 * parses as an integer within an inclusive range.
 */
using System;

internal sealed class ErrorReporter
{
    public static void LogErrorAndReport(string source, string message, Exception error)
    {
        FileLogger.Write(source, message, error);
        MessageDialogs.ShowError(source + "   " + message);
    }

    public static void LogError(string source, string message, Exception error)
    {
        FileLogger.Write(source, message, error);
    }
}

internal sealed class RangeValidator
{
    public static bool TryParseInRange(string text, int min, int max)
    {
        int value;
        // Unparsable text fails before the range test; for example, "5" with bounds 1 and 5
        // passes.
        return Int32.TryParse(text, out value) && (min <= value && value <= max);
    }
}
