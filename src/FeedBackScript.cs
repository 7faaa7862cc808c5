/*
 * Holds open state, a touch keyboard and feedback text; Awake does nothing.
 */
using Prime31;
using UnityEngine;

public class FeedBackScript : MonoBehaviour
{
    private bool _isOpen;
    private TouchScreenKeyboard keyboard;
    private string _feedback;

    private void Awake()
    {                
    }
}
