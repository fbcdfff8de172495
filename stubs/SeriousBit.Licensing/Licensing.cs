// Stand-in for the SeriousBit.Licensing licence library (not served by any registry). It always
// refuses: no serial is ever valid, so no trial runs and every licence check the caller makes fails.
using System;

namespace SeriousBit.Licensing
{
    /// <summary>Holds a product's serial and the public key its signature would be checked against.</summary>
    public class SerialsManager
    {
        public SerialsManager(string productId, string serial)
        {
            this.productId = productId;
            Serial = serial;
        }

        private readonly string productId;

        /// <summary>The serial as entered (the licence dialog may replace it).</summary>
        public string Serial { get; set; }

        public string PublicKey { get; set; }

        /// <summary>Always false: the stand-in accepts no serial.</summary>
        public bool IsValid
        {
            get { return false; }
        }
    }

    /// <summary>
    /// A usage-limited licence: counts uses against a maximum. It starts only under a valid serial,
    /// which the stand-in never has, so its constructor always throws; the caller then falls back to
    /// its own use-count limit.
    /// </summary>
    public class UsageBomb
    {
        private readonly SerialsManager serials;
        private readonly int maxUsage;
        private int used;

        public UsageBomb(SerialsManager serials, int maxUsage)
        {
            if (serials == null)
            {
                throw new ArgumentNullException("serials");
            }
            if (!serials.IsValid)
            {
                // The stand-in refuses every serial, so the licence never starts.
                throw new InvalidOperationException("The serial is not valid.");
            }
            this.serials = serials;
            this.maxUsage = maxUsage;
        }

        public int MaxUsage
        {
            get { return maxUsage; }
        }

        public int UsageLeft
        {
            get { return Math.Max(0, maxUsage - used); }
        }

        public bool IsTrialActive
        {
            get { return serials.IsValid && UsageLeft > 0; }
        }

        /// <summary>No tampering is detected by the stand-in.</summary>
        public bool IsHacked
        {
            get { return false; }
        }

        /// <summary>Counts one use.</summary>
        public void Update()
        {
            used++;
        }
    }
}
