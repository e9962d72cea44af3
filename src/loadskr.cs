/*
 * Reloads the scene stored in the static level once another script changes it. It draws a
 * full-screen loading image in the current language and sets loading, which menu reads.
 */
using UnityEngine;

public class loadskr : MonoBehaviour {
    public static int level;
    public Texture2D loadENG;
    public Texture2D loadRUS;
    public static bool loading;

    void Start(){
        level = Application.loadedLevel;
    }
	
	void OnGUI(){
        if (Application.loadedLevel != level) {
            // Restores normal time, so the next scene does not start paused.
            Time.timeScale = 1;
            if (languages.lang == 0) {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadENG);
            }
            if (languages.lang == 1) {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadRUS);
            }
            Application.LoadLevel(level);

            loading = true;
        }
        else
            loading = false;
	}
}
