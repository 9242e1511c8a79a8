/*
 * Plays the game's music, clock, ball and click sounds through four AudioSources, and keeps a mute
 * setting stored in PreferenceManager. OnEnable sets the static instance and applies the stored
 * mute state to the sound icon and sources; MuteGame flips and saves it. Several clips share one
 * source, so starting one cuts off another.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundManager : MonoBehaviour
{
    [SerializeField]
    AudioSource backgroundMusicSource;
    [SerializeField]
    AudioSource clockAudioSource;
    [SerializeField]
    AudioSource ballBounce_Source;
    [SerializeField]
    AudioSource buttonClickSource;
    [SerializeField]
    AudioClip buttonClick;
    [SerializeField]
    AudioClip singlePlayerAudio;
    [SerializeField]
    AudioClip multiPlayerAudio;

    [SerializeField]
    AudioClip winningSound;
    [SerializeField]
    AudioClip lossSound;
    [SerializeField]
    AudioClip turnChangeSound;

    [SerializeField]
    AudioClip buttonClickClip;

    public Image SoundImage;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public AudioClip[] messageSounds;
    /// <summary>
    /// Static, so it is shared by every instance; OnEnable reloads it from preferences each time
    /// the object is enabled.
    /// </summary>
    private static bool MuteStatus;



    public static SoundManager instance = null;

    void OnEnable()
    {
        instance = this;
        MuteStatus = PreferenceManager.IsGameInMuteMode;
        if (MuteStatus)
        {
            SoundImage.sprite = SoundOff;
            MuteAllAudioSources(true);

        }
        else
        {
            SoundImage.sprite = SoundOn;
            MuteAllAudioSources(false);
        }
    }

    void MuteAllAudioSources(bool status)
    {
        // This is a chained assignment, so the background and clock sources both get status.
        backgroundMusicSource.mute =
        clockAudioSource.mute = status;
        buttonClickSource.mute = status;
    }

    public void PlayMessageSound(int index)
    {
        // This shares the click source, so a message sound and a button click cut each other off.
        // The index must be within messageSounds.
        buttonClickSource.clip = messageSounds[index];
        buttonClickSource.Play();
    }

    public void PlayBallBounceSound()
    {
        ballBounce_Source.Play();
    }

    public void PlayBackgroundSound()
    {
        backgroundMusicSource.Play();
        backgroundMusicSource.volume = 0.7f;
    }

    public void StopBackgroundSound()
    {
        backgroundMusicSource.Stop();
    }

    public void PlayClockSoundForSinglePlayer()
    {
        // The clock source also carries the win, loss and turn-change clips, so each of these
        // replaces whatever it was playing, and StopClockSoundForSinglePlayer stops any of them.
        clockAudioSource.clip = singlePlayerAudio;
        clockAudioSource.Play();
    }

    public void PlayClockSoundForWinnigSound()
    {
        clockAudioSource.clip = winningSound;
        clockAudioSource.Play();
    }

    public void PlayClockSoundForGameLostSound()
    {
        clockAudioSource.clip = lossSound;
        clockAudioSource.Play();
    }

    public void PlayClockSoundForTurnChangeSound()
    {
        clockAudioSource.clip = turnChangeSound;
        clockAudioSource.Play();
    }

    public void StopClockSoundForSinglePlayer()
    {
        clockAudioSource.Stop();
    }

    public void PlayClockSoundForMultiPlayer()
    {
        clockAudioSource.clip = multiPlayerAudio;
        clockAudioSource.Play();
    }

    public void PlaySoundOnButtonClick()
    {
        buttonClickSource.clip = buttonClickClip;
        buttonClickSource.Play();

    }

    public void MuteGame()
    {
        // The value is flipped and saved before use, so the choice persists. For example, muted
        // true becomes false, the On icon shows and the sources unmute.
        MuteStatus = !MuteStatus;
        PreferenceManager.IsGameInMuteMode = MuteStatus;
        if (MuteStatus)
        {
            SoundImage.sprite = SoundOff;
            MuteAllAudioSources(true);
        }
        else
        {
            SoundImage.sprite = SoundOn;
            MuteAllAudioSources(false);
        }
    }

    void Start()
    {

    }
}
