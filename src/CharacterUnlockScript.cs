using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CharacterUnlockScript : MonoBehaviour
{
	// The species the species screen shows as unlocked.
	public List<EnemyNameEnum> unlockedSpeciesList;

	public void SetUnlockedToSpeciesContainer()
	{
		// The owned list can name a species twice (see UserScript.GetOwnedMonomonListForSpecies); the container holds each once.
		unlockedSpeciesList = Accessor.UserScript.GetOwnedMonomonListForSpecies().Distinct().ToList();
	}
}
