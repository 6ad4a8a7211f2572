/// <summary>
/// Ads, shown by the Android activity.
/// </summary>
public class AdControl : ControlsBase<AdControl>
{
    /// <summary>
    /// An ad that runs done once watched, or failed.
    /// </summary>
    public void ShowAd(string id, System.Action done, System.Action failed)
    {
        AndroidControl.Instance.CallAndroidFunc("showAd", id, done, failed, null);
    }

    /// <summary>
    /// A rewarded ad: reward when it has been watched, failed, and closed when it goes away.
    /// </summary>
    public void ShowClickAd(string id, System.Action reward, System.Action failed, System.Action closed)
    {
        AndroidControl.Instance.CallAndroidFunc("showClickAd", id, reward, failed, closed);
    }
}
