/*
 * Turns a time in seconds into a zero-padded minutes:seconds string, dropping the fraction of a
 * second.
 */
using UnityEngine;

public class FormatSecondsScript : MonoBehaviour
{

    public string FormatSeconds(float elapsed)
    {
        int totalHundredths = (int)(elapsed * 100.0f);
        int minutes = totalHundredths / 6000;
        // Example: 125.678 becomes 12567 hundredths, giving 2 minutes and 5 seconds, so "02:05".
        int seconds = (totalHundredths % 6000) / 100;
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
