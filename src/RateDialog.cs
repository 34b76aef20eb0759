/*
 * Shows a rate prompt until the player accepts it once; acceptance is stored in PlayerPrefs and
 * hides the dialog in every later Awake.
 */
using UnityEngine;

public class RateDialog : MonoBehaviour
{
    public string packageName;
    // Use this for initialization
    void Awake()
    {
        // The package name is written on every Awake, before the accepted check.
        PlayerPrefs.SetString("packagename", packageName);
        if (PlayerPrefs.GetInt("RateDialog", 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

   public void ClickYes()
    {

        PlayerPrefs.SetInt("RateDialog", 1);
        // The market scheme opens the app's store page.
        Application.OpenURL("market://details?id=" + packageName);
        gameObject.SetActive(false);
        
    }

    public void ClickNo()
    {
        gameObject.SetActive(false);

    }
    void Update()
    {
        
     
    }
}
