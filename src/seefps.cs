/*
 * Measures frames per second over intervals of updateInterval seconds and shows the result as a
 * label while menuoptions.sfps is 1.
 */
using UnityEngine;

public class seefps : MonoBehaviour {
public float updateInterval = 0.5F;
private double lastInterval;
private int frames = 0;
private float fps;


void Start() {
    lastInterval = Time.realtimeSinceStartup;
    frames = 0;
}
void OnGUI(){
if(menuoptions.sfps==1){
GUILayout.Label(" fps: "+fps.ToString("f2"));
}
}

void Update() {
    ++frames;
    float timeNow = Time.realtimeSinceStartup;
    if(timeNow > lastInterval + updateInterval) {
        // Uses real time, so pausing does not skew the count; 30 frames over 0.5 seconds gives 60.
        fps = (float)(frames / (timeNow - lastInterval));
        frames = 0;
        lastInterval = timeNow;
    }
}
}
