/*
 * Switches the car's lamps from control's static flags. The second headlight object goes dark
 * while engine.stopsign is set. The turn signals blink in turn with migtime1 seconds on and
 * migtime2 off. A povor of 1 flashes the left signal, 2 the right, and 3 both.
 */
using UnityEngine;

public class lights : MonoBehaviour {
    public GameObject light;
    public GameObject light2;
    public int povorot;
    public GameObject povoL;
    public GameObject povoR;

    public float migtime1 = 0.5f;
    public float migtime2 = 0.5f;

    public bool povormig;
    public float povmigotch;

    engine SKRengine;
    void Start(){
        SKRengine = GetComponent<engine>();
    }

    void Update () {
        if (control.svet){                    // фары вкл/выкл
            light.SetActive(true);
            if(!SKRengine.stopsign){
                light2.SetActive(true);
            }
            else{
                light2.SetActive(false);
            }
        }
        else{
            light.SetActive(false);
            light2.SetActive(false);
        }

        povorot = control.povor;

        if (povorot!=0){
            // The first frame after a signal is requested finds the countdown at 0, so the lamp
            // lights at once.
            if(povmigotch<=0){
                povormig = !povormig;
                if(povormig)   povmigotch = migtime1;
                else            povmigotch = migtime2;
            }
            povmigotch -= Time.deltaTime;
        }
        else{
            // Clearing both here makes the next request start in the lit phase.
            povormig = false;
            povmigotch = 0;
        }

        if (povorot == 1 || povorot == 3)
            if (povormig == true)
                povoL.SetActive(true);
            else
                povoL.SetActive(false);
        else
            povoL.SetActive(false);

        if (povorot == 2 || povorot == 3)
            if (povormig == true) 
                povoR.SetActive(true);
            else
                povoR.SetActive(false);
        else
            povoR.SetActive(false);
    }
}
