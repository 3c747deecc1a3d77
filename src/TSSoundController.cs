/*
 * Plays short effects on one shared AudioSource, choosing the clip from a SOUND_TYPE value, while
 * a separate main source can be lowered during longer effects. PlaySound sets the volume and clip
 * and restarts the second source, so a new effect cuts off one that is still playing. Game over
 * and cheer also call SubMainVol, which drops the main source to 0.3 and schedules ResumeMainVol
 * to restore full volume. The UseSound preference, read on each call with 1 as its default, gates
 * both lowering and restoring, and MuteAllSound mutes both sources without touching their volumes.
 */
using UnityEngine;

public class TSSoundController : MonoBehaviour
{
    public AudioSource secondAudioSource;
    public AudioSource mainAudioSource;

    public AudioClip clickClip;
    public AudioClip gameoverClip;
    public AudioClip gamewinClip;
    public AudioClip cheerClip;
    public AudioClip gobackClip;
    public AudioClip eatcoinClip;
    public AudioClip pickupClip;
    public AudioClip captureClip;
    public AudioClip levelBtnHitClip;
    public AudioClip scrollClip;
    public AudioClip clickReverseClip;
    public AudioClip fireBallClip;
    public AudioClip startBallHitClip;
    public AudioClip clickCommercialClip;
    public AudioClip clickPropClip;
    public AudioClip clickPaperClip;
    public AudioClip marqueeEnd;

    public AudioClip[] hitClips;
    private int hitCount = 0;

    public static TSSoundController s_instance;
    /// <summary>
    /// Found by scene search on first use and cached; the result is null while no controller exists
    /// in the scene.
    /// </summary>
    public static TSSoundController Instance
    {
        get
        {

            if (s_instance == null)
            {
                s_instance = FindObjectOfType<TSSoundController>();
            }
            return s_instance;
        }
    }

    public enum SOUND_TYPE
    {
        CLICK,
        GAME_OVER,
        GAME_WIN,
        CHEER,
        GOBACK,
        EAT_COIN,
        PICKUP,
        CAPTURE,
        HIT,
        LEVELBTN_HIT,
        SCROLL,
        CLICK_REVERSE,
        FIRE_BALL,
        STARTBALLHIT,
        CLICK_COMMERCIAL,
        CLICK_PROP,
        CLICK_PAPER,
        MARQUEE_FINISH
    }

