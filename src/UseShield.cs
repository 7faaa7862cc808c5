/*
 * Draws a pulsing circular aura on the character's line renderer. StartShield sets the radius
 * range and sizes the vertex list. It then starts a coroutine that rebuilds the circle each frame,
 * shifted by a vector fixed at start from the character's bounds centre. FinishShield clears the
 * flag, which ends that loop, and hides the renderer.
 */
using UnityEngine;
using System.Collections;

public class UseShield : MonoBehaviour {

    public float shieldRadius;

    public float MinShieldRadius;
    public float MaxShieldRadius;
    private float _midShieldRadius;
    public float ShieldAuraSecondsToMax;
    public float DegreesPerSegment = 4;
    private float _degree;

    private float _curAngle;
    private LineRenderer _shieldRenderer;

    private bool _isActive;

	void Start () {
	    _shieldRenderer = Accessor.CharacterGenericScript.LumAuraRenderer;
	    _lumBoundsCenter = Accessor.CharacterGenericScript.boundsCenterObject.transform;
        shieldRadius = MinShieldRadius;
        _shieldRenderer.enabled = false;
	}

    Transform _lumBoundsCenter;

    public void StartShield(float minShieldRadius, float maxShieldRadius, Vector3 refVector)
    {
        InitShield(minShieldRadius, maxShieldRadius);
        var differenceVector = CalculateDifferenceVector(refVector);

        StartCoroutine(CreateShieldAura(differenceVector));
    }

    private Vector3 CalculateDifferenceVector(Vector3 refVector)
    {
        return _lumBoundsCenter.position - refVector;
    }

    public void InitShield(float minShieldRadius, float maxShieldRadius)
    {
        MinShieldRadius = minShieldRadius;
        MaxShieldRadius = maxShieldRadius;
        _midShieldRadius = (MaxShieldRadius - MinShieldRadius)/2 + MinShieldRadius;
        _isActive = true;
        _shieldRenderer.enabled = true;
        // With the default 4 degrees per segment this is 91 points, the last one closing the
        // circle at 360 degrees.
        _shieldRenderer.SetVertexCount((int)(360 / DegreesPerSegment + 1));
    }

    private IEnumerator CreateShieldAura(Vector3 differenceVector)
    {
        Vector3 tempVector = Vector3.zero;

        while (_isActive)
        {
            // Advances by the frame's time, so one full pulse takes ShieldAuraSecondsToMax.
            _degree += Time.deltaTime*360/ShieldAuraSecondsToMax;
            _degree %= 360;
            // The radius swings sinusoidally around the midpoint: with min 1 and max 3 it runs
            // between 1 and 3, centred on 2.
            shieldRadius = _midShieldRadius + ((MaxShieldRadius - MinShieldRadius) / 2 * Mathf.Sin(Mathf.Deg2Rad * _degree));
            float curAngleStart = _curAngle;
            for (int i = 0; i < (int)(360 / DegreesPerSegment + 1); i++)
            {
                tempVector.x = Mathf.Sin(Mathf.Deg2Rad * _curAngle);
                tempVector.y = Mathf.Cos(Mathf.Deg2Rad * _curAngle);
                tempVector *= shieldRadius;
                tempVector -= differenceVector;
                // z is overwritten after the offset, so the ring sits at a fixed depth whatever
                // refVector was.
                tempVector.z = -8;
                _shieldRenderer.SetPosition(i, tempVector);
                _curAngle += DegreesPerSegment;
            }
            // _curAngle is restored each frame, so the circle's start angle does not drift.
            _curAngle = curAngleStart;
            yield return null;
        }
    }

    public void FinishShield()
    {
        _isActive = false;
        _shieldRenderer.SetVertexCount(0);
        _shieldRenderer.enabled = false;
    }
}
