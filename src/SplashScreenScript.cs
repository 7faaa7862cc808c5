/*
 * Shows a loading screen while scene 3 or scene 4 loads in the background, choosing between them
 * by the saved quality setting. Awake fills four lists of localized lines, and the loading text is
 * swapped as progress moves through each quarter. One random index is drawn once and picks the
 * same slot in every list, so the lines shown during one load belong together. Scene activation is
 * held back until the loop ends and is then allowed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashScreenScript : MonoBehaviour
{
    private bool _isLoadFinished = false;
    AsyncOperation asyncLoad;

    public tk2dTextMesh LoadingText;

    public List<string> firstQuarter;
    public List<string> secondQuarter;
    public List<string> thirdQuarter;
    public List<string> lastQuarter;

    private int isHighQuality;
    
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the "Quality" key is absent, so an unset preference
        // takes the scene 4 path.
        isHighQuality = PlayerPrefs.GetInt("Quality");

        firstQuarter = new List<string>();
        secondQuarter = new List<string>();
        thirdQuarter = new List<string>();
        lastQuarter = new List<string>();

        // Each list gets exactly four entries, which matches the 0 to 3 index drawn in
        // LoadGameScene.
        InitStrings();
    }

    void Start()
    {
        StartCoroutine(LoadGameScene());
    }

    private void InitStrings()
    {
        firstQuarter.Add("FIRST_1".GetTextWithProperLanguage());
        firstQuarter.Add("FIRST_2".GetTextWithProperLanguage());
        firstQuarter.Add("FIRST_3".GetTextWithProperLanguage());
        firstQuarter.Add("FIRST_4".GetTextWithProperLanguage());

        secondQuarter.Add("SECOND_1".GetTextWithProperLanguage());
        secondQuarter.Add("SECOND_2".GetTextWithProperLanguage());
        secondQuarter.Add("SECOND_3".GetTextWithProperLanguage());
        secondQuarter.Add("SECOND_4".GetTextWithProperLanguage());

        thirdQuarter.Add("THIRD_1".GetTextWithProperLanguage());
        thirdQuarter.Add("THIRD_2".GetTextWithProperLanguage());
        thirdQuarter.Add("THIRD_3".GetTextWithProperLanguage());
        thirdQuarter.Add("THIRD_4".GetTextWithProperLanguage());

        lastQuarter.Add("FOURTH_1".GetTextWithProperLanguage());
        lastQuarter.Add("FOURTH_2".GetTextWithProperLanguage());
        lastQuarter.Add("FOURTH_3".GetTextWithProperLanguage());
        lastQuarter.Add("FOURTH_4".GetTextWithProperLanguage());
    }

    public IEnumerator LoadGameScene()
    {
        // Memory is collected and unused assets are unloaded, then the 0.2 second wait runs before
        // the load is requested.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(.2f);

        if (isHighQuality == 1)
            asyncLoad = Application.LoadLevelAsync(3);

        else if (isHighQuality == 0)
            asyncLoad = Application.LoadLevelAsync(4);

        // With activation off, Unity holds reported progress at 0.9 until activation is allowed,
        // which is why the loop below ends at 0.9 rather than 1.
        asyncLoad.allowSceneActivation = false;
        // The integer overload of Random.Range excludes its maximum, so the index is 0, 1, 2 or 3.
        int selectedStrIdx = Random.Range(0, 4);
        // curIndex records which quarter's text is on screen, so each branch sets and commits the
        // text once instead of every frame. For example, at progress 0.3 with curIndex 1, the
        // second branch runs and sets curIndex to 2, and later frames at 0.3 skip every branch.
        int curIndex = 0;

        while (asyncLoad.progress < 0.9f)
        {
            if (asyncLoad.progress <= .25f && curIndex != 1)
            {
                LoadingText.text = firstQuarter[selectedStrIdx].ToTitleCase(Utilities.TitleCase.All);
                LoadingText.Commit();
                curIndex = 1;
            }

            else if (asyncLoad.progress > .25f && asyncLoad.progress <= .5f && curIndex != 2)
            {
                LoadingText.text = secondQuarter[selectedStrIdx].ToTitleCase(Utilities.TitleCase.All);
                LoadingText.Commit();
                curIndex = 2;
            }

            else if (asyncLoad.progress > .5f && asyncLoad.progress <= .75f && curIndex != 3)
            {
                LoadingText.text = thirdQuarter[selectedStrIdx].ToTitleCase(Utilities.TitleCase.All);
                LoadingText.Commit();
                curIndex = 3;
            }

            else if (asyncLoad.progress > .75f && asyncLoad.progress <= 1f && curIndex != 4)
            {
                LoadingText.text = lastQuarter[selectedStrIdx].ToTitleCase(Utilities.TitleCase.All);
                LoadingText.Commit();
                curIndex = 4;
            }

            // The loop waits one frame between progress checks.
            yield return null;
        }

        asyncLoad.allowSceneActivation = true;
    }
}
