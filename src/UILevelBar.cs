/*
 * Shows levelling progress. Each frame it compares the current points with the last drawn value
 * and, only when they differ, resizes the fill bar and rewrites the level and points labels.
 */
using UnityEngine;

public class UILevelBar : MonoBehaviour
{
    public PackedSprite levelFillBar;
    public SpriteText levelLabel;
    public SpriteText pointsLabel;
    private float originalLevelBarWidth, originalLevelBarHeight;
    private int currentPoints = -1;
    public void Awake(){
        originalLevelBarWidth = levelFillBar.width;
        originalLevelBarHeight = levelFillBar.height;
    }
    public void Update(){
       
        int points = LevelingSystem.Instance.currentPoints;
        if(points == currentPoints)
            return;
            
            // Fraction of the bar to fill, clamped so that points beyond pointsToNextLevel show a
            // full bar.
            float p = (float)points /
               LevelingSystem.Instance.pointsToNextLevel;
            p = Mathf.Clamp01(p);
        levelFillBar.SetSize( originalLevelBarWidth * p, originalLevelBarHeight );
		levelLabel.Text = LevelingSystem.Instance.currentLevel.ToString();

        // The branches build comma groups. For 1234567 the first gives "1,234" and the second
        // appends ",567". For 500 the first gives "0", which the second replaces with "500".
        pointsLabel.Text = string.Empty;
        if(points >999999){
            pointsLabel.Text = (points/1000000).ToString() + "," + ((points%1000000)/1000).ToString("D3");
        } else{
            pointsLabel.Text = (points/1000).ToString();
        }
        if(points >999) {
            pointsLabel.Text += "," + (points % 1000).ToString("D3");
        } else{
            pointsLabel.Text = points.ToString();
        }
        
        // Drawn again until LevelingSystem has computed the level from the saved points.
        if(LevelingSystem.Instance.currentLevel > 0)
            currentPoints = points;
    }
}
