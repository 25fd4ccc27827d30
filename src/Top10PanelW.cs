/*
 * On start, shows the new-score view with the score and the distance truncated to int when
 * TopTenCtrl ranks the score in the top ten, and otherwise shows the top-ten list.
 */
using milaTor.Widget;
using BRAVONIA.UI;
using UnityEngine;

public class Top10PanelW : Widget
{
    public int score = -1;
    public TopTenCtrl topTenCtrl;
    public NewScore newScore;

    public string name;
    public float distance;

    private void Start()
    {
        if (TopTenCtrl.DetectIsTopTen(score))
        {
            newScore.Show();
            newScore.score = score;            
            newScore.distance =  (int)distance;
        }
        else
        {
            topTenCtrl.Show();
        }
    }

    private void Update()
    {

    }
}
