/*
 * Fades a credits screen in and out. Awake wraps each configured object in a Credit that caches
 * its child text meshes. LoadCredits activates the screen, fades in two logos and then each credit
 * in turn. UnloadCredits fades everything from its current alpha down to zero and then deactivates
 * the object. Every fade runs as a separate coroutine on this component, so stopping all
 * coroutines here also halts any fade in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Credit
{
	public GameObject gameObject;
	public List<tk2dTextMesh> textMeshList;
	
	public Credit(GameObject go)
	{
		this.gameObject = go;
		// Children are gathered once, at construction; text meshes added later, or on children
		// inactive at this moment, are not faded.
		this.textMeshList = go.GetComponentsInChildren<tk2dTextMesh>().ToList();
	}
}

public class CreditsScript : MonoBehaviour {
	
	public float fadeDuration;
	public float fadeOutDuration;
	public float delayBetweenCredits;
	
	public tk2dSprite IxraRix;
	public tk2dSprite UnityLogo;
	
	public List<GameObject> CreditObjects;
	public List<Credit> CreditList;

	void Awake()
	{
		CreditList = new List<Credit>();
		foreach(GameObject creditObj in CreditObjects)
		{
			CreditList.Add(new Credit(creditObj));
		}
	}
	
	public void LoadCredits()
	{
		// Alphas are zeroed before the object is activated so nothing shows at full opacity for a
		// frame. Only IxraRix is zeroed here; UnityLogo's fade starts from 0 anyway.
		SetAllAlphas(0);
		gameObject.SetActive(true);
		StartCoroutine("LoadCreditsProcess");	
	}
	
	public void UnloadCredits()
	{
		// Stops LoadCreditsProcess and every running fade-in, so the fade-ins do not keep raising
		// alphas while the fade-outs lower them.
		StopAllCoroutines();
		StartCoroutine(UnloadCreditsProcess());
	}
	
	public IEnumerator LoadCreditsProcess()
	{
		StartCoroutine(Utilities.FadeVertexColor(IxraRix, fadeDuration, 0, 1, false));
		StartCoroutine(Utilities.FadeVertexColor(UnityLogo, fadeDuration, 0, 1, false));
		
		// Example: with delayBetweenCredits 1 and three credits, the logos start fading at 0 s and
		// the credits at 1, 2 and 3 s.
		yield return new WaitForSeconds(delayBetweenCredits);
		
		foreach(Credit credit in CreditList)
		{
			foreach(tk2dTextMesh textMesh in credit.textMeshList)
			{
				StartCoroutine(Utilities.FadeTextMeshColor(textMesh, fadeDuration, 0, 1));
			}
			yield return new WaitForSeconds(delayBetweenCredits);
		}
	}
	
	public IEnumerator UnloadCreditsProcess()
	{
		// Fading from the current alpha avoids a jump: a credit stopped mid-fade at 0.4 goes from
		// 0.4 to 0.
		StartCoroutine(Utilities.FadeVertexColor(IxraRix, fadeOutDuration, IxraRix.color.a, 0, false));
		StartCoroutine(Utilities.FadeVertexColor(UnityLogo, fadeOutDuration, UnityLogo.color.a, 0, false));
		
		foreach(Credit credit in CreditList)
		{
			foreach(tk2dTextMesh textMesh in credit.textMeshList)
			{
				StartCoroutine(Utilities.FadeTextMeshColor(textMesh, fadeOutDuration, textMesh.color.a, 0));
			}
		}
		
		// The object is deactivated only after the full fade-out time has passed.
		yield return new WaitForSeconds(fadeOutDuration);
		
		gameObject.SetActive(false);
		
		yield return null;
	}
	
	void SetAllAlphas(float alpha)
	{
		Color tempColor = IxraRix.color;
		tempColor.a = alpha;
		IxraRix.color = tempColor;
		
		foreach(Credit credit in CreditList)
		{
			foreach(tk2dTextMesh textMesh in credit.textMeshList)
			{
				tempColor = textMesh.color;
				tempColor.a = alpha;
				textMesh.color = tempColor;
			}
		}
	}
}
