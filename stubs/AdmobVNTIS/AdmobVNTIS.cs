// Stand-in of the AdMob plugin, not the ad SDK and no network: the ad objects placed in the level log what they show.
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
    public enum Rules { ALIGN_PARENT_LEFT, ALIGN_PARENT_BOTTOM, CENTER_VERTICAL }

    public static AdmobVNTIS _get() { return Engine.Find<AdmobVNTIS>(); }

    public static void _showBanner() { Debug.Log("banner shown"); }
    public static void _hideBanner() { Debug.Log("banner hidden"); }

    public void setMargins(float horizontal, float vertical) { Debug.Log("banner margins " + horizontal + "/" + vertical); }
    public void setRules(Rules[] rules, int count) { Debug.Log("banner rules " + string.Join<Rules>(" ", rules) + " (" + count + ")"); }
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public delegate void listener();
    public event listener OnAdOpened;

    public static AdmobVNTIS_Interstitial _get() { return Engine.Find<AdmobVNTIS_Interstitial>(); }

    public static void _showInterstitial() { Show(); }
    public static void _showInterstitialImmediately() { Show(); }

    static void Show()
    {
        Debug.Log("interstitial shows");
        _get()?.OnAdOpened?.Invoke();
    }
}
