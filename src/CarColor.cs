/*
 * Lets the player pick two paint colours for the current car from a palette texture, and keeps
 * them per car in a text file in persistentDataPath. The file holds six lines per car, the RGB of
 * col1 then col2, ordered by car index. Start rebuilds the file with WriteDefault when it is
 * missing or its line count differs from consts.KolvoCar*6; Read then loads the colours for car
 * spawn.numbcar. OnGUI drives the edit state through the static ind (0 idle, 1 editing col1, 2
 * editing col2). Update samples touched palette pixels into the colour being edited and pushes
 * both colours into mat1 and mat2, and Write saves them back.
 */
using UnityEngine;
using System.IO;

public class CarColor : MonoBehaviour {
	
	public GUISkin customSkin;
	
	public static CarColor Instance {get;set;}
	
	void Start () {
		
		Instance = this;
		if (File.Exists(Application.persistentDataPath + "/save.n4e"))
		{string line;
			StreamReader sr = new StreamReader(Application.persistentDataPath + "/save.n4e");
			// The first line is read before the loop, and the final null read adds one, so lines
			// ends equal to the number of lines in the file; an empty file gives 0.
			line = sr.ReadLine();
			while (line != null)
			{line = sr.ReadLine();
				lines +=1;}
			sr.Close();
			
		
		}
		// A missing file, or any count other than six lines per car, triggers a full reset to
		// defaults, which discards every saved colour.
		if ((File.Exists(Application.persistentDataPath + "/save.n4e")==false) || lines != consts.KolvoCar*6)
		{
			FileStream sr = File.Create(Application.persistentDataPath + "/save.n4e");
			sr.Close();
			WriteDefault();
			Read();
		}
		else
		{Read();}
	}
	
	public Texture2D textur;
	public Rect _text;
	
	private int wight;
	public Color col1;
	public Color col2;
	public Color savecol;
	public int x, y;
	
	private int size;
	public Material mat1,mat2;
	
	
	public static int ind = 0;
	
	public float a1,a2,a3,a4,a5,a6;
	
	private int lines;
	
	// Update is called once per frame
	void Update () {
		if (menuoptions.ind == 0)
		{if (ind != 0)
			{Touch[] touches = Input.touches;
				for (int ik = 0; ik < Input.touchCount; ik++)
				{Vector3 fingerPos = touches[ik].position;
					// Touch positions count from the bottom while GUI Rects count from the top, so
					// y is flipped before testing against _text.
					fingerPos.y = Screen.height - fingerPos.y;
					if (_text.Contains(fingerPos) == true && touches[ik].phase != TouchPhase.Ended)
					{	x = Mathf.RoundToInt((fingerPos.x - _text.x)/(_text.width/textur.width));
						y = textur.height - Mathf.RoundToInt((fingerPos.y - _text.y)/(_text.height/textur.height));
						
						if (ind == 1)
						{col1 = textur.GetPixel(x,y);}
						
						if (ind == 2)
						{col2 = textur.GetPixel(x,y);}
					}
				}
			}
			mat1.color = col1;
			mat2.color = col2;
		}
		
		
		// Mirrors the material colours into public floats every frame, even when the colour screen
		// is not showing.
		a1 = mat1.color.r;
		a2 = mat1.color.g;
		a3 = mat1.color.b;
		a4 = mat2.color.r;
		a5 = mat2.color.g;
		a6 = mat2.color.b;
}
	
	void OnGUI () {
		
		
		if (Application.loadedLevel == 1)
		{GUI.skin = customSkin;
			
			// Layout is recomputed only when the screen width changes. size is a quarter of the
			// screen height computed with integer division, so a height of 1080 gives 1080/100*25
			// = 250.
			if (Screen.width != wight) 
			{size = Screen.height/100*25;
				_text = new Rect(((0.1f)*size),Screen.height-2*size,2*size,2*size);
				wight = Screen.width;}
			
			// Fonts are made smaller for these buttons and set back to 0.25 of size at the end of
			// OnGUI.
			customSkin.button.fontSize =  Mathf.RoundToInt(size*0.2f);
			customSkin.label.fontSize =  Mathf.RoundToInt(size*0.2f);	
			
			if (menuoptions.ind ==0 && loadskr.loading == false)
			{
				
				if (ind != 0)
				{GUI.DrawTexture(_text,textur);}
				
				
				if (ind == 0)
				{if (GUI.Button((new Rect(0* size, Screen.height-0.5f*size,1*size, 0.5f*size)),languages.textstr[17]))
					{ind = 1;
						// savecol remembers the colour from before editing so that the cancel
						// button can restore it.
						savecol = col1;}
					
					
					if (GUI.Button((new Rect(1* size, Screen.height-0.5f*size,1*size, 0.5f*size)),languages.textstr[18]))
					{ind = 2;
						savecol = col2;}}
				
				
				if (ind != 0) 
				{if (GUI.Button((new Rect(2.1f* size, Screen.height-0.5f*size,1*size, 0.5f*size)),languages.textstr[14]))
					{ind = 0;
						// Only this button writes the choice to the file; the next button restores
						// savecol without writing.
						Write();}
					if (GUI.Button((new Rect(3.1f* size, Screen.height-0.5f*size, 1*size, 0.5f*size)),languages.textstr[15]))
					{ if (ind ==1) {col1 = savecol;}
						if (ind ==2) {col2 = savecol;}
						ind = 0;}
					if (GUI.Button((new Rect(4.1f* size, Screen.height-0.5f*size,1.35f*size, 0.5f*size)),languages.textstr[20]))
					{if (ind ==1) {col1 = col2;}
						if (ind ==2) {col2 = col1;}}}}
			
			
			customSkin.button.fontSize =  Mathf.RoundToInt(size*0.25f);
			customSkin.label.fontSize =  Mathf.RoundToInt(size*0.25f);
		}
	}
	
	
	
