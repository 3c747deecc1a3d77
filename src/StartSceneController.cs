/*
 * Runs a start screen: one coroutine waits five seconds and then loads the main2d scene, while
 * another writes a counter into progressText once per second. The controller fields are only held
 * as Inspector references and are not used by this code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartSceneController : MonoBehaviour {
    public IAPController iapController;
    public ADSController adsController;
    public TSAppEventTrackerController appEventTrackerController;
    public TSNotification notification;
    public Text progressText;
    // Use this for initialization
    void Start() {
        // Both coroutines run side by side, so the counter is near 5 when the load is requested.
        // Loading a scene normally ends this object's coroutines unless the object is kept across
        // loads.
        StartCoroutine(StartInit());
        StartCoroutine(StartCountDown());
    }

    IEnumerator StartInit() {
        yield return new WaitForSeconds(5);
        UnityEngine.SceneManagement.SceneManager.LoadScene("main2d");
        // This log runs right after the load request, because LoadScene completes on the next
        // frame.
        Debug.Log("Loading complete");
    }

    IEnumerator StartCountDown() {
        // The counter shows 1 at once and then steps every second; later values appear only if
        // this object outlives the scene change.
        progressText.text = "1";
        yield return new WaitForSeconds(1);
        progressText.text = "2";
        yield return new WaitForSeconds(1);
        progressText.text = "3";
        yield return new WaitForSeconds(1);
        progressText.text = "4";
        yield return new WaitForSeconds(1);
        progressText.text = "5";
        yield return new WaitForSeconds(1);
        progressText.text = "5";
        yield return new WaitForSeconds(1);
        progressText.text = "6";
        yield return new WaitForSeconds(1);
        progressText.text = "7";
        yield return new WaitForSeconds(1);
        progressText.text = "8";
        yield return new WaitForSeconds(1);
        progressText.text = "9";
        yield return new WaitForSeconds(1);
        progressText.text = "10";
        yield return new WaitForSeconds(1);
        progressText.text = "11";
        yield return new WaitForSeconds(1);
        progressText.text = "12";
        yield return new WaitForSeconds(1);
        progressText.text = "13";
    }

    // Update is called once per frame
    void Update() {

    }
}
