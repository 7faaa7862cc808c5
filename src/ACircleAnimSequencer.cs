using UnityEngine;

public class ACircleAnimSequencer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Debug.Break pauses the editor here; a player build does not stop.
        Debug.Break();
        animation.Play("alchemist_anim");
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // Once the intro clip ends, the looping clip is restarted on every frame in which nothing
	    // is playing.
	    if(!animation.isPlaying)
        {
            animation.Play("alchemist_roundround");
        }
	}
}
