namespace Engine
{
    public static class Util
    {
        public enum DecimalFormat
        {
            NoDecimals
        }

        public static string CreditFormat(double amount)
        {
            return CreditFormat(amount, false, false, DecimalFormat.NoDecimals);
        }

        /// <summary>
        /// Credits with thousands separators and no decimals; no caller asks to abbreviate or sign.
        /// </summary>
        public static string CreditFormat(double amount, bool abbreviate, bool showSign, DecimalFormat format)
        {
            return amount.ToString("#,0");
        }
    }
}
