/*
 * Runs a pause menu driven by the static onoff: 0 playing, 1 menu, 2 confirm leaving, 3 confirm
 * quitting. Escape toggles between playing and the menu, setting timeScale to 0 and showing the
 * banner. Confirming leave sets loadskr.level to 1. When timeAd.timeAdmob is below zero, it first
 * waits up to time seconds for an interstitial ad.
 */
using UnityEngine;

public class menupause : MonoBehaviour {
	public GUISkin customSkin;
	private int wight;
	private int size;
	public static int onoff=0;

	public GameObject Player1;
	public GUISkin gs;
	public GameObject camera1;
	public bool load;
		public float time=1f;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(KeyCode.Escape)){
		if(onoff == 0 ){
		onoff=1;
		// With timeScale at 0, scaled time and physics stop while the menu is up.
		Time.timeScale = 0;
		AdManager.Instance.ShowBanner();
		}else{
		onoff = 0;
		Time.timeScale = 1;
		AdManager.Instance.RemoveBanner();
		}
	
	}
	if(load == true){
	// Counts down with scaled delta time, which is why the ad path sets timeScale back to 1.
	time-=Time.deltaTime;
	}
	}
	
	void OnGUI(){
	if(Screen.width!=wight){
	size =Screen.height/100 *25;
	wight=Screen.width;
	customSkin.button.fontSize = Mathf.RoundToInt(size*0.25f);
	customSkin.label.fontSize = Mathf.RoundToInt(size*0.25f);
	}
	GUI.skin = customSkin;
	// Menu pages are hidden while loading; the ad wait below is drawn regardless.
	if(!loadskr.loading){
	if(onoff!=0){
	GUI.Box(new Rect (0,0,Screen.width,Screen.height),string.Empty );
	}
	if(onoff == 1){
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[3])){
	AdManager.Instance.RemoveBanner();
	Time.timeScale = 1;
	onoff = 0;
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-1*size)/2,4*size,0.5f*size),languages.textstr[19])){
	onoff = 2;
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height)/2,4*size,0.5f*size),languages.textstr[5])){
	onoff = 3;
	}
	}
	if(onoff == 2){
	GUI.Label (new Rect ((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[16]);
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-1*size)/2,4*size,0.5f*size),languages.textstr[0])){
		onoff = 0;
	AdManager.Instance.RemoveBanner();
	if(timeAd.timeAdmob<0){
		load = true;
		Time.timeScale = 1;
	}else{
	loadskr.level = 1;
	}
	
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height)/2,4*size,0.5f*size),languages.textstr[1])){
	onoff = 1;
	}
	}
	
	if(onoff == 3){
	GUI.Label (new Rect ((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[16]);
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-1*size)/2,4*size,0.5f*size),languages.textstr[0])){
	Application.Quit();
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height)/2,4*size,0.5f*size),languages.textstr[1])){
	onoff = 1;
	}
	}
}
	if(load == true){
	if(time>0){
	GUI.Box(new Rect (0,0,Screen.width,Screen.height),"WAIT...");
	// Shows the ad once it is ready, resets the ad timer to 120 and leaves. If time runs out
	// first, the level is set without an ad.
	if(admob.Admob.Instance().isInterstitialReady()){
	admob.Admob.Instance().showInterstitial();
	timeAd.timeAdmob = 120;
	loadskr.level = 1;
	}
	}else{
	loadskr.level = 1;
	}
	}
	}
	
}
