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
        /// Credits with thousands separators; abbreviate shortens millions to "M", showSign puts "+" before.
        /// </summary>
        public static string CreditFormat(double amount, bool abbreviate, bool showSign, DecimalFormat format)
        {
            var text = abbreviate && amount >= 1000000 ? (amount / 1000000).ToString("#,0.#") + "M" : amount.ToString("#,0");
            return showSign ? "+" + text : text;
        }
    }
}
