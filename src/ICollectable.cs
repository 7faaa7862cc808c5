using UnityEngine;

// What CollectableCollector and MagnetoBonus hold of a collectable (SparkScript.GetInterface).
public interface ICollectable
{
	Transform transform { get; }
	Renderer transformRenderer { get; }
	void Collect ();
}
