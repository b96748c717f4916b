using UnityEngine;

public class cubened : MonoBehaviour
{
    public static bool capsuleTouching;
    // Start is called before the first frame update
    void Start()
    {
        capsuleTouching = false;   
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "vazo")
        {
            capsuleTouching = true;
        }
    }


    void OnTriggerExit(Collider col)
    {
        // Clears on any collider leaving, even one without the "vazo" tag.
        capsuleTouching = false;
    }
}
