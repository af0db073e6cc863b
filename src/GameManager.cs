/*
 * Tracks how many players are out and turns that count into the mix of two looping audio tracks
 * and a beat-synced light flash. Start begins both tracks silently so they stay in sync and Update
 * only changes their volumes. Players report each change through updatePlayersOut as a delta of +1
 * or -1. FixedUpdate flashes the light only when exactly five players are out.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public AudioSource conversation;
    public AudioSource dance;

    public Light mainlight;
    private int maxFrames = 60;
    private int rhythmFrames = 15;

    private int playersOut;

    // Start is called before the first frame update
    void Start()
    {
        conversation.volume = 0f;
        dance.volume = 0f;
        conversation.Play();
        dance.Play();
    }

    private int frameCounter;
    /// <summary>
    /// frameCounter runs 0 to 59 and wraps. The beat fires whenever it is a multiple of 15, so on
    /// 0, 15, 30 and 45.
    /// </summary>
    void FixedUpdate()
    {
        if (frameCounter < maxFrames - 1)
        {
            frameCounter++;
        }
        else
        {
            frameCounter = 0;
        }

        if (frameCounter % rhythmFrames == 0)
        {
            // playersOut is an int, so this range means exactly 5. On each beat the light
            // alternates between 1 and 0.3.
            if (playersOut > 4 && playersOut <= 5)
            {
                if (mainlight.intensity > 0.9)
                {
                    mainlight.intensity = 0.3f;
                }else{
                    mainlight.intensity = 1f;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each band covers whole counts, so 6 and 7 share a band. A count below 0 or above 8
        // matches none and leaves the previous volumes in place.
        if (playersOut >= 0 && playersOut <= 1){
            conversation.volume = 0f;
            dance.volume = 0f;
        }else if (playersOut > 1 && playersOut <= 2){
            conversation.volume = 0.15f;
            dance.volume = 0f;
        }else if (playersOut > 2 && playersOut <= 3){
            conversation.volume = 0.3f;
            dance.volume = 0.25f;
        }else if (playersOut > 3 && playersOut <= 4){
            conversation.volume = 0.45f;
            dance.volume = 0.5f;
        }else if (playersOut > 4 && playersOut <= 5){
            conversation.volume = 0.65f;
            dance.volume = 0.75f;
        }else if (playersOut > 5 && playersOut <= 7){
            conversation.volume = 0.8f;
            dance.volume = 0.9f;
        }else if (playersOut > 7 && playersOut <= 8){
            conversation.volume = 0.95f;
            dance.volume = 1f;
        }
    }

    /// <summary>
    /// Callers pass deltas, not totals. With the default of 0 the count does not change.
    /// </summary>
    public void updatePlayersOut(int change = 0){
        playersOut+=change;
    }
}
