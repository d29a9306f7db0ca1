/*
 * Runs a timed bonus-coin button on a menu. Availability is saved in PlayerPrefs under
 * IsBonusAvailable and mirrored in Common.IsBonusCoinAvailable. While the bonus is unavailable,
 * Update calls UpdateBonusTime once a second, which either shows an hh:mm:ss countdown or reopens
 * the bonus panel once the cooldown has passed. Clicking while the bonus is available hides the
 * panel, saves the claim time and starts the CoinAnimations burst on this object. When the burst
 * completes, its callback adds 10 to the saved Coins count and refreshes the coin labels on the
 * MainMenu screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BonusCoins : MonoBehaviour
{
    public string _ScreenName;
    public Button _Button;
    public Text _Timer;
    public GameObject _BonusPanel;
    public GameObject _Icon;
    public BonusGlowAnimation _BonusGlowAnimation;
    public string _StorageName = "BonusTimer";
    /// <summary>
    /// Cooldown in seconds: 60 × 20 = 1200.
    /// </summary>
    private long miDelayTime = 60*20; // 20 Mins
    private float mfTimer = 0.0f;

    void Start()
    {
        // A missing key reads as 0, so on a first run the bonus starts unavailable.
        Common.IsBonusCoinAvailable = PlayerPrefs.GetInt("IsBonusAvailable")==1 ? true : false; 
        if (Common.IsBonusCoinAvailable)
        {
            iTween.ScaleTo(_BonusPanel, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.easeOutElastic));
            _Timer.text = string.Empty;
            _Icon.GetComponent<GUIStaticAnimation>().StartAnimation();
            _BonusGlowAnimation.MakeActive(true);
        }
        else
        {
            // A zero-time tween hides the panel at once.
            iTween.ScaleTo(_BonusPanel, iTween.Hash("x", 0.0f, "y", 0.0f, "z", 0.0f, "time", 0.0f, "easetype", iTween.EaseType.easeInOutSine));
        }
        _Button.onClick.AddListener(DidClick);
		// Hooks the burst's completion here, so the reward is granted only after the coins arrive.
		GetComponent<CoinAnimations>()._AnimationCallback = AnimationCompleteCallBack; 
    }

    void DidClick()
    {
        if (Common.IsBonusCoinAvailable)
        {
            CEffectsPlayer.Instance.Play(Common.SFX_ButtonClick,1);
            
            Common.IsBonusCoinAvailable = false;
            PlayerPrefs.SetInt("IsBonusAvailable", Common.IsBonusCoinAvailable ? 1 : 0);
            // ToBinary keeps the DateTime Kind, so FromBinary in UpdateBonusTime restores a local
            // time for the comparison.
            PlayerPrefs.SetString(_StorageName, DateTime.Now.ToBinary().ToString());

            iTween.ScaleTo(_BonusPanel, iTween.Hash("x", 0.0f, "y", 0.0f, "z", 0.0f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutSine));
			GetComponent<CoinAnimations>().InitCoinAnimation();
            _BonusGlowAnimation.MakeActive(false);
        }
    }

    void UpdateBonusTime()
    {
        DateTime time_now = DateTime.Now;
        long storedTime = Convert.ToInt64(PlayerPrefs.GetString(_StorageName));   
        
        DateTime new_time = DateTime.FromBinary(storedTime);        
        TimeSpan ts = time_now.Subtract(new_time);
        long momentsTime = (long)ts.TotalSeconds;
        // Gives the seconds left. For example, a claim stored 150 s ago gives 1200 - 150 = 1050.
        long newTime = (miDelayTime - momentsTime);
        if (newTime <= 0)
        {
            Common.IsBonusCoinAvailable = true;
            PlayerPrefs.SetInt("IsBonusAvailable", Common.IsBonusCoinAvailable ? 1 : 0);

            iTween.ScaleTo(_BonusPanel, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.easeOutElastic));
            _Timer.text = string.Empty;
            _Icon.GetComponent<GUIStaticAnimation>().StartAnimation();
            _BonusGlowAnimation.MakeActive(true);
        }
        else
        {
            int seconds = (int)(newTime % 60);
            int minutes  = (int)(newTime / 60);
            // 1050 s gives seconds 30, minutes 17 and hours 0, shown as 00:17:30; minutes are not
            // reduced by the hours.
            int hours = minutes / 60 ;
            string sec = seconds.ToString("D2");
            string min = minutes.ToString("D2");
            string hour = hours.ToString("D2");

            _Timer.text = string.Empty + hour + ":" + min + ":" + sec;
        }
    }

    void AnimationCompleteCallBack()
    {       
        _Icon.GetComponent<GUIStaticAnimation>().StopAnimating();
        _Icon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Stores the time again on arrival, overwriting the click time, so the cooldown counts
        // from when the coins land.
        PlayerPrefs.SetString(_StorageName, DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins")+10);
        // Save writes the prefs to disk now instead of waiting for a normal quit.
        PlayerPrefs.Save();

        string screenName = _ScreenName;
        // Only the MainMenu screen name triggers a label refresh; any other value skips it.
        switch (screenName)
        {
            case "MainMenu":
                {
                    _BonusPanel.GetComponentInParent<MainMenu>().SetCoinTexts();
                }
                break;           
        }
    }
    
    void Update()
    {
        if (!Common.IsBonusCoinAvailable)
        {
            // Accumulates frame time so the PlayerPrefs read and the text update happen once a
            // second instead of every frame.
            mfTimer += Time.deltaTime;
            if (mfTimer >= 1.0f)
            {
                mfTimer = 0.0f;
                UpdateBonusTime();
            }
        }
    }
}
