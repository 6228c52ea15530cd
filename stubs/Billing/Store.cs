// Stands in for the app store's in-app billing: no store is here, so every purchase and restore answers unpaid a frame later; only a test's own call to SetPaidForTest makes it answer paid.
using System;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        private static bool paid;

        public static void SetPaidForTest(bool value)
        {
            paid = value;
        }

        public static void Purchase(string productId, Action<bool> callback)
        {
            Debug.Log("Billing: purchase " + productId);
            bool answer = paid;
            PlayerLoop.Post(() => callback(answer));
        }

        public static void Restore(Action<bool> callback)
        {
            bool answer = paid;
            PlayerLoop.Post(() => callback(answer));
        }
    }
}