    /// <summary>
    /// Each call resets the second source to 0.7 volume before choosing a clip, so no effect keeps
    /// a volume left over from an earlier call.
    /// </summary>
    public void PlaySound(SOUND_TYPE soundType)
    {
        secondAudioSource.volume = 0.7f;
        switch (soundType)
        {
            case SOUND_TYPE.CLICK:
                {
                    secondAudioSource.clip = clickClip;
                    break;
                }
            case SOUND_TYPE.GAME_OVER:
                {
                    secondAudioSource.clip = gameoverClip;
                    // The main source stays lowered for 1.3 seconds after game over; cheer below
                    // uses 4.7 seconds.
                    SubMainVol(1.3f);
                    break;
                }
            case SOUND_TYPE.GAME_WIN:
                {
                    secondAudioSource.clip = gamewinClip;
                    break;
                }
            case SOUND_TYPE.CHEER:
                {
                    secondAudioSource.clip = cheerClip;
                    SubMainVol(4.7f);
                    break;
                }
            // PICKUP and HIT share the pickup clip.
            case SOUND_TYPE.PICKUP:
            case SOUND_TYPE.HIT:
                {
                    secondAudioSource.clip = pickupClip;
                    break;
                }
            case SOUND_TYPE.GOBACK:
                {
                    secondAudioSource.clip = gobackClip;
                    break;
                }
            case SOUND_TYPE.EAT_COIN:
                {
                    secondAudioSource.clip = eatcoinClip;
                    break;
                }
            case SOUND_TYPE.CAPTURE:
                {
                    secondAudioSource.clip = captureClip;
                    break;
                }
            case SOUND_TYPE.LEVELBTN_HIT:
                {
                    secondAudioSource.clip = levelBtnHitClip;
                    break;
                }
            case SOUND_TYPE.SCROLL:
                {
                    secondAudioSource.clip = scrollClip;
                    break;
                }
            case SOUND_TYPE.CLICK_REVERSE:
                {
                    secondAudioSource.clip = clickReverseClip;
                    break;
                }
            case SOUND_TYPE.FIRE_BALL:
                {
                    secondAudioSource.clip = fireBallClip;
                    break;
                }
            case SOUND_TYPE.STARTBALLHIT:
                {
                    secondAudioSource.clip = startBallHitClip;
                    break;
                }
            case SOUND_TYPE.CLICK_COMMERCIAL:
                {
                    secondAudioSource.clip = clickCommercialClip;
                    break;
                }
            case SOUND_TYPE.CLICK_PROP:
                {
                    secondAudioSource.clip = clickPropClip;
                    break;
                }
            case SOUND_TYPE.CLICK_PAPER:
                {
                    secondAudioSource.clip = clickPaperClip;
                    break;
                }
            case SOUND_TYPE.MARQUEE_FINISH:
                {
                    secondAudioSource.clip = marqueeEnd;
                    break;
                }
            // Reached only by an int cast to SOUND_TYPE outside the enum, which then plays the
            // click clip.
            default:
                {
                    secondAudioSource.clip = clickClip;
                    break;
                }
        }
        // Play starts the clip from the beginning even if this source was already playing.
        secondAudioSource.Play();
    }

    public void ResetHitCount()
    {
        hitCount = 0;
    }

    /// <summary>
    /// Reports whether the shared second source is playing anything, whatever clip it holds.
    /// </summary>
    public bool IsPlaying(SOUND_TYPE soundType)
    {
        return secondAudioSource.isPlaying;
    }

    /// <summary>
    /// Stops whatever the second source is playing and restores the main volume at once; a resume
    /// still scheduled by SubMainVol runs later and sets the same full volume.
    /// </summary>
    public void StopPlaySound(SOUND_TYPE soundType)
    {
        secondAudioSource.Stop();
        ResumeMainVol();
    }

    /// <summary>
    /// Muting leaves the volume values intact, so unmuting returns to the levels set before.
    /// </summary>
    public void MuteAllSound(bool muteStatus)
    {
        secondAudioSource.mute = muteStatus;
        mainAudioSource.mute = muteStatus;
    }

    /// <summary>
    /// Example: CHEER at time 0 lowers the main source and schedules a resume at 4.7 s; a GAME_OVER
    /// at 2 s cancels that and schedules one at 3.3 s. With UseSound at 0 the main volume is left
    /// unchanged.
    /// </summary>
    public void SubMainVol(float waitTime)
    {
        int soundStatus = PlayerPrefs.GetInt("UseSound", 1);
        if (soundStatus == 1)
        {
            mainAudioSource.volume = 0.3f;
            // A later duck replaces the earlier one's resume, so the volume comes back when the
            // latest clip ends.
            CancelInvoke("ResumeMainVol");
            // Invoke finds the method by its string name, so renaming ResumeMainVol without
            // updating this string breaks the restore without a compile error.
            Invoke("ResumeMainVol", waitTime);
        }
    }

    public void ResumeMainVol()
    {
        int soundStatus = PlayerPrefs.GetInt("UseSound", 1);
        // The boolean check on mainAudioSource uses Unity's object test, which is false for a
        // missing or destroyed source; this matters because the method can run seconds later
        // through Invoke.
        if (soundStatus == 1 && mainAudioSource)
        {
            mainAudioSource.volume = 1f;
        }
    }

    void Start()
    {
    }


    void Update()
    {

    }
}
