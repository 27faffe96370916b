/*
 * Plays the AudioSource on its own object; without one, GetComponent gives null and Play throws.
 */
using UnityEngine;

public class MusicPlayerControl : MonoBehaviour {

    //按钮音效
    public void playBtnAudio() {
        GetComponent<AudioSource>().Play();
    }
}
