/*
 * Plays stage music and one-shot game-over sounds, and pauses, resumes or stops every AudioSource
 * in the scene. The BGM source is muted every frame from _Data's setting rather than stopped.
 * One-shot sounds are spawned from a prefab whose _Sound component says whether pausing may touch
 * them.
 */
using UnityEngine;

public class _Manager_2_Sound : _Singleton<_Manager_2_Sound>
{
    _Data data_Main;

    public AudioSource Child_BGM;
    public AudioClip[] BGMs_Game;

    public GameObject Prefab_Sound_Item;

    public AudioClip Sound_GameOver_1_HighScoreFail;
    public AudioClip[] Sound_GameOver_2_HighScoreSuccess;

    void Start()
    {
        data_Main = _Data._Instance;
    }

    void Update()
    {
        // Muting by volume keeps the track running, so turning BGM back on resumes it in place.
        if (data_Main.Enable_BGM == false)
        {
            Child_BGM.volume = 0;
        }
        else
        {
            Child_BGM.volume = 1;
        }
    }

    public void RunBGM_Game()
    {
        int stageindex = _Data._Instance.SkinIndex_Stage;

        // A stage skin without its own track leaves the current music playing.
        if (stageindex > BGMs_Game.Length - 1)
            return;

        // Restarting is skipped when the wanted clip is already playing, so repeated calls do not
        // jump back to the start.
        if (Child_BGM.isPlaying == true)
            if (Child_BGM.clip == BGMs_Game[stageindex])
                return;

        Child_BGM.clip = BGMs_Game[stageindex];
        Child_BGM.Play();
    }

    public void _GetSoundObject(PrefabSound sTag)
    {
        AudioSource audioSource = Instantiate(Prefab_Sound_Item, Vector2.zero, Quaternion.identity).GetComponent<AudioSource>();
        switch (sTag)
        {
            case PrefabSound._GameOver_1_HighScoreFail:
                if (_Data._Instance.Enable_Effect == true)
                    audioSource.volume = 0.7f;
                else
                    audioSource.volume = 0;
                audioSource.clip = Sound_GameOver_1_HighScoreFail;
                // Game-over sounds opt out of pausing, so they keep playing while time is stopped.
                audioSource.gameObject.GetComponent<_Sound>()._Enable_Pause = false;
                break;

            case PrefabSound._GameOver_2_HighScoreSuccess:
                // This case fills a second instance and leaves the first without a clip, which the
                // null check below destroys.
                AudioSource audioSource2 = Instantiate(Prefab_Sound_Item, Vector2.zero, Quaternion.identity).GetComponent<AudioSource>();

                audioSource2.clip = Sound_GameOver_2_HighScoreSuccess[1];
                audioSource2.gameObject.GetComponent<_Sound>()._Enable_Pause = false;

                if (_Data._Instance.Enable_Effect == true)
                    audioSource2.volume = 1f;
                else
                    audioSource2.volume = 0;
                break;
        }

        if (audioSource.clip == null)
            Destroy(audioSource.gameObject);
    }

    public void PauseSound()
    {
        // A time scale of 0 means paused; any other scale resumes every source, including ones
        // that were never paused.
        if (Time.timeScale == 0)
        {
            AudioSource[] sourceObjects = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

            for (int i = 0; i < sourceObjects.Length; ++i)
            {
                _Sound eSound = sourceObjects[i].gameObject.GetComponent<_Sound>();
                if (eSound == null)
                {
                    sourceObjects[i].Pause();
                }
                else
                {
                    if (eSound._Enable_Pause == true)
                        sourceObjects[i].Pause();
                }
            }
        }
        else
        {
            AudioSource[] sourceObjects = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

            for (int i = 0; i < sourceObjects.Length; ++i)
            {
                sourceObjects[i].UnPause();
            }
        }
    }

    public void StopSound()
    {
        AudioSource[] sourceObjects = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < sourceObjects.Length; ++i)
        {
            sourceObjects[i].Stop();
        }
    }
}