	void WriteDefault()
	{
		// The defaults must leave the file with consts.KolvoCar*6 lines, or the next Start resets
		// it again.
		StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/save.n4e");
		sw.WriteLine(0);
		sw.WriteLine(0.5213999f);
		sw.WriteLine(0.7794118f);
		sw.WriteLine(0.7647059f);
		sw.WriteLine(0.7647059f);
		sw.WriteLine(0.7647059f);
		
		sw.WriteLine(0.6911765f);
		sw.WriteLine(0.5291075f);
		sw.WriteLine(0);
		sw.WriteLine(0.6911765f);
		sw.WriteLine(0.5291075f);
		sw.WriteLine(0);
		
		sw.WriteLine(0);
		sw.WriteLine(0.1911765f);
		sw.WriteLine(0.03296147f);
		sw.WriteLine(0);
		sw.WriteLine(0.1911765f);
		sw.WriteLine(0.03296147f);
		
		sw.WriteLine(0);
		sw.WriteLine(0.3479717f);
		
		sw.WriteLine(0.6911765f);
		sw.WriteLine(0.7647059f);
		sw.WriteLine(0.7647059f);
		sw.WriteLine(0.7647059f);
		
		sw.WriteLine(0.3676471f);
		sw.WriteLine(0.0228195f);
		sw.WriteLine(0);
		sw.WriteLine(0.3676471f);
		sw.WriteLine(0.0228195f);
		
		sw.WriteLine(0);
		sw.WriteLine(0.4926471f);
		sw.WriteLine(0.1325051f);
		sw.WriteLine(0);
		sw.WriteLine(0.4926471f);
		sw.WriteLine(0.1325051f);
		
		sw.WriteLine(0);
		
		sw.Close();
	}
	
	public void Read()
	{
		StreamReader sr = new StreamReader(Application.persistentDataPath + "/save.n4e");
		
		
		// closed even when a line does not parse
		try {
		int i,j;
		for (i = 0; i < spawn.numbcar;i++)
		{for (j = 0; j < 6; j++)
			{sr.ReadLine();}}
		// A non-numeric line makes Convert.ToSingle throw; the finally block still closes the
		// reader.
		float str1 = System.Convert.ToSingle(sr.ReadLine());
		float str2 = System.Convert.ToSingle(sr.ReadLine());
		float str3 = System.Convert.ToSingle(sr.ReadLine());
		col1.r = str1;col1.g = str2;col1.b = str3;
		str1 = System.Convert.ToSingle(sr.ReadLine());
		str2 = System.Convert.ToSingle(sr.ReadLine());
		str3 = System.Convert.ToSingle(sr.ReadLine());
		col2.r = str1;col2.g = str2;col2.b = str3;
		} finally {
		sr.Close();}
	}
	
	private void Write()
	{
		StreamReader sr = new StreamReader(Application.persistentDataPath + "/save.n4e");
		// Six parallel arrays each hold one channel indexed by car, so the whole file can be
		// rewritten with only one car's entries replaced.
		float[] s1 = new float[consts.KolvoCar]; float[] s2 = new float[consts.KolvoCar]; float[] s3 = new float[consts.KolvoCar];
		float[] s4 = new float[consts.KolvoCar]; float[] s5 = new float[consts.KolvoCar]; float[] s6 = new float[consts.KolvoCar];
		int i;
		try {
		for (i = 0; i < consts.KolvoCar; i++)
		{
			s1[i] = System.Convert.ToSingle(sr.ReadLine());
			s2[i] = System.Convert.ToSingle(sr.ReadLine());
			s3[i] = System.Convert.ToSingle(sr.ReadLine());
			s4[i] = System.Convert.ToSingle(sr.ReadLine());
			s5[i] = System.Convert.ToSingle(sr.ReadLine());
			s6[i] = System.Convert.ToSingle(sr.ReadLine());
		}
		} finally {
		sr.Close();}
		
		// The reader is closed first because this writer truncates and rewrites the same file.
		StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/save.n4e");
		// Only the slot for the current car, spawn.numbcar, is overwritten; every other car's
		// values are written back as read.
		s1[spawn.numbcar] = col1.r; s2[spawn.numbcar] = col1.g; s3[spawn.numbcar] = col1.b;
		s4[spawn.numbcar] = col2.r; s5[spawn.numbcar] = col2.g; s6[spawn.numbcar] = col2.b;
		for (i = 0; i < consts.KolvoCar; i++)
		{sw.WriteLine(s1[i]);
			sw.WriteLine(s2[i]);
				sw.WriteLine(s3[i]);
					sw.WriteLine(s4[i]);
						sw.WriteLine(s5[i]);
							sw.WriteLine(s6[i]);}
		sw.Close();
	}
	
}
