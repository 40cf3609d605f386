/*
 * Runs a 120-second timed round that scores height above the ground. Once Main is called, points
 * runs every 0.3 seconds and adds the raycast distance below this object when that distance
 * exceeds 2. At zero, Update freezes time, shows the game-over canvas and saves a new highscore,
 * and continueg restarts the clock.
 */
using UnityEngine;
using UnityEngine.UI;


public class punkte : MonoBehaviour
{
    public Text ScoreText;
    public Text zeit;
    public Text punktegameover;
    public Canvas gameoverscreen;
    public int Points;
    private float myTimer = 120f;
    public void points()
    {
        RaycastHit hit;
        float distance = 0;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
            distance = hit.distance;

        if (distance > 2)
        {
            Points += (int)distance;
            ScoreText.text = "Score: " + Points;
            punktegameover.text = "Score: " + Points;
        }
    }
    void Update()
    {
        if(myTimer > 0)
        {
            myTimer = Mathf.Max(myTimer - Time.deltaTime, 0);
            Time.timeScale = 1;
        }
        if(myTimer <= 0)
        {
            Time.timeScale = 0;
            gameoverscreen.enabled = true;
            Debug.Log("GAME OVER");
            if (PlayerPrefs.GetInt("highscore") < Points)
                PlayerPrefs.SetInt("highscore", Points);
            Points = 0;
        }
            
        int minutes = (int)(myTimer / 60);
        int seconds = (int)(myTimer % 60);
        // Hundredths: 65.37 gives minutes 1, seconds 5, fraction 6537 % 100 = 37, shown
        // "01:05:37".
        int fraction = (int)((myTimer * 100) % 100);
        zeit.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
    }
    public void continueg()
    {
        Time.timeScale = 1;
        myTimer = 120;
    }
    void Main()
    {
        InvokeRepeating("points", 0.3f, 0.3f);
    }
}
