/*
 * Reports a hit to the FallingRockScript two levels up when a collider on layer 20 enters this
 * trigger, then moves every listed rock part to layer 26. InitSmallRockPieceLayers puts the same
 * parts on layer 27 instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class FallingRockColliderScript : MonoBehaviour
{

    private FallingRockScript _fallingRockScript;

    public List<GameObject> rockParts;

    void Awake()
    {
        _fallingRockScript = transform.parent.parent.GetComponent<FallingRockScript>();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == 20)
        {
            _fallingRockScript.HitBoss();
            SetLayer(26);
        }
    }

    public void InitSmallRockPieceLayers()
    {
        SetLayer(27);
    }

    private void SetLayer(int layer)
    {
        foreach (GameObject g in rockParts)
            g.layer = layer;
    }
}
