/*
 * Requests an interstitial ad through an Android Java plugin on Awake, then polls each frame and
 * shows the ad the first time the plugin reports it loaded; bol_ keeps this to one display per
 * instance.
 */
using System;

[Serializable()]
public class AdmobInterstitial : UnityEngine.MonoBehaviour
{
    public bool bol_;
    [NonSerialized()]
    private static AdmobInterstitial s_Controller;
    [NonSerialized()]
    private static UnityEngine.AndroidJavaObject jo;
    [NonSerialized()]
    private static int iTime;
    [NonSerialized()]
    public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    public AdmobInterstitial()
    {
        this.bol_ = true;
    }

    public virtual void Awake()
    {
        AdmobInterstitial.s_Controller = this;
        // jo and s_Controller are static, so a later instance's Awake replaces them for all
        // instances.
        AdmobInterstitial.jo = new UnityEngine.AndroidJavaObject("com.example.googleplayplugin.playads", new object[] {});
        AdmobInterstitial.jo.Call("playintads", new object[] {AdmobInterstitial.InterUnit_Id});
    }
    
    public virtual void Update()
    {
        if (AdmobInterstitial.jo.Call<bool>("isInterstitialLoaded", new object[] {}) && this.bol_)
        {
            this.bol_ = false;
            AdmobInterstitial.jo.Call("displayInterstitial", new object[] {});
        }
    }
}
