/*
 * Writes a fixed message to the log once at start.
 */
using UnityEngine;

public class SchweineTest : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Team Schwein!");
    }

    void Update()
    {
        
    }
}
