using UnityEngine;
using System.Collections;

// Shakes its own transform (the camera) around its rest position.
public class ShakerScript : MonoBehaviour
{
	public enum Change { Increase, Decrease }

	public bool isShakeActive;
	public float returnTime = 0.1f;

	private Vector3 _restPos;
	private Vector3 _origin;
	private Vector3 _axes;
	private float _amount;
	private float _minAmount;
	private float _interval;
	private int _direction = 1;

	void Awake ()
	{
		_restPos = transform.localPosition;
	}

	// origin: the shake centre as an offset from the rest position; axes: the axes it swings on; direction: the
	// side (1 or -1) of the first swing, which flips every interval seconds.
	public void InitShakerVars (Vector3 origin, Vector3 axes, float amount, float minAmount, float interval, int direction)
	{
		_origin = origin;
		_axes = axes;
		_amount = amount;
		_minAmount = minAmount;
		_interval = interval;
		_direction = direction;
	}

	// Decrease: the swing falls from the amount to the minimum over duration, then the shake ends. Increase: it
	// rises to the amount and keeps on until stopped.
	public void StartControlAmount (float duration, Change change)
	{
		StopAllCoroutines ();
		StartCoroutine (ControlAmount (duration, change));
	}

	private IEnumerator ControlAmount (float duration, Change change)
	{
		float from = change == Change.Decrease ? _amount : _minAmount;
		float to = change == Change.Decrease ? _minAmount : _amount;
		float time = 0f;
		float flipTime = 0f;
		while (isShakeActive && (change == Change.Increase || time < duration)) {
			float amount = Mathf.Lerp (from, to, duration > 0f ? time / duration : 1f);
			transform.localPosition = _restPos + _origin + _axes * (amount * _direction);
			yield return null;
			time += Time.deltaTime;
			flipTime += Time.deltaTime;
			if (flipTime >= _interval) {
				flipTime = 0f;
				_direction = -_direction;
			}
		}
		yield return StartCoroutine (ReturnOriginalCoroutine ());
	}

	// Ends the shake and eases back to the rest position over returnTime.
	public IEnumerator ReturnOriginalCoroutine ()
	{
		isShakeActive = false;
		Vector3 from = transform.localPosition;
		for (float time = 0f; time < returnTime; time += Time.deltaTime) {
			transform.localPosition = Vector3.Lerp (from, _restPos, time / returnTime);
			yield return null;
		}
		transform.localPosition = _restPos;
	}
}
