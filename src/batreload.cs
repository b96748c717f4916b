/*
 * Moves this object along local z on each physics step until bombmesh.gameended is set, and each
 * frame puts any array object that has passed x = 50 back at a fixed point near x = -22.
 */
using UnityEngine;

public class batreload : MonoBehaviour
{
    public GameObject[] array;

    int index;
    public float startpoint = -20;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        foreach (GameObject i in array)
        {
            
            if (i.transform.position.x >50)
            {
                i.transform.position = new Vector3(-22.0f, 1.583f, -8.4579f);
                index++;
            }
            if (index > 3 ) { 
                index = 0;
            }
        }
    }
     void FixedUpdate()
    {
        if (bombmesh.gameended == false)
        {
            // Distance is scaled per physics step; at the default speed of 18 and a 0.02 s step
            // this is 0.36 units.
            transform.Translate(0,0, newmanager.speed * Time.fixedDeltaTime);
        }
    }
}
