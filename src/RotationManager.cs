using UnityEngine;

public class RotationManager : MonoBehaviour
{
    public Transform fpscmain;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // LateUpdate is called once per frame
    void LateUpdate()
    {
        // Pitch 90 faces straight down; only the target's yaw is followed.
        transform.rotation = Quaternion.Euler(90, fpscmain.eulerAngles.y, 0);
    }
}
