/*
 * Passes the given URL string straight to Application.OpenURL.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour
{
    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
