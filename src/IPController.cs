/*
 * Gives the game one component, stored as the static instance on Awake, that forwards alerts,
 * purchases, leaderboard calls, sharing and the rate page to the native services. Alert buttons
 * and purchase results come back as callbacks that are re-raised as static events. A purchase's
 * product id is turned into its index in productIds and tagged PURCHASED or RESTORED.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// The game's one door to the phone's native services: alerts, the store, the leaderboard,
/// sharing and the store page for rating.
/// </summary>
public class IPController : MonoBehaviour {

    public const string PURCHASED = "Purchased";
    public const string RESTORED = "Restored";

    public static IPController instance = null;

    public delegate void AlertViewClosedDelegate(string buttonName);
    public static event AlertViewClosedDelegate OnAlertViewClosedWithButtonName;

    public delegate void ProductPurchasedDelegate(int index, string purchaseType);
    public static event ProductPurchasedDelegate OnProductPurchasedAtIndex;

    // Store product ids; callers name a product by its index here.
    public string[] productIds;
    public string leaderboardId;
    public string rateUsURL;

    void Awake()
    {
        instance = this;
    }

    public void ShowAlertview(string title, string message)
    {
        NativeAlert.Show(title, message, new string[] { "OK" }, AlertViewClosed);
    }

    public void ShowAlertviewWithYesNo(string title, string message)
    {
        NativeAlert.Show(title, message, new string[] { "Yes", "No" }, AlertViewClosed);
    }

    /// <summary>
    /// The buttons appear in the order given, and the name of the one pressed comes back through
    /// AlertViewClosed.
    /// </summary>
    public void SHowAlertviewWith(string title, string message, string button1, string button2, string button3)
    {
        NativeAlert.Show(title, message, new string[] { button1, button2, button3 }, AlertViewClosed);
    }

    void AlertViewClosed(string buttonName)
    {
        if (OnAlertViewClosedWithButtonName != null)
        {
            OnAlertViewClosedWithButtonName(buttonName);
        }
    }

    public void BuyItemAtIndex(int index)
    {
        NativeBilling.Buy(productIds[index], productId => ProductPurchased(productId, PURCHASED));
    }

    public void RestoreItems()
    {
        NativeBilling.Restore(productIds, productId => ProductPurchased(productId, RESTORED));
    }

    void ProductPurchased(string productId, string purchaseType)
    {
        if (OnProductPurchasedAtIndex != null)
        {
            // Array.IndexOf gives −1 for an id not in productIds. With the single product the
            // scene sets, a purchase reports index 0.
            OnProductPurchasedAtIndex(System.Array.IndexOf(productIds, productId), purchaseType);
        }
    }

    public void ReportScoreToLeaderboard(int score)
    {
        NativeLeaderboard.ReportScore(leaderboardId, score);
    }

    public void ShowLeaderBoard()
    {
        NativeLeaderboard.Show(leaderboardId);
    }

    public void SharingScreenshotWithMessage(string message)
    {
        string screenshot = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "share.png");
        // Every share writes to the same file name in the temp folder, at scale 1, so each one
        // replaces the last.
        Application.CaptureScreenshot(screenshot, 1);
        NativeSharing.Share(message, screenshot);
    }

    public void OpenRateUsURL()
    {
        Application.OpenURL(rateUsURL);
    }
}
