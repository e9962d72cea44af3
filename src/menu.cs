/*
 * Shows the city menu with two buttons that choose scene 2 or 3 by setting loadskr.level. If
 * timeAd.timeAdmob is below zero, it first waits up to time seconds for an interstitial ad. It
 * shows the ad if one is ready and loads the scene either way.
 */
using UnityEngine;

public class menu : MonoBehaviour {
    public GUISkin customSkin;
    int wight;
    int size;
    public bool load = false;
    int nextload;
    public float time = 1f;

    void Start(){
    }

    void Update(){
        // counted here, as OnGUI runs more than once a frame
        if (load) {
            time -= Time.deltaTime;
        }
    }

    void OnGUI(){

        if (Screen.width != wight) {
            size = Screen.height / 100 * 25;
            wight = Screen.width;
            // Font sizes follow size, so text scales with screen height.
            customSkin.button.fontSize = Mathf.RoundToInt(size * 0.25f);
            customSkin.label.fontSize = Mathf.RoundToInt(size * 0.25f);
            customSkin.box.fontSize = Mathf.RoundToInt(size * 0.15f);
        }

        GUI.skin = customSkin;
        if (menuoptions.ind == 0 && !loadskr.loading) {
            GUI.Box(new Rect(0, 0, 1.5f * size, 0.25f * size), languages.textstr[28]);

            if (GUI.Button(new Rect(0, 0.25f * size, 0.75f * size, 0.75f * size), languages.textstr[33])) {
                // A negative timeAdmob means an ad may be shown; otherwise the scene loads at
                // once.
                if (timeAd.timeAdmob < 0) {
                    load = true;
                    nextload = 2;
                } else
                    loadskr.level = 2;

            }
            if (GUI.Button(new Rect(0.75f * size, 0.25f * size, 0.75f * size, 0.75f * size), languages.textstr[34])) {
                if (timeAd.timeAdmob < 0) {
                    load = true;
                    nextload = 3;
                } else
                    loadskr.level = 3;
            }

        }

        if (load) {
            if (time > 0) {
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "WAIT...");

                if (admob.Admob.Instance().isInterstitialReady()) {
                    admob.Admob.Instance().showInterstitial();
                    // After showing an ad, the next ad is held off for 2 × 60 = 120 units of
                    // timeAdmob.
                    timeAd.timeAdmob = 2 * 60;
                    loadskr.level = nextload;
                }
            } else {
                loadskr.level = nextload;
            }
        }
    }
}
