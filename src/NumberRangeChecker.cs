/*
 * Returns true only when the input parses as an Int32 within min to max inclusive.
 */
using System;

internal sealed class NumberRangeChecker
{
    public static bool IsNumberInRange(String input, int min, int max)
    {
        int angka = Int32.MinValue;
        if (Int32.TryParse(input,out angka) 
            && min <= angka && angka <= max) {
            return true;
            } else {
            return false;
            }
        }
}
