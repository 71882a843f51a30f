using UnityEngine;

public class GyroScopeScript : MonoBehaviour {



// Use this for initialization
void Start () {
        Input.gyro.enabled = true;
    }

    // Update is called once per frame
    void Update () {
        Debug.Log("Rotatin js "+Input.gyro.attitude);
       // Overwrites any other rotation with the raw device attitude each frame.
       transform.rotation = Input.gyro.attitude;
    }
}
