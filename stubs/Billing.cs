// Stand-in for the app store's billing: every purchase answers unpaid; only a test may set
// AnswerPaid.
using System;

public static class Billing
{
    /// <summary>
    /// Only a test sets it.
    /// </summary>
    public static bool AnswerPaid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Console.WriteLine(string.Format("(store) {0}: {1}", productId, AnswerPaid ? "paid" : "not paid"));
        onResult(AnswerPaid);
    }
}
