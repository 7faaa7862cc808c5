/*
 * Touch glow pulse: each SetScaler call raises the peak scale by one step, stopping once past
 * maxGlowScale, and restarts a shrink that UpdateFrame lerps back to the rest scale taken in
 * Awake.
 */
using UnityEngine;

public class TouchGlowScalerScript : MonoBehaviour
{
	public float maxGlowScale;
	public float incGlowScaleIt;
	public float speed;
        
	private float _step;
	private float _deltaTime;
	private float curMaxGlowScale;
	private float minGlowScale;

	void Awake ()
	{
		minGlowScale = transform.localScale.x;
		curMaxGlowScale = minGlowScale;
		_deltaTime = 1f;
	}

	void Start ()
	{

	}
        
	public void UpdateFrame ()
	{
		if (_deltaTime <= 1f) {
			_deltaTime += _step * Time.deltaTime;
		}
		float scale = Mathf.Lerp (curMaxGlowScale, minGlowScale, _deltaTime);
		transform.localScale = new Vector3 (scale, scale, scale);
		// Lerp clamps, so the glow ends exactly at rest; the next touch grows from there again.
		if (scale <= minGlowScale) {
			curMaxGlowScale = minGlowScale;
		}
	}

	public void SetScaler ()
	{
		if (curMaxGlowScale <= maxGlowScale) {
			curMaxGlowScale += incGlowScaleIt;
		}
		// Example: peak 2 and speed 4 give a step of 2, so the shrink takes half a second.
		_step = 1 / (curMaxGlowScale / speed);
		_deltaTime = 0;
	}
}
