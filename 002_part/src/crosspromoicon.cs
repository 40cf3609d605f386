/*
 * Loads a cross-promotion icon into this object's RawImage and turns the object into a button that
 * opens the promoted link. An instance with starticonload fetches a semicolon-separated list,
 * picks one random link/icon pair, stores the links in PlayerPrefs and keeps the downloaded
 * texture on a persistent object named _tmp.crosspromoimgALTEVIA. Other instances reuse that
 * object at once if it exists, or poll for it once a second up to ten times. A failed request
 * destroys this object, and so does a cache object that is still missing on the last poll.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class crosspromoicon : MonoBehaviour {

	public bool starticonload;
	public bool bgtransparent;

	IEnumerator Start () {
		if (bgtransparent  == true) {
			// Hidden until a texture arrives; each success path turns it back on.
			GetComponent<RawImage>().enabled = false;
		}
		if (GameObject.Find("_tmp.crosspromoimgALTEVIA") == null){
			if (starticonload == true) {
				WWW www = new WWW("http://crosspromo.example/android/icondata/");
				yield return www;
				if (String.IsNullOrEmpty(www.error) && !www.text.Equals(string.Empty)) {
					string[] iconurlsplit = www.text.Split(';');
					// Entry 0 is the more-games link, followed by link/icon pairs: 5 entries give
					// (5-1)/2 = 2 games, at indices 1-2 and 3-4.
					int gamecount = (iconurlsplit.Length - 1) / 2;
					int game = UnityEngine.Random.Range(0, gamecount);
					// Read back later by OpenPromoUrl, while entry 0 is read by moregames.
					PlayerPrefs.SetString("crosspromourlALTEVIA", iconurlsplit[1+game*2]);
					PlayerPrefs.SetString("crosspromourlALTEVIAmoregames", iconurlsplit[0]);
					string iconurlfin = iconurlsplit[1+game*2+1];
					WWW spielicon = new WWW(iconurlfin);
					yield return spielicon;
					if (String.IsNullOrEmpty(spielicon.error)) {
						GameObject tmppicobj = new GameObject("_tmp.crosspromoimgALTEVIA");
						tmppicobj.AddComponent<RawImage>().texture = spielicon.texture;
						DontDestroyOnLoad(tmppicobj);
						if(GetComponent<RawImage>().enabled == false) {
							GetComponent<RawImage>().enabled = true;
						}
						GetComponent<RawImage>().texture = spielicon.texture;
						transform.gameObject.AddComponent<Button>().onClick.AddListener(OpenPromoUrl);
	            	} else {
	            		Destroy(gameObject);
	            	}
				} else {
					Destroy(gameObject);
				}
			} else {
				// Setting zaehler to retrytime ends the loop after this pass. The object is
				// destroyed only if the cache object is still absent on the tenth poll.
				int retrytime = 10;
				int zaehler = 0;
				while(zaehler < retrytime) {
					yield return new WaitForSeconds(1);
					if(GameObject.Find("_tmp.crosspromoimgALTEVIA") != null){
						if (GameObject.Find("_tmp.crosspromoimgALTEVIA").GetComponent<RawImage>().texture) {
							zaehler = retrytime;
							if(GetComponent<RawImage>().enabled == false) {
								GetComponent<RawImage>().enabled = true;
							}
							GetComponent<RawImage>().texture = GameObject.Find("_tmp.crosspromoimgALTEVIA").GetComponent<RawImage>().texture;
							transform.gameObject.AddComponent<Button>().onClick.AddListener(OpenPromoUrl);
						}
					}else{
						if(zaehler >= (retrytime-1)) {
							Destroy(gameObject);
						}
					}	
					zaehler++;
				}
			}
		}else{
			if (GetComponent<RawImage>().enabled == false) {
				GetComponent<RawImage>().enabled = true;
			}
			GetComponent<RawImage>().texture = GameObject.Find("_tmp.crosspromoimgALTEVIA").GetComponent<RawImage>().texture;
			transform.gameObject.AddComponent<Button>().onClick.AddListener(OpenPromoUrl);
		}
	}
	public void OpenPromoUrl (){
		Application.OpenURL(PlayerPrefs.GetString("crosspromourlALTEVIA"));
	}
	public void moregames (){
		Application.OpenURL(PlayerPrefs.GetString("crosspromourlALTEVIAmoregames"));
	}
	public void subscribe() {
		Application.OpenURL("https://www.youtube.com/user/altevia?sub_confirmation=1");
	}
	public void OpenLikePage () {
		Application.OpenURL("https://www.facebook.com/altevia/");
	}
	public void Main () {
	
	}
}
