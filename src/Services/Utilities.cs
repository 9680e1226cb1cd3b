/*
 * Rewrites a typed number for the current culture. When its decimal separator is ".", commas
 * become dots; otherwise dots become commas. The result is then trimmed.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace WhichSize.Services
{
    public class Utilities
    {
        public string DecimalSeparatorCheck(string inputValue)
        {
            string tmpStr = "";
            if(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".")
            {
                tmpStr = inputValue.Replace(",", ".");
            }
            else
            {
                tmpStr = inputValue.Replace(".", ",");
            }
            return tmpStr.Trim();
        }
    }
}
