using UnityEngine;

public class TempAnimationScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void PlayAnimation()
    {
        // Looping is set before Play so the walk cycle repeats instead of stopping after one pass.
        animation.wrapMode = WrapMode.Loop;
        animation.Play("boss_walk");
    }
}
