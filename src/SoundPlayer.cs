/*
 * Plays a list of Resources audio paths one after another and raises EndOfAllSound once the list
 * is used up or stopped. PlaySounds hands in the list and rewinds the counter. Update loads and
 * starts the next clip only on a frame when the AudioSource is silent. StopAllSounds halts
 * playback and pushes the counter past the end. Every step is also appended to the TraceTXT label.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class SoundPlayer : MonoBehaviour
{
    public bool EndOfAllSound;
    public Text TraceTXT;

    private AudioSource GeneralAudioSource;
    private float CurrentAudioDuration;
    private bool CanStartPlaySound;
    private bool FinishAllSounds;
    private AudioClip Aclip;
    private int counter;
    private List<string> PathesList;

    // Use this for initialization
    void Start()
    {
        // Start clears this flag, so a PlaySounds call made before this Start runs is cancelled;
        // GeneralAudioSource is also only set here, and Update needs it.
        CanStartPlaySound = false;
        counter = 0;
        GeneralAudioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CanStartPlaySound && counter < PathesList.Count && !GeneralAudioSource.isPlaying && !FinishAllSounds)
        {
            Trace("Try to load: " + PathesList[counter]);
            Aclip = (AudioClip)Resources.Load(PathesList[counter], typeof(AudioClip));
            if (Aclip == null)
            {
                // A path with no clip is skipped, and the next frame tries the following one.
                counter++;
                return;
            }

            Trace("Loading Sucsess");
            GeneralAudioSource.clip = Aclip;
            GeneralAudioSource.Play();
            CurrentAudioDuration = Aclip.length;
            Trace("Call Duration: " + CurrentAudioDuration.ToString());
            counter++;
        }

        // With the counter at the end, after a normal finish or after EndAllSoundsCase, and the
        // source quiet, the flag turns true and stays so until the next PlaySounds.
        if (PathesList != null && !GeneralAudioSource.isPlaying && counter >= PathesList.Count)
        {
            EndOfAllSound = true;

        }
    }




    //======================================================  Start All Sounds
    public void PlaySounds(List<string> Pathes_List)
    {
        EndOfAllSound = false;

        PathesList = Pathes_List;
        Trace("Total Sound Count is: " + PathesList.Count.ToString());
        StartAllSoundsCase();
    }
    private void StartAllSoundsCase()
    {
        FinishAllSounds = false;
        CanStartPlaySound = true;
        counter = 0;
    }

    private void EndAllSoundsCase()
    {
        FinishAllSounds = true;
        CanStartPlaySound = false;

        if (PathesList != null)
            counter = PathesList.Count;
    }

    //======================================================  End All Sounds

    public void StopAllSounds()
    {
        if (GeneralAudioSource.isPlaying)
        {
            GeneralAudioSource.Stop();
        }
        EndAllSoundsCase();
    }

    private void Trace(string txt)
    {
        Debug.Log(txt);
        if (TraceTXT.text == "")
        {
            TraceTXT.text = txt;
        }
        else
        {
            TraceTXT.text = TraceTXT.text + "\n" + txt;
        }
    }
}
