/*
 * Turns text into Base64 of its UTF-8 bytes, so "ab" gives "YWI=".
 */
using System;
using System.Text;

namespace FT.TradingBL
{
    public static class CommonMethods
    {
        public static string EncodeToBase64(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }
    }
}
