/*
 * Main menu that caps the frame rate at 30 and shows the saved highscore. Its button handlers load
 * scene 1 or quit the application.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class menu1 : MonoBehaviour {



    public Text punktex;

    public GameObject bu;

    AsyncOperation async;

    void Awake() {

        Application.targetFrameRate = 30;
    }

    void Start() {
        if (punktex) {
            // A missing key reads as 0, so a first run shows "Highscore: 0".
            punktex.text = "Highscore: " + PlayerPrefs.GetInt("highscore");
        }





    }
    public void play() {

        bu.SetActive(false);

        

        Application.LoadLevel(1);

    }

    public void end() {

        Application.Quit();

    }
    void Update() {
       
     

        if (async != null) {


           
        }




    }

    IEnumerator loadAsync(int levelIndex) {


        async = Application.LoadLevelAsync(levelIndex);
        yield return async;
    }
}
