/*
 * Keeps running per-source totals of credit and VIP point inflow.
 */
using System.Collections.Generic;

namespace Engine
{
    /// <summary>
    /// The user's running totals: what came in, by source.
    /// </summary>
    public class UserStats
    {
        public Dictionary<string, double> Inflow = new Dictionary<string, double>();
        public Dictionary<string, double> VIPPointInflow = new Dictionary<string, double>();
        public double SumPurchases;

        public void TrackInflow(string source, double amount)
        {
            Add(Inflow, source, amount);
        }

        public void TrackVIPPointInflow(string source, double amount)
        {
            Add(VIPPointInflow, source, amount);
        }

        private static void Add(Dictionary<string, double> totals, string source, double amount)
        {
            double total;
            // A missing source leaves total at 0, so the first amount starts the sum. For example,
            // adding 5 and then 3 for "Shop" stores 8.
            totals.TryGetValue(source, out total);
            totals[source] = total + amount;
        }
    }
}
