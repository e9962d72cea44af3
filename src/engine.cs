/*
 * Runs the car's drivetrain each frame. It reads input from control and speed from realspeed, and
 * picks a gear index. It tracks two engine speeds: obor is the target and obor1 is the lagging
 * value that drives torque, shifting and sound. The results are public motor, brake and handbrake
 * torques and a steering angle. Light runs after the torque code, so the brake flag it sets takes
 * effect on the next Update; OnGUI draws the speed and rpm dials.
 */
using UnityEngine;

public class engine : MonoBehaviour {
    public float mot = 50f;
    public float brk = 40f;
    public float spbrk = 100f;
    public float str = 45f;
    public float mottorq;
    public float brktorq;
    public float sptorq;
    public float strangl;
    /// <summary>
    /// Index into gearRatio: 0 is reverse, 1 is neutral, 2 and up are forward gears, and Update
    /// reads gearRatio at every one of them.
    /// </summary>
    public int gear = 1;
    public float whsSpeed ;
    public int nbswhs;
    /// <summary>
    /// Averaged with sumspdprivwhs into srspd; EngineSound zeroes both at the end of every Update,
    /// so they hold only what is added between one Update and the next.
    /// </summary>
    public int nbsprivwhs ;
    public float sumspdprivwhs;
    public float srspd;
    public int realsp;
    public float[] gearRatio;
    public float moment = 1f;
    public float zvukaccel;
    public bool stopsign;
    public bool zadsign;
    public int Brakeonoff;
    public float topSpeed;                            // Maximum speed
    public float speedstr = 70f;
    public GameObject audio1;
    public float glush;
    public float obor ;
    public float obor1 ;
    public int lastgear = 1;
    public float maxstr;                              // Maximum steering angle
    public bool perekl = false;
    public float timeperekl;
    public float perekltimer = 0.5f;
    public float Hor;
    public float Ver;
    public bool Sp;
    public GameObject stop;
    public GameObject zads;
    public bool privwhskid;
    public GameObject com;

    realspeed SKRrealspeed;
    Rigidbody SKRrigidbody;
    AudioSource SKRaudiosource;

    void Start() {
        obor = 1000;
        obor1 = 1000;
        gear = 1;
        
        // centerOfMass is in this body's local space, so com's localPosition matches it only when
        // com is a direct child of this object.
        gameObject.GetComponent<Rigidbody>().centerOfMass = com.transform.localPosition;
        SKRrealspeed = gameObject.GetComponent<realspeed>();
        SKRrigidbody = gameObject.GetComponent<Rigidbody>();
        SKRaudiosource = audio1.GetComponent<AudioSource>();
    }

