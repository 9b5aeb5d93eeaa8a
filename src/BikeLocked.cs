/*
 * Shows one bike's spec card in the garage and handles buying or choosing that bike. Lock state is
 * kept in PlayerPrefs under the bike's name as "Locked" or "Unlocked", and credits under
 * "Credits". Start loads or creates that state, and OnGUI draws the lock and price while locked or
 * a select button once unlocked. Buying deducts credits and refreshes the CreditManager object's
 * display; selecting stores the bike index and loads the Menu scene.
 */
using System;

[Serializable()]
public class BikeLocked : UnityEngine.MonoBehaviour
{
    public string BikeName;
    public int BikePrice;
    public int bikeIndex;
    public bool locked;
    public UnityEngine.Rect SpecsR;
    public UnityEngine.Texture2D Specs;
    public bool show;
    public UnityEngine.Rect SelectR;
    public UnityEngine.GUIStyle SelectStyle;
    public UnityEngine.GUIStyle BuyStyle;
    public UnityEngine.Rect LockR;
    public UnityEngine.Texture2D Lock;
    public UnityEngine.Rect PriceTagR;
    public UnityEngine.Texture2D PriceTag;
    private float native_width;
    private float native_height;
    public UnityEngine.Rect PriceR;
    public UnityEngine.GUISkin mySkin;
    public long TotalCredits;
    public UnityEngine.GameObject creditManager;
    public UnityEngine.Texture2D bg;
    public BikeLocked()
    {
        this.BikeName = System.String.Empty;
        this.SpecsR = new UnityEngine.Rect(0, 0, 0, 0);
        this.SelectR = new UnityEngine.Rect(0, 0, 0, 0);
        this.LockR = new UnityEngine.Rect(0, 0, 0, 0);
        this.PriceTagR = new UnityEngine.Rect(0, 0, 0, 0);
        this.native_width = 1280;
        this.native_height = 800;
        this.PriceR = new UnityEngine.Rect(0, 0, 0, 0);
    }
    
    public virtual void Start()
    {
        this.creditManager = UnityEngine.GameObject.Find("CreditManager");
        this.TotalCredits = UnityEngine.PlayerPrefs.GetInt("Credits");
        // The bike named CBR_Red is written as unlocked on every Start, so it can always be
        // selected.
        if (this.BikeName == "CBR_Red")
        {
            UnityEngine.PlayerPrefs.SetString(this.BikeName, "Unlocked");
        }
        // A missing key is stored as "Locked"; a value other than the two known strings leaves
        // locked and show unchanged.
        if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(this.BikeName)))
        {
            UnityEngine.PlayerPrefs.SetString(this.BikeName, "Locked");
            this.locked = true;
            this.show = true;
        }  
        else
        {
            if (UnityEngine.PlayerPrefs.GetString(this.BikeName) == "Locked")
            {
                this.locked = true;
                this.show = true;
            }  
            else
            {
                if (UnityEngine.PlayerPrefs.GetString(this.BikeName) == "Unlocked")
                {
                    this.locked = false;
                    this.show = false;
                }
            }
        }
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnGUI()
    {
        // GUI rects are authored for 1280x800 and scaled per axis; on a 1920x1200 screen, sx and
        // sy are both 1.5.
        float sx = (UnityEngine.Screen.width / this.native_width);
        float sy = (UnityEngine.Screen.height / this.native_height);
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity, new UnityEngine.Vector3(sx, sy, 1));
        UnityEngine.GUI.DrawTexture(this.SpecsR, this.Specs, UnityEngine.ScaleMode.ScaleToFit, true, 0);
        if (this.show)
        {
            UnityEngine.GUI.DrawTexture(this.LockR, this.Lock, UnityEngine.ScaleMode.ScaleToFit, true, 0);
            UnityEngine.GUI.DrawTexture(this.PriceTagR, this.PriceTag, UnityEngine.ScaleMode.ScaleToFit, true, 0);
            UnityEngine.GUI.Label(this.PriceR, "$ " + this.BikePrice.ToString(), this.mySkin.customStyles[7]);
            if (UnityEngine.GUI.Button(this.SelectR, string.Empty, this.BuyStyle))
            {
                // Credits are re-read at click time, since another card may have spent them after
                // Start.
                this.TotalCredits = UnityEngine.PlayerPrefs.GetInt("Credits");
                // The comparison is strict, so 500 credits cannot buy a 500-priced bike; it only
                // plays the click sound.
                if (this.TotalCredits > this.BikePrice && this.locked)
                {
                    UnityEngine.Camera.main.SendMessage("Buy");
                    UnityEngine.PlayerPrefs.SetString(this.BikeName, "Unlocked");
                    // PlayerPrefs stores ints, so the long difference is narrowed before saving.
                    UnityEngine.PlayerPrefs.SetInt("Credits", (int)(this.TotalCredits - this.BikePrice));
                    this.locked = false;
                    this.creditManager.GetComponent<CreditManager>().UpdateCredits();
                    this.show = false;
                }   
                else
                {
                    UnityEngine.Camera.main.SendMessage("Click");
                }
            }
        }
        // After a purchase show is already false, so the select button is drawn in the same GUI
        // pass.
        if (!this.show)
        {
            if (UnityEngine.GUI.Button(this.SelectR, string.Empty, this.SelectStyle))
            {
                if (!this.locked)
                {
                    UnityEngine.Camera.main.SendMessage("Click");
                    // The choice is kept both in the static BikeIndex.myIndex and in PlayerPrefs
                    // under "BikeIndex" before the Menu scene loads.
                    BikeIndex.myIndex = this.bikeIndex;
                    UnityEngine.PlayerPrefs.SetInt("BikeIndex", this.bikeIndex);
                    MenuGUI.per_show_ads = false;
                    UnityEngine.Application.LoadLevel("Menu");
                }
            }
        }
    }
}
