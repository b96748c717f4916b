/*
 * Raises the static kasaisTouching flag when a "bat"-tagged collider hits this object; Start
 * resets it and nothing here clears it.
 */
using UnityEngine;

public class kasa : MonoBehaviour
{
    public static bool kasaisTouching;

    void Start()
    { 
        kasaisTouching = false;
    }
   
    void Update()
    {

    }
    void OnCollisionEnter(Collision coll)
    {
        
        if(coll.collider.tag == ("bat"))
        {
            kasaisTouching = true;
        }
    }
}