    void Update() {
        realsp = SKRrealspeed.spe;

        Hor = control.H;
        Ver = control.V;
        Sp = control.Spac; 
        
        // Signed average wheel speed; the reverse branches and Light treat a negative value as
        // rolling backwards.
        srspd = sumspdprivwhs / nbsprivwhs;
        
        if(gear==1){                                    // peredachi R i N
            if(Ver > 0 && !Sp)gear += 1;
            if(Ver < 0 && !Sp)gear -= 1;
        }

        if(gear>1){                                     //переключение передач
            // Upshift needs high rpm and enough road speed: with gearRatio[gear] = 3 realsp must
            // exceed 4000 / 135 ≈ 29.6, and the last index is never passed.
            if (obor1 > 4500f && (4000 / (gearRatio[gear] * 45)) < realsp && gear != gearRatio.Length - 1)
                gear++;
            if(obor1 < 2000f && (2000 / (gearRatio[gear] * 45)) > realsp && gear !=2 )
                gear--;
            if (gear == 2 && Ver <= 0 && obor1 < 1500f)
                gear--;
        }
        if(gear==0){
            if(Mathf.RoundToInt(srspd) > 0)
                gear++;
            if(realsp==0 && Ver == 0)
                gear++;
        }

        // Torque factor from obor1 rises from 0.5 at 1000 to 1 at 4000, stays 1 up to 4500, then
        // loses 0.001 per unit (0.5 at 5000); each is scaled by gearRatio[gear] + 1.
        if (obor1 > 0 && obor1 <= 4000)
            moment = (((obor1 + 2000) / 6000) * (gearRatio[gear] + 1));

        if (obor1 > 4000 && obor1 < 4500)                           //ровный крутящий момент
            moment = 1 * (gearRatio[gear] + 1);

        if (obor1 >= 4500)
            moment = (1f - ((obor1 - 4500) * 0.001f)) * (gearRatio[gear] + 1);

        if(lastgear!=gear){
            obor = 1000;
            if(lastgear!=1){
                perekl = true;
                timeperekl= perekltimer;
            }
            lastgear = gear;
        }

        if (perekl = true)
            timeperekl -= Time.deltaTime;
        if (timeperekl <= 0) { 
            perekl = false; 
            timeperekl = 0;
        }

        if (gear==1){                       // обороты на холостом ходу
            // In neutral no torque reaches the wheels; throttle raises obor 5500 per second up to
            // about 5500, and releasing it drops obor 4000 per second toward 1000.
            mottorq = 0;
            if(Ver!=0 && obor<5500 && Brakeonoff!=1)                    // газануть
                obor+=Time.deltaTime*5500f;
            if (Ver == 0 && obor > 1000)                                 // подтормаживывать
                obor -= Time.deltaTime * 4000f;
            if(obor<1000)                                               // если стоим то нормальные обороты
                obor+=Time.deltaTime*4000f;
        }
        if(gear>1){                                     //обороты двигателя на разных передачах
            if (Brakeonoff != 1) {
                if (!perekl)
                    mottorq = mot * Ver * moment;
                else
                    mottorq = 0;
            }
            // In gear the target follows the wheels: srspd 10 with ratio 3 gives 10 × 3 × 45 =
            // 1350.
            obor = srspd * gearRatio[gear] * 45 ;
        }
        if(gear==0){
            if (Brakeonoff != 1) {
                if (!perekl)
                    mottorq = mot * Ver * moment;
                else
                    mottorq = 0;
            }
            obor = srspd * gearRatio[gear] * 45 * -1;
        }
        if (obor < 1000) obor = 1000;
        if (obor > 5750) obor = 5750;

        // obor1 chases obor at 4000 per second and snaps on overshoot; at 50 frames per second
        // that is 80 per frame, so 1000 to 3000 takes half a second.
        if (obor1 > obor) {
            obor1 -= Time.deltaTime * 4000f;
            if (obor1 < obor) obor1 = obor;
        }
        if (obor1 < obor) {
            obor1 += Time.deltaTime * 4000f;
            if (obor1 > obor) obor1 = obor;
        }

        if(obor1 > 5750f){
            obor1 = 5750f;
            obor = 5750f;
        }


        if (menuoptions.rulen == 0) {
            // Steering shrinks with speed: realsp 35 with speedstr 70 gives 0.5, so full Hor and
            // str 45 target 22.5; the factor never drops below 0.33, and privwhskid restores the
            // full range.
            if (privwhskid)
                maxstr = 1;
            else
                maxstr = 1f - Mathf.Abs(realsp / speedstr);
            if(maxstr<0.33f)
                maxstr = 0.33f;

            maxstr = Hor * maxstr * str;                    // max dlina steering
            if (maxstr > strangl) strangl += Time.deltaTime * 75;                    // плавный поворот колес
            if (maxstr < strangl) strangl -= Time.deltaTime * 75;
            if (maxstr - strangl < 5 && maxstr - strangl > -5) strangl = maxstr;
        }
        else {
            strangl = Hor * str;
        }

        // Brakeonoff was set by Light in the previous Update, so braking starts one frame after
        // its condition.
        if(Brakeonoff == 1){
            if (brktorq == 0) brktorq = brk/2;                      // педаль не сразу сжимается
            // Brake torque starts at half of brk, grows 50 per second, and is held at brk once it
            // passes it.
            if(brktorq>brk){
                brktorq = brk;
            }
            else {
                brktorq += Time.deltaTime * 50;
            }
            mottorq = 0;
        }
        else
        {
            brktorq = 0;
        }
        if(Sp){
            sptorq = spbrk;
        }
        else{
            sptorq = 0;
        }
        // Pitch factor is 1.325 at idle 1000, 2.3 at 4000 and about 2.87 at 5750; glush copies it
        // for the exhaust.
        zvukaccel = 1+((obor1 / 4000) * 1.3f);                          // zvuk

        Light();                                                        //  свет

        EngineSound();                                                  // rabote dvugatelya

        glush = zvukaccel;
    }

