using UnityEngine;

/// <summary>
/// Has no behaviour; every Unity message here has an empty body.
/// </summary>
public class Airplane_Visuals : MonoBehaviour
{
    private void OnValidate()
    {

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
