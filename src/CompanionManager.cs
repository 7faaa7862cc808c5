using UnityEngine;
using System.Collections.Generic;

public class CompanionManager : MonoBehaviour
{
	// Every companion the game offers (set in the inspector); UserScript picks the owned ones from it.
	public List<CompanionBase> companionBaseList;
}
