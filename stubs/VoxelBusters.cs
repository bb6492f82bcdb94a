// Stand-in for the native-plugin package (VoxelBusters): the base classes its two demos build on,
// and the phone's native services that IPController calls. No store, game service or share sheet
// is reached: alerts, purchases, scores and shares are printed, and billing answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.Utility
{
    public class GUIScrollView { }
}

namespace VoxelBusters.NativePlugins
{
    public class NPDisabledFeatureDemo : MonoBehaviour { }
    public class AddressBookContact { }

    public static class NativeServices
    {
        internal static void Reset()
        {
            NativeAlert.buttons = new string[0];
            NativeBilling.paid = false;
            NativeLeaderboard.scores.Clear();
        }
    }

    /// <summary>A dialog with buttons; pressing one hands its name to the caller's callback.</summary>
    public static class NativeAlert
    {
        internal static string[] buttons = new string[0];
        static Action<string> onClosed;

        public static void Show(string title, string message, string[] buttonNames, Action<string> closed)
        {
            Console.WriteLine("Alert: " + title + " - " + message + " [" + string.Join(", ", buttonNames) + "]");
            buttons = buttonNames;
            onClosed = closed;
        }

        /// <summary>False when the open alert has no such button.</summary>
        public static bool Press(string button)
        {
            if (!buttons.Contains(button)) return false;
            buttons = new string[0];
            onClosed(button);
            return true;
        }
    }

    /// <summary>The store. Unpaid unless a test's own call sets paid.</summary>
    public static class NativeBilling
    {
        public static bool paid;

        public static void Buy(string productId, Action<string> onPurchased)
        {
            Console.WriteLine("Billing: buy " + productId + (paid ? "" : " - not paid"));
            if (paid) onPurchased(productId);
        }

        public static void Restore(string[] productIds, Action<string> onRestored)
        {
            Console.WriteLine("Billing: restore" + (paid ? "" : " - nothing paid"));
            if (paid) foreach (string id in productIds) onRestored(id);
        }
    }

    public static class NativeLeaderboard
    {
        internal static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        public static void ReportScore(string leaderboardId, long score)
        {
            if (!scores.ContainsKey(leaderboardId)) scores[leaderboardId] = new List<long>();
            scores[leaderboardId].Add(score);
        }

        public static void Show(string leaderboardId) =>
            Console.WriteLine("Leaderboard " + leaderboardId + ": best " + (scores.TryGetValue(leaderboardId, out List<long> s) ? s.Max() : 0));
    }

    public static class NativeSharing
    {
        public static void Share(string message, string imagePath) => Console.WriteLine("Share: " + message + " [" + imagePath + "]");
    }
}
