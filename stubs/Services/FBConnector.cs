// Stand-in for the Facebook connector: keeps the scores the game sends to compare with friends'.
using System.Collections.Generic;

public class FBConnector
{
    static FBConnector _instance;
    public static FBConnector Instance
    {
        get { return _instance ?? (_instance = new FBConnector()); }
    }

    public List<int> comparedScores = new List<int>();

    public void CompareUserScriptScore(int score)
    {
        comparedScores.Add(score);
    }
}
