/*
 * Keeps one persistent audio object across scenes and plays music and effects on its AudioSource.
 * Effects use PlayOneShot and are gated by Constants.isSoundOn; music replaces the source clip and
 * is gated by isMusicOn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads: the first instance is kept with DontDestroyOnLoad and
    /// any later one is destroyed.
    /// </summary>
    private static bool objCreated = false;

    void Awake()
    {

        if (!objCreated)
        {
            DontDestroyOnLoad(this.gameObject);
            objCreated = true;
        }

        else
        {
            Destroy(this.gameObject);
        }

        // Runs on every instance, including one being destroyed, since Destroy takes effect later.
        // It undoes a global pause or mute, such as the one in PlayerController.SoundRemoveDelay.
        AudioListener.pause   = false;
        AudioListener.volume  = 1;  
    }

    //VOICES
    public AudioClip menu_music_clip;
    public AudioClip ingame_music_clip;
    public AudioClip btn_sound_clip;
    public AudioClip level_complete;
    public AudioClip game_over;
    public AudioClip greenRing;
    public AudioClip carCrash;
    public AudioClip starsCollect;

    //SFX
    public AudioClip[] GreetingSoundsList;
    public AudioClip[] CrashSoundsList;
    public AudioClip[] TrafficSoundsList;

    public void GreetingSound()
    {
        if(Constants.isSoundOn())
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length
            // - 1.
            int randIndex = Random.Range(0, GreetingSoundsList.Length);
            GetComponent<AudioSource>().PlayOneShot(GreetingSoundsList[randIndex] , 1f);
        }
    }

    public void CrashSound()
    {
        if(Constants.isSoundOn())
        {
            int randIndex = Random.Range(0, CrashSoundsList.Length);
            GetComponent<AudioSource>().PlayOneShot(CrashSoundsList[randIndex] , 1f);
        }
    }

    public void TrafficSound()
    {
        if(Constants.isSoundOn())
        {
            int randIndex = Random.Range(0, TrafficSoundsList.Length);
            GetComponent<AudioSource>().PlayOneShot(TrafficSoundsList[randIndex] , 1f);
        }
    }

    public void MenuMusicPlay()
    {
        if(Constants.isMusicOn())
        {
            this.gameObject.GetComponent<AudioSource>().clip = menu_music_clip;
            GetComponent<AudioSource>().Play();
        }   
    }

    public void IngameMusicPlay()
    {
        if(Constants.isMusicOn())
        {
            this.gameObject.GetComponent<AudioSource>().clip = ingame_music_clip;
            GetComponent<AudioSource>().Play();
        }  
    }

    /// <summary>
    /// With music on it restarts the menu music, whatever played before; otherwise it stops the
    /// source.
    /// </summary>
    public void StopMusicCheck()
    {
        if (Constants.isMusicOn())
        {
            MenuMusicPlay();  
        }

        else
        {
            GetComponent<AudioSource>().Stop ();
        } 
    }

    public void ButtonSoundPlay()
    {
        if(Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(btn_sound_clip , 1f);
        }
    }

    public void StarsSoundPlay()
    {
        if(Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(starsCollect , 1f);
        }
    }

    public void GreenRingSoundPlay()
    {
        if(Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(greenRing , 1f);
        }
    }

    public void CarCrashSoundPlay()
    {
        if(Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(carCrash , 1f);
        }
    }

    /// <summary>
    /// Uses the music setting and replaces the current clip, so it stops any music that is playing.
    /// </summary>
    public void LevelCompleteSound()
    {
        if(Constants.isMusicOn())
        {
            this.gameObject.GetComponent<AudioSource>().clip = level_complete;
            GetComponent<AudioSource>().Play();
        }
    }

    public void GameOverSound()
    {
         if(Constants.isMusicOn())
         {
            this.gameObject.GetComponent<AudioSource>().clip = game_over;
            GetComponent<AudioSource>().Play();
        }
    }
}
