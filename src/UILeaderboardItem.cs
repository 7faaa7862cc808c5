/*
 * A leaderboard row with a name text mesh and a score text mesh. Switch fades both texts out,
 * writes the new values, then fades them back in, and stops any switch that is already running.
 * ActivateUIElement brings the row in from zero alpha and fades both texts in.
 */
using System.Collections;
using UnityEngine;

public class UILeaderboardItem : UIElement
{
    public tk2dTextMesh Name;
    public tk2dTextMesh Score;

    public float FadeTime;

    private string _newName;
    private string _newScore;
    private Task _leaderboardSwitchTask;

    public override void InitElement()
    {
        base.InitElement();
        Name = transform.FindChild("Name").GetComponent<tk2dTextMesh>();
        Score = transform.FindChild("Score").GetComponent<tk2dTextMesh>();

        // StartFade starts this Task, and Switch replaces it; it uses whatever _newName and
        // _newScore hold when it runs.
        _leaderboardSwitchTask = new Task(SwitchCoroutine());
    }

    public void SetNameAndScore(string name, string score)
    {
        Name.text = name.FormatField();

        double val = 0;
        // A score that parses as a double is shown through ToSIPrefixedString; any other string is
        // shown as given.
        bool isDouble = double.TryParse(score, out val);
        Score.text = isDouble ? val.ToSIPrefixedString() : score;

        Name.Commit();
        Score.Commit();
    }

    public void Switch(string newName, string newScore)
    {
        // Stopping the running switch keeps two fade sequences from fighting over the same text
        // alpha; the fades it started run on this element and are stopped with it.
        if (_leaderboardSwitchTask != null && _leaderboardSwitchTask.Running)
        {
            _leaderboardSwitchTask.Stop();
            StopAllCoroutines();
        }

        _newName = newName;
        _newScore = newScore;

        _leaderboardSwitchTask = new Task(SwitchCoroutine(), true);
    }

    IEnumerator SwitchCoroutine()
    {
        // Name's fade runs alongside Score's, and only Score's fade is awaited before the values
        // change.
        StartCoroutine(Utilities.FadeTextMeshColor(Name, 1, Name.color.a, 0.0f));
        yield return StartCoroutine(Utilities.FadeTextMeshColor(Score, 1, Score.color.a, 0.0f));

        SetNameAndScore(_newName, _newScore);

        StartCoroutine(Utilities.FadeTextMeshColor(Name, 1, Name.color.a, 1.0f));
        yield return StartCoroutine(Utilities.FadeTextMeshColor(Score, 1, Score.color.a, 1.0f));
    }

    public override void ActivateUIElement()
    {
        // Alpha starts at 0 so that Fade brings the element in from transparent.
        SetAlpha(0f);
        base.ActivateUIElement();
        StartCoroutine(Fade(FadeTime, 1f));

        ActivateNameAndScore();
        StartCoroutine(Utilities.FadeTextMeshColor(Name, 3, 0.0f, 1.0f));
        StartCoroutine(Utilities.FadeTextMeshColor(Score, 3, 0.0f, 1.0f));
    }

    private void ActivateNameAndScore()
    {
        Name.SetAlpha(0f);
        Score.SetAlpha(0f);
    }

    public void StartFade()
    {
        _leaderboardSwitchTask.Start();
    }
}
