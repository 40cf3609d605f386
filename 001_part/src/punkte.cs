/*
 * Runs a 120-second scored round. Every 0.3 s a downward raycast measures height above ground, and
 * heights over 2 add their rounded value to the score. Update counts down, shows an ad near the
 * end and then the game-over canvas. At zero it saves a higher score and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;


public class punkte : MonoBehaviour
{
    public Text punktex;
    public Text zeit;
    public Text punktegameover;
    public Canvas gameoverscreen;
    public Canvas pausescr;
    int pktezahl;
    float distanceToGround;
    
    float myTimer = 120.0f;
    bool adShown;

    void points()
    {

        RaycastHit hit;

        // If the ray hits nothing, distanceToGround keeps its previous value and scoring continues
        // with it.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            distanceToGround = hit.distance;
        }


        if (distanceToGround > 2)
        {
            // For example, a height of 3.6 adds 4 points per tick.
            pktezahl = pktezahl + (Mathf.RoundToInt(distanceToGround));
            punktex.text = "Score: " + pktezahl;
            punktegameover.text = "Score: " + pktezahl;
        }



    }


    void Start()
    {
        Time.timeScale = 1;
        // InvokeRepeating uses scaled time, so scoring stops while timeScale is 0.
        InvokeRepeating("points", 0.3f, 0.3f);



    }

    void Update()
    {
        if (myTimer > 0) {
            myTimer = Mathf.Max(myTimer - Time.deltaTime, 0);
        }

        // adShown makes the ad show once per round and is cleared only after continueg() raises the
        // timer above 1.
        if (myTimer <= 1)
        {
            if (!adShown)
            {
            ADSMAN.showad_withloading(0.5f, 3.4f, 0.2f, 2.1f);
                adShown = true;
            }
        }
        else
        {
            adShown = false;
        }

        if (myTimer <= 0.1f)
        {
           
            gameoverscreen.enabled = true;

            
        }

        // With timeScale 0, deltaTime is 0 and the timer stays at 0. This block therefore repeats
        // every frame, after the highscore has been saved from the first frame's score.
        if (myTimer <= 0)
        {
            if (PlayerPrefs.GetInt("highscore") < pktezahl)
            {
                PlayerPrefs.SetInt("highscore", pktezahl);
            }
          
                Time.timeScale = 0;
                Debug.Log("GAME OVER");
            pktezahl = 0;
            punktex.text = "Score: 0";
            if (!adShown)
            {
                
                adShown = true;
            }
            



        }

        int minutes = (int)myTimer / 60;
        int seconds = (int)myTimer % 60;
        // For example, myTimer 65.37 displays as 01:05:37.
        int fraction = (int)(myTimer * 100) % 100;
        zeit.text = string.Format( "{0:D2}:{1:D2}:{2:D2}", minutes, seconds, fraction);

    }
    public void continueg()
    {
        Time.timeScale = 1;
        // Setting the timer above 1 also clears adShown on the next Update.
        myTimer = 120.0f;


    }

    public void pause()
    {
        Time.timeScale = 0;
        pausescr.enabled = true;
    }

    public void end()
    {

        Application.Quit();

    }
    public void pauseexit()
    {
        Time.timeScale = 1;
        pausescr.enabled = false;
    }

    public void home()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);

    }


}
