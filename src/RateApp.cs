/*
 * Runs a two-step rating prompt. ShowPanel(true) resets and opens the star form with Submit
 * disabled. Picking a star records a 1 to 5 rating and enables Submit. Submitting 4 or 5 stars
 * swaps to a second form offering the store page, while lower ratings just hide the panel.
 * Accepting marks IsRated in PlayerPrefs and opens the store chosen by IAPManager; declining or No
 * Thanks hides the panel. Init must run first so the form buttons have listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateApp : UIPanelBase
{
    private int rateStarNum;

    public GameObject localRateForm;
    public Button submitButton;
    public Button noThanks;

    public GameObject rateStars;

    public GameObject subForm;

    public Button declineButton;
    public Button rateInGooglePlayButton;

    private string GameUrl = "https://play.google.com/store/apps/details?id=com.DorvaVia.WildVegas";

    public static RateApp instance;



    /// <summary>
    /// Saved as 1 or 0 under "IsRated"; a key never saved reads 0, so false.
    /// </summary>
    public bool IsRated
    {
        get
        {
            return PlayerPrefs.GetInt("IsRated") == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("IsRated", 1);
            }
            else
            {
                PlayerPrefs.SetInt("IsRated", 0);
            }

        }
    }

    private void Awake()
    {
        instance = this;

        GameUrl = "market://details?id=com.DorvaVia.WildVegas";
    }


    public override void Init()
    {
        // Listeners are added, not replaced, so each call to Init adds another handler to every
        // button.
        submitButton.onClick.AddListener(() => ConfirmLocalRate());
        noThanks.onClick.AddListener(() => { CloseLocalRateForm(); ClosePanel(); });
        declineButton.onClick.AddListener(() => { CloseGooglePlayRateForm(); ClosePanel(); });
        rateInGooglePlayButton.onClick.AddListener(() => RateAppInGooglePlay());
    }

    public override void ShowPanel(bool _isShow)
    {
        if (_isShow)
        {
            OpenLocalRateForm();
        }
        else
        {
            gameObject.SetActive(false);
        }

        Debug.Log(gameObject.name+"状态开关 设置为"+_isShow);
    }

    /// <summary>
    /// 每次打开时重置状态
    /// </summary>
    public void OpenLocalRateForm()
    {
        gameObject.SetActive(true);

        localRateForm.SetActive(true);
        subForm.SetActive(false);
        submitButton.GetComponent<Image>().color = Color.white;
        submitButton.enabled = false;


        // GetComponentsInChildren also returns an Image on rateStars itself, so that one is greyed
        // too.
        foreach (var img in rateStars.GetComponentsInChildren<Image>())
        {
            img.color = Color.grey;
        }

        // Listeners are cleared before rebinding so reopening does not stack handlers; tIndex
        // copies i so each lambda keeps its own value, e.g. the third button reports rating 3.
        for (int i = 0; i < rateStars.GetComponentsInChildren<Button>().Length; ++i)
        {
            int tIndex = i;
            rateStars.GetComponentsInChildren<Button>()[i].onClick.RemoveAllListeners();
            rateStars.GetComponentsInChildren<Button>()[i].onClick.AddListener(() => RateStarsNum(tIndex + 1));
        }

        submitButton.GetComponent<Image>().color = Color.gray;
        submitButton.enabled = false;

        AnimTool.instance.ScaleOpen(gameObject, 0f);
        // The mask's callback is ClosePanel, which only deactivates this GameObject.
        AnimTool.instance.ShowMask(true,transform,()=>ClosePanel());
        SoundManager.instance.PlayClip("panelShow", 0f);
    }

    private void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    private void RateStarsNum(int num)
    {
        rateStarNum = num;

        submitButton.GetComponent<Image>().color = Color.white;
        submitButton.enabled = true;


        // Lights the first num images and greys the rest, e.g. num 3 gives indexes 0-2 white and
        // 3-4 grey; needs at least five Images under rateStars, in the order
        // GetComponentsInChildren returns them.
        for (int i = 0; i < 5; ++i)
        {
            if (i < num)
            {
                rateStars.GetComponentsInChildren<Image>()[i].color = Color.white;
            }
            else
            {
                rateStars.GetComponentsInChildren<Image>()[i].color = Color.grey;
            }
        }
    }

    private void ConfirmLocalRate()
    {
        CloseLocalRateForm();
        // Only a rating of 4 or 5 leads to the store offer.
        if (rateStarNum >= 4)
        {
            OpenGooglePlayRateForm();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void CloseLocalRateForm()
    {
        localRateForm.SetActive(false);
    }

    private void OpenGooglePlayRateForm()
    {
        subForm.SetActive(true);
    }

    private void CloseGooglePlayRateForm()
    {
        subForm.SetActive(false);
        gameObject.SetActive(false);
    }

    private void RateAppInGooglePlay()
    {
        CloseGooglePlayRateForm();

        // IsRated is saved before either store request is made.
        IsRated = true;
        // The two store checks are independent, so if both return true both store requests run.
        if (IAPManager.instance.IsGoogleIAP())
        {
            RateUs("com.android.vending");
        }
        if (IAPManager.instance.IsAmzIAP())
        {
            Application.OpenURL("amzn://apps/android?p=" + Application.identifier);
        }
    }

    /// <summary>  
    /// Opens the app store for user rating.  
    /// </summary>  
    /// <param name="marketPkg">Market package.  </param>
	public void RateUs(string marketPkg = "com.android.vending")
    {
        // The editor has no Android activity, so this does nothing there.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            // The page URI is built from this app's own identifier, and setPackage limits the
            // intent to the app named by marketPkg.
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "market://details?id=" + Application.identifier);

            intentObject.Call<AndroidJavaObject>("setData", uriObject);
            intentObject.Call<AndroidJavaObject>("setPackage", marketPkg);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // Starting the intent from Unity's current activity hands the view request to Android.
            currentActivity.Call("startActivity", intentObject);
        }
    }


}
