// Stands in for the app store's billing service: every purchase answers unpaid unless a test sets Paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BillingStore {
    public static bool Paid;
    static readonly List<string> bought = new List<string>();

    public static void Purchase(string productId, Action<bool> done) {
        Host.Write("store: purchase " + productId);
        Host.After(1f, () => {
            bool paid = Paid;
            if (paid && !bought.Contains(productId)) bought.Add(productId);
            Host.Write("store: " + productId + (paid ? " paid" : " unpaid"));
            done(paid);
        });
    }

    public static void Restore(Action<string[]> done) {
        Host.Write("store: restore");
        Host.After(1f, () => done(bought.ToArray()));
    }
}
