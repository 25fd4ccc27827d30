// Stand-in for the app store behind billing (Unity IAP): every purchase answers unpaid, unless a test's own PaidForTest scope is open.
using System;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        static int paidScopes;

        /// <summary>Asks the store for productId; done(true) only inside a test's PaidForTest scope, else done(false).</summary>
        public static void Purchase(string productId, Action<bool> done)
        {
            bool paid = paidScopes > 0;
            Debug.Log("[store] purchase " + productId + (paid ? ": paid (test)" : ": failed, not paid"));
            if (done != null)
            {
                done(paid);
            }
        }

        /// <summary>For tests only: purchases are paid until the returned scope is disposed.</summary>
        public static IDisposable PaidForTest()
        {
            paidScopes++;
            return new PaidScope();
        }

        sealed class PaidScope : IDisposable
        {
            bool closed;

            public void Dispose()
            {
                if (!closed)
                {
                    closed = true;
                    paidScopes--;
                }
            }
        }
    }
}
