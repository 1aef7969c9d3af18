/*
 * Blinks the main camera's background to FlashColor twice, each phase lasting FlashDuration, then
 * restores the color captured at Start.
 */
using UnityEngine;
using System.Collections;
 
public class ScreenFlash : MonoBehaviour {
    Color originalColor;
    public float FlashDuration = 0.05f;
    public Color FlashColor = Color.white;
    
    // Use this for initialization
    void Start () {
        this.originalColor = Camera.main.backgroundColor;
    }
    
    public void Flash() {
        // Stopping any running flash first makes a repeat call restart the sequence. It still ends
        // on originalColor because that color is read once at Start, not for each flash.
        StopAllCoroutines();
        StartCoroutine(DoFlash());      
    }

    IEnumerator DoFlash() {
        Camera.main.backgroundColor = FlashColor;
        yield return new WaitForSeconds(FlashDuration);
        Camera.main.backgroundColor = originalColor;
        yield return new WaitForSeconds(FlashDuration);
        Camera.main.backgroundColor = FlashColor;
        yield return new WaitForSeconds(FlashDuration);
        Camera.main.backgroundColor = originalColor;
    }
}
