using UnityEngine;

public class playMusic : MonoBehaviour
{
    AudioSource music;
    // Start is called before the first frame update
    void Start()
    {
      music = transform.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Acts only when the state differs, so Play does not restart the track every frame.
        if (ChangeMusic.isOn != music.isPlaying ) {
            if ( ChangeMusic.isOn == false ) {
                music.Stop();
            }
            else {
                music.Play();
            }
        }  
    }
}
