using UnityEngine;
using System.Collections;

// Base of what a press collects (sparks, bonus bubbles): thrown out by a random force, it falls under its
// rigidbody and is missed once it drops below the camera's view.
public class CollectableBase : MonoBehaviour, ICollectable
{
	public CollectableTypeEnum collectableType;
	public Vector3 minExplodeForce;
	public Vector3 maxExplodeForce;
	public float damping;
	public float frontOfUIFadeLayerZ;
	public bool collected;
	public bool hitCollectableCollider;
	public Vector3 velocity;
	public Vector3 prevTutorialPos;
	public Vector3 prevExplodeForce;

	public Renderer transformRenderer { get; protected set; }

	protected virtual void Awake ()
	{
		transformRenderer = renderer;
	}

	public ICollectable GetInterface ()
	{
		return this;
	}

	// A press (CollectableCollector) or a magnet takes it once.
	public void Collect ()
	{
		if (collected)
			return;
		collected = true;
		RemoveCollectable ();
	}

	public virtual void Missed ()
	{
		Accessor.CollectableCollector.RemoveCollectableFromGame (this);
	}

	protected virtual void RemoveCollectable ()
	{
		Accessor.CollectableCollector.RemoveCollectableFromGame (this);
	}

	protected Vector3 GetExplodeForce ()
	{
		return new Vector3 (Random.Range (minExplodeForce.x, maxExplodeForce.x), Random.Range (minExplodeForce.y, maxExplodeForce.y), Random.Range (minExplodeForce.z, maxExplodeForce.z));
	}

	protected void SaveExplodeForce (Vector3 force)
	{
		prevExplodeForce = force;
	}

	protected void MoveCollectableInFrontOfUIFadeLayer ()
	{
		Vector3 pos = transform.position;
		pos.z = frontOfUIFadeLayerZ;
		transform.position = pos;
	}

	protected void WakeUpRigidBody ()
	{
		rigidbody.WakeUp ();
	}

	protected void SetDamping ()
	{
		rigidbody.drag = damping;
	}

	// The top of its renderer is below the bottom of the view.
	public bool HasLeftBounds ()
	{
		return transformRenderer.bounds.max.y < Camera.main.ScreenToWorldPoint (Vector3.zero).y;
	}

	// Missed once it has left the view, unless it was collected first.
	protected IEnumerator WaitForLeaveBounds ()
	{
		while (!collected && !HasLeftBounds ())
			yield return null;
		if (!collected)
			Missed ();
	}
}
