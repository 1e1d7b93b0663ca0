/*
 * Crossfades two looping engine clips by throttle and speed: with throttle held, the high clip's
 * pitch tracks speed and it fades in as the low clip fades out, otherwise both ease back toward
 * the idle mix.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    public AudioClip lowClip, hightClip;
    public float motoPitch = 0.6f, maxPitch = 0.6f;
    AudioSource motoSound, runSound;
    VehicleController car;

    float pitch;

    // Start is called before the first frame update
    void Start()
    {
        motoSound = gameObject.AddComponent<AudioSource>();
        runSound = gameObject.AddComponent<AudioSource>();

        motoSound.clip = lowClip;
        runSound.clip = hightClip;
        runSound.spatialBlend = 0.5f;
        motoSound.spatialBlend = 0.5f;

        motoSound.loop = true;
        runSound.loop = true;
        motoSound.Play();
        runSound.Play();
        motoSound.pitch = motoPitch;

        car = GetComponent<VehicleController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(car.ThrottleAxisName) != 0)
        {
            pitch = Mathf.MoveTowards(pitch, maxPitch, Time.deltaTime);
            // Worked example: at 4 units/s with maxPitch 0.6, pitch is 0.4, so the run volume
            // target is about 0.67.
            pitch = Mathf.Clamp(car.rigibody.velocity.magnitude * 0.1f, 0, maxPitch);
            // The two volume targets sum to 1, and each fade changes by at most one unit per
            // second.
            runSound.volume = Mathf.MoveTowards(runSound.volume, pitch / maxPitch, Time.deltaTime);
            motoSound.volume = Mathf.MoveTowards(motoSound.volume, 1f - (pitch / maxPitch), Time.deltaTime);
        }
        else
        {
            motoSound.volume = Mathf.MoveTowards(motoSound.volume, 1f, Time.deltaTime);
            runSound.volume = Mathf.MoveTowards(runSound.volume, 0, Time.deltaTime);
            pitch = Mathf.MoveTowards(pitch, 0, Time.deltaTime);
        }
        
        runSound.pitch = pitch;
        // Runs after the fades, so a zero time scale always silences both sources.
        if (TimeManager.scale == 0)
        {
            runSound.volume = 0;
            motoSound.volume = 0;
        }
    }
}
