/*
 * Drives the exhaust particles from the parent's engine and realspeed. Start size and speed scale
 * with glush. Alpha is 1 − spe/30: opaque at standstill, 0.5 at 15, invisible from 30 up.
 */
using UnityEngine;

public class glushit : MonoBehaviour {
    public GameObject part;
    Color b;
    public float gl;

    ParticleSystem SKRparticlesystem;
    engine SKRengine;
    realspeed SKRrealspeed;
    void Start(){
        SKRparticlesystem = part.GetComponent<ParticleSystem>();

        SKRengine = transform.parent.gameObject.GetComponent<engine>();
        SKRrealspeed = transform.parent.gameObject.GetComponent<realspeed>();
    }
     
	void Update () {
        gl = SKRengine.glush;

        SKRparticlesystem.startSize = 0.5f * gl;
        SKRparticlesystem.startSpeed = 0.3f * gl;
        float e = SKRrealspeed.spe / 30f;
        e = 1f - e;
        b = SKRparticlesystem.startColor;
        b.a = e;
        SKRparticlesystem.startColor = b;
    }
}
