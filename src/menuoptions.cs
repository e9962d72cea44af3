/*
 * Loads, edits and saves seven game settings, kept as one integer per line in a file under the
 * persistent data path, in the order quality, reflect, language, bots, water, sfps, rulen. Awake
 * runs first and rebuilds the file with defaults when it is missing or does not hold exactly seven
 * lines, then copies the values into static fields that other scripts read. OnGUI draws a menu
 * whose page is chosen by the static ind. Each setting button cycles its value; one button writes
 * all seven values back and another rereads the file, dropping unsaved changes.
 */
using UnityEngine;
using System;
using System.IO;

public class menuoptions : MonoBehaviour {
	public GUISkin customSkin;
	/// <summary>
	/// Screen width at the last layout pass; size and font sizes are recomputed only when the width
	/// differs.
	/// </summary>
	private int wight;
	private int size;
	/// <summary>
	/// Current menu page: 0 closed, 1 main list, 2 quality, reflect, bots, water and sfps settings,
	/// 3 the rulen setting, 4 links, 5 quit confirmation.
	/// </summary>
	public static int ind=0;
	public static int quallvl;
	public static int reflect;
	public static int bots;
	public static int water;
	public static int sfps;
	public static int rulen;
	public bool garage;
	/// <summary>
	/// Page seen on the previous OnGUI pass. It starts at -1, so the first pass only records page 0
	/// and leaves the banner alone.
	/// </summary>
	private int lastind=-1;
	/// <summary>
	/// Line count of the existing settings file, filled in by Awake.
	/// </summary>
	public int i=0;
	void Awake () {
	if(File.Exists(Application.persistentDataPath+"/option.solvaro")){

	string line;
	StreamReader sr = new StreamReader(Application.persistentDataPath+"/option.solvaro");
	line = sr.ReadLine();
	// The first line is read before the loop, so i ends equal to the number of lines: a seven-line
	// file gives 7 and an empty file gives 0.
	while (line != null) {
	line = sr.ReadLine();
			i++;
	}
	sr.Close();
	}
	// A file with any other line count is replaced, so the seven reads below always find a line.
	if(!File.Exists(Application.persistentDataPath+"/option.solvaro")||i!=7){
	if(File.Exists(Application.persistentDataPath+"/option.solvaro")){
	File.Delete(Application.persistentDataPath+"/option.solvaro");
	}
	FileStream fs = File.Create( Application.persistentDataPath+"/option.solvaro");
	fs.Close();
	StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/option.solvaro");
	// Defaults in file order: the current quality level, then 2, 0, 1, 1, 0, 0.
	sw.WriteLine(QualitySettings.GetQualityLevel());
	sw.WriteLine(2);
	sw.WriteLine(0);
	sw.WriteLine(1);
	sw.WriteLine(1);
	sw.WriteLine(0);
	sw.WriteLine(0);
	sw.Close();
	
	// The new defaults are read back the same way an existing file is, so both branches set the
	// fields identically.
	StreamReader sr = new StreamReader(Application.persistentDataPath+"/option.solvaro");
	quallvl = Convert.ToInt16(sr.ReadLine());
	reflect = Convert.ToInt16(sr.ReadLine());
	languages.lang = Convert.ToInt16(sr.ReadLine());
			bots = Convert.ToInt16(sr.ReadLine());
			water = Convert.ToInt16(sr.ReadLine());
			sfps = Convert.ToInt16(sr.ReadLine());
			rulen = Convert.ToInt16(sr.ReadLine());
	QualitySettings.SetQualityLevel(quallvl);
	sr.Close();
	}else{
	StreamReader sr = new StreamReader(Application.persistentDataPath+"/option.solvaro");
	quallvl = Convert.ToInt16(sr.ReadLine());
	reflect = Convert.ToInt16(sr.ReadLine());
	languages.lang = Convert.ToInt16(sr.ReadLine());
			bots = Convert.ToInt16(sr.ReadLine());
			water = Convert.ToInt16(sr.ReadLine());
			sfps = Convert.ToInt16(sr.ReadLine());
			rulen = Convert.ToInt16(sr.ReadLine());
	QualitySettings.SetQualityLevel(quallvl);
	sr.Close();
	}
	}
	void Update () {
	}
	void OnGUI () {
	if(Screen.width!=wight){
	// Integer division runs first, so a 720-pixel-high screen gives 7 * 25 = 175 and a font size
	// of RoundToInt(43.75) = 44.
	size =Screen.height/100 *25;
	wight=Screen.width;
	customSkin.button.fontSize = Mathf.RoundToInt(size*0.25f);
	customSkin.label.fontSize = Mathf.RoundToInt(size*0.25f);
	}
	GUI.skin = customSkin;
	// The banner is shown only on the step away from page 0, that is, when the menu opens.
	if(lastind!=ind){
	if(lastind==0){
	AdManager.Instance.ShowBanner();
	}
	 lastind=ind;
	}
	// The open button appears only in the garage with the menu closed and nothing loading. In any
	// other garage state, an empty full-screen box is drawn behind the menu.
	if(garage&&ind==0&&!loadskr.loading){
	if(GUI.Button(new Rect(Screen.width-size,0,size,size),languages.textstr[2])){
	ind=1;

	}	
	}else if(garage == true){
	GUI.Box (new Rect (0,0,Screen.width,Screen.height),string.Empty);
	}
	if(ind == 1){
	// Rows sit at y = (height + k*size)/2 for k from -2 to 2, so each row is half a size tall and
	// half a size apart. This first button closes the menu and removes the banner.
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[3])){
	ind = 0;
	AdManager.Instance.RemoveBanner();
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-1*size)/2,4*size,0.5f*size),languages.textstr[4])){
	ind = 2;
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height)/2,4*size,0.5f*size),languages.textstr[29])){
	ind = 3;
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height+size)/2,4*size,0.5f*size),languages.textstr[25])){
	ind = 4;
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height+2*size)/2,4*size,0.5f*size),languages.textstr[5])){
	ind = 5;
	}
	}
	if(ind == 2){
	// Holds the caption for each setting's current value, refilled before each button is drawn.
	var graf = string.Empty;
	if(quallvl == 0){
	graf = languages.textstr[6];
	}
	if(quallvl == 1){
	graf = languages.textstr[7];
	}
	if(quallvl == 2){
	graf = languages.textstr[8];
	}
	if(quallvl == 3){
	graf = languages.textstr[9];
	}
	if(quallvl == 4){
	graf = languages.textstr[10];
	}
	if(quallvl == 5){
	graf = languages.textstr[11];
	}
	// The left column starts 3.5 sizes left of centre; the water and sfps buttons form a right
	// column starting at the centre.
	if(GUI.Button(new Rect(Screen.width/2-3.5f*size,(Screen.height-2*size)/2,3.5f*size,0.5f*size),languages.textstr[12]+graf )){
	// Each click steps the value and wraps past the top back to 0, here from 5 to 0. The negative
	// check catches a negative value read from the file.
	quallvl++;
	if(quallvl<0){
	quallvl=0;
	}
	if(quallvl>5){
	quallvl=0;
	}
	}
	if(reflect == 0){
	graf = languages.textstr[7];
	}
	if(reflect == 1){
	graf = languages.textstr[8];
	}
	if(reflect == 2){
	graf = languages.textstr[9];
	}
	if(reflect == 3){
	graf = languages.textstr[10];
	}
	if(reflect == 4){
	graf = languages.textstr[11];
	}
	if(GUI.Button(new Rect(Screen.width/2-3.5f*size,(Screen.height-size)/2,3.5f*size,0.5f*size),languages.textstr[13]+graf )){
	reflect++;
	if(reflect<0){
	reflect=0;
	}
	if(reflect>4){
	reflect=0;
	}
	}
	if(bots == 0){
	graf = languages.textstr[1];
	}
	if(bots == 1){
	graf = languages.textstr[22];
	}
	if(bots == 2){
	graf = languages.textstr[23];
	}
	if(bots == 3){
	graf = languages.textstr[24];
	}
	if(GUI.Button(new Rect(Screen.width/2-3.5f*size,(Screen.height)/2,3.5f*size,0.5f*size),languages.textstr[21]+graf )){
	bots++;
	if(bots<0){
	bots=0;
	}
	if(bots>3){
	bots=0;
	}
	}
	if(water == 0){
			graf = languages.textstr[7];
	}
	if(water == 1){
	graf = languages.textstr[9];
	}
	if(water == 2){
	graf = languages.textstr[10];
	}
	if(GUI.Button(new Rect(Screen.width/2,(Screen.height-2*size)/2,3.5f*size,0.5f*size),languages.textstr[35]+graf )){
	water++;
	if(water<0){
	water=0;
	}
	if(water>2){
	water=0;
	}
	}
	if(sfps == 0){
	graf = languages.textstr[1];
	}
	if(sfps == 1){
	graf = languages.textstr[0];
	}
	if(GUI.Button(new Rect(Screen.width/2,(Screen.height-size)/2,3.5f*size,0.5f*size),languages.textstr[36]+graf )){
	sfps++;
	if(sfps<0){
	sfps=0;
	}
	if(sfps>1){
	sfps=0;
	}
	}
	
	// Writes all seven values in the order Awake reads them. A file with a different count is
	// reset to defaults by Awake on the next start.
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height+2*size)/2,2*size,0.5f*size),languages.textstr[14])){
	StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/option.solvaro");
	sw.WriteLine(quallvl);
	sw.WriteLine(reflect);
	sw.WriteLine(languages.lang);
	sw.WriteLine(bots);
	sw.WriteLine(water);
	sw.WriteLine(sfps);
	sw.WriteLine(rulen);
	sw.Close();
	QualitySettings.SetQualityLevel(quallvl);
	ind = 1;
	}
	
	// Rereads the file, discarding every unsaved change including language, and returns to page 1.
	if(GUI.Button(new Rect(Screen.width/2,(Screen.height+2*size)/2,2*size,0.5f*size),languages.textstr[15])){
	StreamReader sr = new StreamReader(Application.persistentDataPath+"/option.solvaro");
	quallvl = Convert.ToInt16(sr.ReadLine());
	reflect = Convert.ToInt16(sr.ReadLine());
	languages.lang = Convert.ToInt16(sr.ReadLine());
			bots = Convert.ToInt16(sr.ReadLine());
			water = Convert.ToInt16(sr.ReadLine());
			sfps = Convert.ToInt16(sr.ReadLine());
			rulen = Convert.ToInt16(sr.ReadLine());
	QualitySettings.SetQualityLevel(quallvl);
	sr.Close();
	ind = 1;
	}
	}
	if(ind == 3){
		var ruln = string.Empty;
	// rulen has two values, 0 and 1, each with its own caption.
	if(rulen == 0){
	ruln = languages.textstr[31];
	}
	if(rulen == 1){
	ruln = languages.textstr[32];
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[30]+ruln )){
	rulen++;
	if(rulen<0){
	rulen=0;
	}
	if(rulen>1){
	rulen=0;
	}
	}
	// Same save as on page 2, writing the whole set.
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height+2*size)/2,2*size,0.5f*size),languages.textstr[14])){
	StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/option.solvaro");
	sw.WriteLine(quallvl);
	sw.WriteLine(reflect);
	sw.WriteLine(languages.lang);
	sw.WriteLine(bots);
	sw.WriteLine(water);
	sw.WriteLine(sfps);
	sw.WriteLine(rulen);
	sw.Close();
	QualitySettings.SetQualityLevel(quallvl);
	ind = 1;
	}
	
	if(GUI.Button(new Rect(Screen.width/2,(Screen.height+2*size)/2,2*size,0.5f*size),languages.textstr[15])){
	StreamReader sr = new StreamReader(Application.persistentDataPath+"/option.solvaro");
	quallvl = Convert.ToInt16(sr.ReadLine());
	reflect = Convert.ToInt16(sr.ReadLine());
	languages.lang = Convert.ToInt16(sr.ReadLine());
			bots = Convert.ToInt16(sr.ReadLine());
			water = Convert.ToInt16(sr.ReadLine());
			sfps = Convert.ToInt16(sr.ReadLine());
			rulen = Convert.ToInt16(sr.ReadLine());
	QualitySettings.SetQualityLevel(quallvl);
	sr.Close();
	ind = 1;
	}
	}
	if(ind == 4){
	GUI.Label (new Rect ((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[25]);
		if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-1*size)/2,4*size,0.5f*size),languages.textstr[26])){
		Application.OpenURL("https://vk.com/example.developer");
		}
		if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height)/2,4*size,0.5f*size),languages.textstr[27])){
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
		}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height+2*size)/2,4*size,0.5f*size),languages.textstr[15])){
	ind = 1;
	}	
	}
	if(ind == 5){
	GUI.Label (new Rect ((Screen.width-4*size)/2,(Screen.height-2*size)/2,4*size,0.5f*size),languages.textstr[16]);
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height-1*size)/2,4*size,0.5f*size),languages.textstr[0])){
	// Exits the application.
	Application.Quit();
	}
	if(GUI.Button(new Rect((Screen.width-4*size)/2,(Screen.height)/2,4*size,0.5f*size),languages.textstr[1])){
	ind = 1;
	}
	}
	}
}
