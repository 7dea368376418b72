/*
 * Replays the attached particle system every 5 to 7 seconds, with a new random wait after each
 * play, counted down by frame time.
 */
using UnityEngine;

public class PFX_SpecialTileReplay : MonoBehaviour {

    float nextPlayTime = 100.0f;

    void Start()
    {
        nextPlayTime = Random.Range(5.0f, 7.0f);
    }

    // Update is called once per frame
    void Update()
    {
        nextPlayTime -= Time.deltaTime;
        if (nextPlayTime < 0)
        {
            nextPlayTime = Random.Range(5.0f, 7.0f);
            particleSystem.Play();
        }
    }
}
