using System;
using System.Globalization;

public static class SIPrefixedString
{
    private static readonly string[] Prefixes = { "", "K", "M", "G", "T", "P", "E" };

    /// <summary>
    /// Shortens a number with an SI prefix and at most one decimal, cut rather than rounded so it
    /// never reads more than it is: 950 gives "950", 1250 "1.2K", 3400000 "3.4M".
    /// </summary>
    public static string ToSIPrefixedString(this double value)
    {
        int prefix = 0;
        while (Math.Abs(value) >= 1000 && prefix < Prefixes.Length - 1)
        {
            value /= 1000;
            prefix++;
        }
        return (Math.Truncate(value * 10) / 10).ToString("0.#", CultureInfo.InvariantCulture) + Prefixes[prefix];
    }
}
