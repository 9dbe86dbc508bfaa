/*
 * Runs a shop and score screen. Start looks up digit displays, animation objects, text meshes and
 * the camera by name, copies the saved tsunami and meteor counts from PlayerPrefs into the
 * attached PlayMaker FSM, and starts a coroutine that hides the Facebook connect button once a
 * session is valid. A purchase subtracts 1500 saved points and raises a saved count. It then plays
 * a tween coroutine, and only after that does it redraw the points and counts from PlayerPrefs.
 * PlayerPrefs is the shared store that every display method reads. Start must run before any
 * display or animation method, because those methods use the fields that Start fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AudioListenerControll : MonoBehaviour {

    /// <summary>
    /// Points digits: index 0 is the ones digit and index 5 the hundred-thousands digit. Start
    /// fills them from the objects "Digit0" to "Digit5".
    /// </summary>
    private CustomFont[] ScoreDigits = new CustomFont[6];
    /// <summary>
    /// Tsunami count digits, with index 0 as the ones digit. Start hides indices 1 to 3, and
    /// SetTsunamiFont turns them on as the count grows.
    /// </summary>
    private CustomFont[] TsunamiDigits = new CustomFont[4];
    /// <summary>
    /// Meteor count digits, laid out like TsunamiDigits and driven by SetMeteorFont.
    /// </summary>
    private CustomFont[] MeteorDigits = new CustomFont[4];
    /// <summary>
    /// Fixed four-digit readout written by UpdateIncreaseAnim. Unlike the other arrays, index 0
    /// here is the leftmost (thousands) digit.
    /// </summary>
    private CustomFont[] AnimDigits = new CustomFont[4];
    /// <summary>
    /// Set in Start to this component, so it is null for any caller that reads it before Start has
    /// run.
    /// </summary>
    public static AudioListenerControll instance;
    public bool SoundsOn = true;

    TextMesh pointsValue;
    TextMesh tsunamisValue;
    TextMesh meteorValue;

    /// <summary>
    /// Main camera, whose audio source TurnListenerOn and TurnListenerOff play and stop.
    /// </summary>
    GameObject MC;
    GameObject TsunamiAnim;
    GameObject MeteorAnim;
    GameObject PointsDAnim;
    GameObject PointsIAnim;

    /// <summary>
    /// Polls every two seconds and ends after the first check that finds a valid session,
    /// deactivating "ConnectFB" if that object is found. If no session ever becomes valid, it keeps
    /// polling for as long as this behaviour runs.
    /// </summary>
    IEnumerator HideButtonIfAlreadyLoggedIn() {
        while (true) {
            yield return new WaitForSeconds(2);
            if (FacebookAndroid.isSessionValid()) {
                Debug.Log("hide button");

                if (GameObject.Find("ConnectFB") != null) {
                    GameObject.Find("ConnectFB").SetActive(false);
                }
                yield break;
            }
        }
    }

    void Start() {
       

        // The plugin is initialised before the polling coroutine starts, so every session check
        // happens after init.
        FacebookAndroid.init(true); 
        StartCoroutine("HideButtonIfAlreadyLoggedIn");
        // When the saved flag equals 1, the "LikeUs" object is moved far away and then
        // deactivated. The null check makes this step do nothing when the object is absent.
        if (PlayerPrefs.GetInt("500FBPoints") == 1 && GameObject.Find("LikeUs") != null) {
            GameObject.Find("LikeUs").transform.position = new Vector3(1000, 1000, 1000);
            GameObject.Find("LikeUs").SetActive(false);
        }
        // One loop fills all three digit arrays, using i < 4 to cover the two four-digit arrays.
        // GameObject.Find only returns active objects, so each named digit must exist and be
        // active at this point, or GetComponent is called on null.
        for (int i = 0; i < 6; i++) {
            ScoreDigits[i] = GameObject.Find("Digit" + i).GetComponent(typeof(CustomFont)) as CustomFont;
            if (i < 4) {
                TsunamiDigits[i] = GameObject.Find("Tsunami" + i).GetComponent(typeof(CustomFont)) as CustomFont;
                MeteorDigits[i] = GameObject.Find("Meteor" + i).GetComponent(typeof(CustomFont)) as CustomFont;
                // Only the ones digit of each counter starts visible, so a count of 7 shows one
                // digit and not "0007".
                if (i != 0) {
                    TsunamiDigits[i].gameObject.SetActive(false);
                    MeteorDigits[i].gameObject.SetActive(false);
                }
            }
        }
        // This lookup yields this same component, assuming only one of its type is on the object.
        instance = this.gameObject.GetComponent(typeof(AudioListenerControll)) as AudioListenerControll;
        for (int i = 0; i < 4; i++) {
            AnimDigits[i] = GameObject.Find("IncreasePoints" + i).GetComponent(typeof(CustomFont)) as CustomFont;
        }

        // These animation objects must also be active when Start runs for Find to see them. The
        // tween coroutines later grow them from and shrink them to zero scale.
        TsunamiAnim = GameObject.Find("IncreaseT");
        MeteorAnim = GameObject.Find("IncreaseM");
        PointsDAnim = GameObject.Find("DecreaseP");
        PointsIAnim = GameObject.Find("IncreaseP");

        tsunamisValue = GameObject.Find("TsunamiCounterTXT").GetComponent(typeof(TextMesh)) as TextMesh;

        meteorValue = GameObject.Find("MeteorCounterTXT").GetComponent(typeof(TextMesh)) as TextMesh;

        pointsValue = GameObject.Find("PointsTXT").GetComponent(typeof(TextMesh)) as TextMesh;

        MC = GameObject.Find("Main Camera");

        // loading points hed in session
        PlayMakerFSM ScoreVariables = this.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        // Copies the saved counts into the FSM's ints so the state machine starts from the stored
        // values. A key that was never saved reads as 0.
        ScoreVariables.FsmVariables.GetFsmInt("TsunamisAmount").Value = PlayerPrefs.GetInt("TsunamisBought");
        ScoreVariables.FsmVariables.GetFsmInt("MeteorsAmount").Value = PlayerPrefs.GetInt("MeteorBought");

        string[] Ports = new string[1];

        Ports[0] = "points";

        // Passes a one-element array holding "points" to the connection coroutine.
        StartCoroutine(IsConnectionToServerOk(Ports));

    }


    /// <summary>
    /// Whites out the three weather buttons before colouring go yellow. Because go may be one of
    /// those three, this order matters: if yellow were applied first, the reset would turn the
    /// chosen button white again.
    /// </summary>
    void SetToYellow (GameObject go) {
        
        GameObject.Find("BSun").renderer.material.color = Color.white;
        GameObject.Find("BSnow").renderer.material.color = Color.white;
        GameObject.Find("BRain").renderer.material.color = Color.white;
        Debug.Log("SetToYellow");

        go.renderer.material.color = Color.yellow;
    }

    void FBShareSCore() {
        Debug.Log("FBShareSCore");
        int Score = 0;
        PlayMakerFSM ScoreVariables = this.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        // The score is the sum of the FSM ints for cars and trams, the same sum SetGatheredPoints
        // adds to the saved total.
        Score = ScoreVariables.FsmVariables.GetFsmInt("AmountCars").Value + ScoreVariables.FsmVariables.GetFsmInt("AmountTrams").Value;
        Debug.Log((FacebookAndroid.getSessionPermissions()).ToString());
        // The explicit Action<string, object> picks the two-parameter overload of
        // completionHandler as the post callback.
        Facebook.instance.postMessage("I've just scored " + Score.ToString() + " playing TrafficVille 3D for iOS. Try to beat that!",
                              new System.Action<string, object>(completionHandler));
    }

    void completionHandler(bool result) {
        Debug.Log("posting score result: " + result);
    }

    /// <summary>
    /// A non-null error is logged as an error; otherwise the result object is handed to
    /// ResultLogger.
    /// </summary>
    void completionHandler(string error, object result) {
        if (error != null) {
            Debug.LogError(error);
        } else {
            ResultLogger.logObject(result);
        }
    }

    void FBConnect() {
        Debug.Log("FBConnect");
        // Requests login with publish permissions, then starts ChangePermissions by name so it
        // runs without blocking this call.
        FacebookAndroid.loginWithPublishPermissions(new string[]{"publish_stream", "publish_actions"});
		StartCoroutine("ChangePermissions");
    }

    /// <summary>
    /// Waits five seconds for the login to settle. Publish permissions with the Everyone audience
    /// are requested only if the session is valid by then; otherwise the coroutine does nothing
    /// more. The last wait only delays the end of the coroutine.
    /// </summary>
    IEnumerator ChangePermissions(){
		yield return new WaitForSeconds(5);
		if(FacebookAndroid.isSessionValid()){
	        FacebookAndroid.reauthorizeWithPublishPermissions(new string[]{"publish_stream"}, FacebookSessionDefaultAudience.Everyone);
		}
        yield return new WaitForSeconds(5);
	}

    IEnumerator IsConnectionToServerOk(string[] IDs) {
        
        // Creates a ping to a fixed address, then the coroutine waits five seconds and ends.
        Ping png = new Ping("203.0.113.10");
        yield return new WaitForSeconds(5);

        
    }

    /// <summary>
    /// The "0000" format pads to four characters, so 75 becomes "0075" and the digits show 0, 0, 7,
    /// 5 from left to right. For an amount of 10000 or more, only the first four characters are
    /// shown, so 12345 displays 1234. A negative amount puts '-' into Convert.ToInt32, which throws
    /// a FormatException.
    /// </summary>
    public void UpdateIncreaseAnim(int amount) {
        string amountST = amount.ToString("0000");

        AnimDigits[0].SetFontMaterial(System.Convert.ToInt32(amountST.Substring(0, 1)));
        AnimDigits[1].SetFontMaterial(System.Convert.ToInt32(amountST.Substring(1, 1)));
        AnimDigits[2].SetFontMaterial(System.Convert.ToInt32(amountST.Substring(2, 1)));
        AnimDigits[3].SetFontMaterial(System.Convert.ToInt32(amountST.Substring(3, 1)));
    }

    /// <summary>
    /// Key 1 plays the tsunami purchase animation and key 2 the points increase animation. Neither
    /// changes any saved value; each only redraws from PlayerPrefs at the end.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown("1")) {
            StartCoroutine("DecreasePointsIncreaseTsunamisAnimation");
        } else if (Input.GetKeyDown("2")) {
            StartCoroutine("IncreasePointsCor");
        }
    }

    void TurnListenerOff() {
        MC.audio.Stop();
    }

    /// <summary>
    /// First places both objects at their start positions and grows them to full size over 0.5 s.
    /// It then moves and shrinks them together over 1 s. The 1.1 s wait lets those tweens finish
    /// before the displays are redrawn.
    /// </summary>
    IEnumerator DecreasePointsIncreaseTsunamisAnimation() {
       

        TsunamiAnim.transform.localPosition = new Vector3(-27.43251f, 4.724375f, 5.623469f);
        PointsDAnim.transform.localPosition = new Vector3(25.7075f, 16.80153f, 6.027911f);

        iTween.ScaleTo(TsunamiAnim, Vector3.one, 0.5f);
        iTween.ScaleTo(PointsDAnim, Vector3.one, 0.5f);

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(TsunamiAnim, new Vector3(-27.43251f, -2.884681f, 5.623469f), 1f);
        iTween.MoveTo(PointsDAnim, new Vector3(25.7075f, 26.14399f, 6.027911f), 1f);

        iTween.ScaleTo(TsunamiAnim, Vector3.zero, 1);
        iTween.ScaleTo(PointsDAnim, Vector3.zero, 1);
        yield return new WaitForSeconds(1.1f);
        // The redraw reads PlayerPrefs only now, so the visible numbers change after the effect
        // has played, not when the purchase is stored.
        SetShopPointsValue();
        SetShopTsunamisValue();

        // Resetting the positions puts the next run at the same start point. Scale stays at zero
        // until that run's ScaleTo grows it again.
        TsunamiAnim.transform.localPosition = new Vector3(-27.43251f, 4.724375f, 5.623469f);
        PointsDAnim.transform.localPosition = new Vector3(25.7075f, 16.80153f, 6.027911f);
    }

    /// <summary>
    /// Same sequence as the tsunami animation, but it uses the meteor object at its own x position
    /// and redraws the meteor count.
    /// </summary>
    IEnumerator DecreasePointsIncreaseMeteorsAnimation() {


        MeteorAnim.transform.localPosition = new Vector3(-7.378738f, 4.724375f, 5.623469f);
        PointsDAnim.transform.localPosition = new Vector3(25.7075f, 16.80153f, 6.027911f);

        iTween.ScaleTo(MeteorAnim, Vector3.one, 0.5f);
        iTween.ScaleTo(PointsDAnim, Vector3.one, 0.5f);

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(MeteorAnim, new Vector3(-7.378738f, -2.884681f, 5.623469f), 1f);
        iTween.MoveTo(PointsDAnim, new Vector3(25.7075f, 26.14399f, 6.027911f), 1f);

        iTween.ScaleTo(MeteorAnim, Vector3.zero, 1);
        iTween.ScaleTo(PointsDAnim, Vector3.zero, 1);
        yield return new WaitForSeconds(1.1f);
        SetShopPointsValue();
        SetShopMeteorValue();

        MeteorAnim.transform.localPosition = new Vector3(-7.378738f, 4.724375f, 5.623469f);
        PointsDAnim.transform.localPosition = new Vector3(25.7075f, 16.80153f, 6.027911f);
    }

    /// <summary>
    /// Public entry point that starts IncreasePointsCor by name, so it can be stopped by name as
    /// well.
    /// </summary>
    public void IncreasePointsAnimation() {
        StartCoroutine("IncreasePointsCor");

    }

    /// <summary>
    /// Single-object version of the purchase animation that redraws only the points display.
    /// </summary>
    IEnumerator IncreasePointsCor() {


        PointsIAnim.transform.localPosition = new Vector3(25.7075f, 16.80153f, 6.027911f);


        iTween.ScaleTo(PointsIAnim, Vector3.one, 0.5f);


        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(PointsIAnim, new Vector3(25.7075f, 26.14399f, 6.027911f), 1f);

        iTween.ScaleTo(PointsIAnim, Vector3.zero, 1);

        yield return new WaitForSeconds(1.1f);
        SetShopPointsValue();

        PointsIAnim.transform.localPosition = new Vector3(25.7075f, 16.80153f, 6.027911f);
    }

    /// <summary>
    /// The price is 1500, and an exact balance is accepted. For example, 2000 points leaves 500 and
    /// the stored tsunami count goes up by one. The spawned coin is destroyed after one second, and
    /// the FSM int is updated to match the new stored count.
    /// </summary>
    void BuyTsunami() {
        if (PlayerPrefs.GetInt("GatheredPoints") >= 1500) {

            GameObject coin = Instantiate(Resources.Load("Coin")) as GameObject;
            Destroy(coin, 1);
            int tsus = PlayerPrefs.GetInt("TsunamisBought");
            PlayerPrefs.SetInt("TsunamisBought", tsus + 1);
            PlayMakerFSM ScoreVariables = this.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
            ScoreVariables.FsmVariables.GetFsmInt("TsunamisAmount").Value = PlayerPrefs.GetInt("TsunamisBought");
            int PointsBefore = PlayerPrefs.GetInt("GatheredPoints");
            PointsBefore -= 1500;
            PlayerPrefs.SetInt("GatheredPoints", PointsBefore);
            // The animation redraws the displays from PlayerPrefs after its delay, so the values
            // just written are the ones shown.
            StartCoroutine("DecreasePointsIncreaseTsunamisAnimation");
        } else {
            EtceteraAndroid.showAlert("Not enough Points", "You need 1500 Points to get the Tsunami. Earn points by playing!", "OK");
        }
    }

    /// <summary>
    /// Same flow as BuyTsunami, except it updates "MeteorBought" and the FSM's "MeteorsAmount".
    /// </summary>
    void BuyMeteor() {
        if (PlayerPrefs.GetInt("GatheredPoints") >= 1500) {

            GameObject coin = Instantiate(Resources.Load("Coin")) as GameObject;
            Destroy(coin, 1);


            int tsus = PlayerPrefs.GetInt("MeteorBought");
            PlayerPrefs.SetInt("MeteorBought", tsus + 1);
            PlayMakerFSM ScoreVariables = this.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
            ScoreVariables.FsmVariables.GetFsmInt("MeteorsAmount").Value = PlayerPrefs.GetInt("MeteorBought");
            int PointsBefore = PlayerPrefs.GetInt("GatheredPoints");
            PointsBefore -= 1500;
            PlayerPrefs.SetInt("GatheredPoints", PointsBefore);

            StartCoroutine("DecreasePointsIncreaseMeteorsAnimation");
        } else {
            EtceteraAndroid.showAlert("Not enough Points", "You need 1500 Points to get the Meteor Shower. Earn points by playing!", "OK");
        }
    }

    /// <summary>
    /// Writes digits right to left with index 0 as the ones digit. For example, 47 sets digit 0 to
    /// 7, then turns on digit 1 and sets it to 4. Any value longer than four characters shows 9999.
    /// A negative value would pass '-' to Convert.ToInt32 and throw, but SetShopTsunamisValue
    /// clamps the count to at least 0 before calling this.
    /// </summary>
    void SetTsunamiFont(int points) {
        string pointsST = points.ToString();

        // A one-digit value sets only the ones digit; the higher digits keep whatever visibility
        // and glyph they had before.
        if (pointsST.Length == 1) {
            TsunamiDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST));
        } else if (pointsST.Length == 2) {
            TsunamiDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            TsunamiDigits[1].gameObject.SetActive(true);
            TsunamiDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 3) {
            TsunamiDigits[1].gameObject.SetActive(true);
            TsunamiDigits[2].gameObject.SetActive(true);
            TsunamiDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            TsunamiDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            TsunamiDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 4) {
            TsunamiDigits[1].gameObject.SetActive(true);
            TsunamiDigits[2].gameObject.SetActive(true);
            TsunamiDigits[3].gameObject.SetActive(true);
            TsunamiDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            TsunamiDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            TsunamiDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            TsunamiDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else {
            // Caps the display at four nines, so 12345 shows 9999.
            pointsST = "9999";
            TsunamiDigits[1].gameObject.SetActive(true);
            TsunamiDigits[2].gameObject.SetActive(true);
            TsunamiDigits[3].gameObject.SetActive(true);
            TsunamiDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            TsunamiDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            TsunamiDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            TsunamiDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        }
    }

    /// <summary>
    /// Mirror of SetTsunamiFont for the meteor digits, with the same right-to-left order and the
    /// same 9999 cap.
    /// </summary>
    void SetMeteorFont(int points) {
        string pointsST = points.ToString();

        if (pointsST.Length == 1) {
            MeteorDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST));
        } else if (pointsST.Length == 2) {
            MeteorDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            MeteorDigits[1].gameObject.SetActive(true);
            MeteorDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 3) {
            MeteorDigits[1].gameObject.SetActive(true);
            MeteorDigits[2].gameObject.SetActive(true);
            MeteorDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            MeteorDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            MeteorDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 4) {
            MeteorDigits[1].gameObject.SetActive(true);
            MeteorDigits[2].gameObject.SetActive(true);
            MeteorDigits[3].gameObject.SetActive(true);
            MeteorDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            MeteorDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            MeteorDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            MeteorDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else {
            pointsST = "9999";
            MeteorDigits[1].gameObject.SetActive(true);
            MeteorDigits[2].gameObject.SetActive(true);
            MeteorDigits[3].gameObject.SetActive(true);
            MeteorDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            MeteorDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            MeteorDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            MeteorDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        }
    }

    void SetShopTsunamisValue() {
        // A negative saved count is reset to 0 and saved, so the font method and the text never
        // see a minus sign.
        if (PlayerPrefs.GetInt("TsunamisBought") < 0) {
            PlayerPrefs.SetInt("TsunamisBought", 0);
        }

        SetTsunamiFont( PlayerPrefs.GetInt("TsunamisBought"));
        // The text shows the count followed by "x", so 3 shows as "3x".
        tsunamisValue.text = PlayerPrefs.GetInt("TsunamisBought").ToString() + "x";
    }

    void SetShopMeteorValue() {
        if (PlayerPrefs.GetInt("MeteorBought") < 0) {
            PlayerPrefs.SetInt("MeteorBought", 0);
        }

        SetMeteorFont( PlayerPrefs.GetInt("MeteorBought"));
        // Same "count plus x" text for meteors, read after the clamp above.
        meteorValue.text = PlayerPrefs.GetInt("MeteorBought").ToString() + "x";
    }

    /// <summary>
    /// Every digit is first set to 0, so a shorter number shows leading zeros. For example, 42
    /// shows 000042, with digit 0 set to 2 and digit 1 set to 4. More than six characters shows
    /// 999999. A negative value puts '-' into Convert.ToInt32, which throws a FormatException.
    /// </summary>
    public void SetScoreFont(int points) {
        string pointsST = points.ToString();

        ScoreDigits[0].SetFontMaterial(0);
        ScoreDigits[1].SetFontMaterial(0);
        ScoreDigits[2].SetFontMaterial(0);
        ScoreDigits[3].SetFontMaterial(0);
        ScoreDigits[4].SetFontMaterial(0);
        ScoreDigits[5].SetFontMaterial(0);
        if (pointsST.Length == 1) {
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST));
        } else if (pointsST.Length == 2) {
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            ScoreDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 3) {
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            ScoreDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            ScoreDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 4) {
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            ScoreDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            ScoreDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            ScoreDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 5) {
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(4, 1)));
            ScoreDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            ScoreDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            ScoreDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            ScoreDigits[4].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else if (pointsST.Length == 6) {
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(5, 1)));
            ScoreDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(4, 1)));
            ScoreDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            ScoreDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            ScoreDigits[4].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            ScoreDigits[5].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        } else {
            pointsST = "999999";
            ScoreDigits[0].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(5, 1)));
            ScoreDigits[1].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(4, 1)));
            ScoreDigits[2].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(3, 1)));
            ScoreDigits[3].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(2, 1)));
            ScoreDigits[4].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(1, 1)));
            ScoreDigits[5].SetFontMaterial(System.Convert.ToInt32(pointsST.Substring(0, 1)));
        }

    }

    /// <summary>
    /// Reads the saved points, draws them with the digit sprites, and pads the text mesh to six
    /// characters.
    /// </summary>
    void SetShopPointsValue() {
        int points = PlayerPrefs.GetInt("GatheredPoints");

        SetScoreFont(points);
        // Each branch adds enough zeros to reach six characters: 42 becomes "000042" and 1500
        // becomes "001500". Values of 100000 or more are written unpadded, so above 999999 the
        // text shows the full number while the digit sprites show 999999.
        if (points < 10) {
            pointsValue.text = "00000" + points;
        } else if (points < 100) {
            pointsValue.text = "0000" + points;
        } else if (points < 1000) {
            pointsValue.text = "000" + points;
        } else if (points < 10000) {
            pointsValue.text = "00" + points;
        } else if (points < 100000) {
            pointsValue.text = "0" + points;
        } else {
            pointsValue.text = "" + points;
        }
    }

    void SetGatheredPoints() {
        int Score = 0;
        // Adds this round's cars plus trams from the FSM to the saved total. Each call adds again,
        // so two calls for the same round count it twice.
        int PointsBefore = PlayerPrefs.GetInt("GatheredPoints");
        PlayMakerFSM ScoreVariables = this.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        Score = ScoreVariables.FsmVariables.GetFsmInt("AmountCars").Value + ScoreVariables.FsmVariables.GetFsmInt("AmountTrams").Value;
        Debug.Log("SetGatheredPoints " + Score);
        PlayerPrefs.SetInt("GatheredPoints", PointsBefore + Score);

    }

    void CheckSoundOption() {

        PlayMakerFSM soundOptions = this.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;

        // A stored value of 0, or no key at all, sends "donothing" to the FSM on this object; any
        // other value sends "passTurnSoundOff".
        if (PlayerPrefs.GetInt("TrSoundOff") == 0) {

            soundOptions.Fsm.Event("donothing");
        } else {

            soundOptions.Fsm.Event("passTurnSoundOff");
        }
    }

    void RestartSemaphors() {
        // Sends "isTrue" to the FSM on each of six light objects. Each one must be active and
        // carry a PlayMakerFSM, or the call fails on null. Calling .gameObject on a GameObject
        // returns that same object.
        PlayMakerFSM sem1 = GameObject.Find("lightDown").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        sem1.Fsm.Event("isTrue");

        PlayMakerFSM sem2 = GameObject.Find("lightLeft").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        sem2.Fsm.Event("isTrue");

        PlayMakerFSM sem3 = GameObject.Find("lightRight").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        sem3.Fsm.Event("isTrue");

        PlayMakerFSM sem4 = GameObject.Find("lightTrainDown").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        sem4.Fsm.Event("isTrue");

        PlayMakerFSM sem5 = GameObject.Find("lightTrainUp").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        sem5.Fsm.Event("isTrue");

        PlayMakerFSM sem6 = GameObject.Find("lightUp").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
        sem6.Fsm.Event("isTrue");
    }

    void TurnListenerOn() {
        // Resumes the main camera's audio source; MC is set in Start.
        MC.audio.Play();
    }


}