    void Light() {                                                      // fary
        // Braking means pushing against travel: negative Ver while moving in neutral or a forward
        // gear, or positive Ver while the wheels roll backwards.
        if (gear>=1 && Ver<0 && realsp!=0 || Mathf.RoundToInt(srspd)<0 && Ver>0){
            stopsign = true;
            Brakeonoff = 1;
        }
        else {
            if (gear==0 && Ver>0 && realsp!=0){
                stopsign = true;
                Brakeonoff = 1;
            }
            else{
                stopsign = false;
                Brakeonoff = 0;
            }
            // zadsign is updated only in this branch, so while braking it keeps its last value.
            if(gear==0)
                zadsign = true;
            else
                zadsign = false;
        }

        if(realsp==0 && Ver==0){
            stopsign = true;
            Brakeonoff = 1;
        }

        if(stopsign)
            stop.SetActive(true);
        else
            stop.SetActive(false);

        if(zadsign)
            zads.SetActive(true);
        else
            zads.SetActive(false);
    }

    void EngineSound(){
        SKRaudiosource.pitch = zvukaccel;                               // rabota dvugatelya

        if (Ver != 0 && !stopsign && !perekl) {                                     // rabota dvugatelya
            audio1.GetComponent<AudioSource>().volume = 0.5f * zvukaccel;             //rezhe
        } else {
            SKRaudiosource.volume = 0.3f * zvukaccel;
        }

        sumspdprivwhs = 0;
        nbsprivwhs = 0;
    }



    int wight;
    void OnGUI(){
        if (Screen.width != wight)
        {
            // Integer division makes size a quarter of the height in whole hundreds: 1080 gives 10
            // × 25 = 250.
            size = Screen.height / 100 * 25;
            _spm = new Rect(Screen.width - size, 0, size, size);
            _thm = new Rect(Screen.width - size * 2, 0, size, size);
            _strl1 = new Rect(Screen.width - size, 0, size, size);
            _strl2 = new Rect(Screen.width - size * 2, 0, size, size);
            wight = Screen.width;
        }

        if (menupause.onoff==0)
        {
            GUI.DrawTexture(_spm, spm);
            GUI.DrawTexture(_thm, thm);
            if (realsp < 0) realsp *= -1;
            // RotateAroundPivot changes the GUI matrix for later draws, so the speed needle is
            // turned and drawn, then the next call undoes that angle before the rpm needle is
            // turned; speed 30 gives an angle of 0.
            GUIUtility.RotateAroundPivot(-45 + (realsp * 1.5f), new Vector2(Screen.width - size * 0.5f, size * 0.5f));

            GUI.DrawTexture(_strl1, strl);
            GUIUtility.RotateAroundPivot((45 - (realsp * 1.5f)), new Vector2(Screen.width - size * 0.5f, size * 0.5f));

            // Rpm needle angle is -20 at obor1 1000 and 146.25 at 5750, pivoting on the dial one
            // size to the left.
            GUIUtility.RotateAroundPivot(-55 + (obor1 * 0.035f), new Vector2(Screen.width - size * 1.5f, size * 0.5f));
            GUI.DrawTexture(_strl2, strl);
        }
    }

    public int size = 1;
    public Texture2D spm;
    public Texture2D thm;
    public Texture2D strl;
    Rect _spm;
    Rect _thm;
    Rect _strl1;
    Rect _strl2;
}
