/*
 * Opens a social share page for the best score, with the service chosen by the object's name and
 * the score read from PlayerPrefs.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{
    private string ApplicationLink = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
    private string Description = "Build the highest skyscraper and see what'll be waiting on other planets.";
    private string ImageUrl = "https://images.example/icon.png";
 
    void OnMouseDown()
    {
        // GetInt returns 0 when no Record has been saved; for example, a record of 42 gives the
        // title ending "My best score 42!".
        string title = "Build Tower | My best score " + PlayerPrefs.GetInt("Record").ToString() + "!";

        // Compose The Link
        if (name == "vk")
        {
            // Title and description are escaped, as they hold spaces and "|".
            Application.OpenURL("http://m.vk.com/share.php?url=" + ApplicationLink
                + "&title=" + System.Uri.EscapeDataString(title)
                + "&description=" + System.Uri.EscapeDataString(Description)
                + "&image=" + ImageUrl);
            
        }
        else if (name == "twitter")
        {
            // Only the text is escaped here, and an object with any other name opens nothing.
            Application.OpenURL("http://twitter.com/share?url=" + ApplicationLink
                + "&text=" + System.Uri.EscapeDataString(title));
        }
        else if (name == "facebook")
        {
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + ApplicationLink
                + "&picture=" + ImageUrl);
        }
    }
}
