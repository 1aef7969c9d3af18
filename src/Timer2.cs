/*
 * Counts whole seconds through a coroutine and writes them to a Text label. Awake calls Start, so
 * counting begins at wake; the isRunning guard turns Unity's own later Start call into a no-op.
 * The count is static, so all instances share one value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[DisallowMultipleComponent]
public class Timer2 : MonoBehaviour {

    public Text uiText;

    public static int timeInSeconds;
    private bool isRunning;

    void Awake() {

        if (uiText == null) {
            uiText = GetComponent<Text>();
        }

        Start();
    }

    public void Start() {
        if (!isRunning) {
            isRunning = true;
            timeInSeconds = 0;
            // Starting the coroutine by name lets Stop end it by the same name.
            StartCoroutine("Wait");
        }
    }

    public void Stop() {
        if (isRunning) {
            isRunning = false;
            StopCoroutine("Wait");
        }
    }

    IEnumerator Wait() {

        while (isRunning) {
            // The count rises before the first wait, so the label shows 1 immediately.
            timeInSeconds++;
            ApplyTime();
            yield return new WaitForSeconds(1);
        }
    }

    void ApplyTime() {

        if (uiText == null) {
            return;
        }

        uiText.text = "Time : " + timeInSeconds;
    }
}
