/*
 * A breakable vase that moves along x while newmanager.count is set and hides itself as soon as
 * the round stops or ends, which returns it to newmanager's pool. A "bat" hit counts as a break
 * only while cubened.capsuleTouching holds: it spawns the broken prefab for 3 s, raises
 * newmanager.isBroken for scoring and hides the vase. A "cube"-tagged collider ends the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class vazo1 : MonoBehaviour
{
    public GameObject vazo1pref;
    
    GameObject vazo1prefdelete;
    public static bool batisTouching;

    string sphere;
   

    // Start is called before the first frame update
    void Start()
    {
        batisTouching = false;
        sphere = GameObject.FindGameObjectsWithTag("vazosphere").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Newmanager makes the vase active again when it relaunches it, so turning it off here is
        // how it leaves the field.
        if (bombmesh.gameended || !newmanager.count)
        {
            this.gameObject.SetActive(false);
        }
        
    }

    void FixedUpdate()
    {
        if (newmanager.count)
        {
            transform.Translate(newmanager.speed * Time.fixedDeltaTime, 0, 0);
        }
        
        
    }


    void OnTriggerEnter(Collider col)
    {

        // A break is ignored after the game has ended.
        if (col.gameObject.tag == "bat" && !bombmesh.gameended && cubened.capsuleTouching)
        {

            vazo1prefdelete = Instantiate(vazo1pref, transform.position, Quaternion.identity);

            newmanager.isBroken = true;

            this.gameObject.SetActive(false);
            
            batisTouching = true;
            
            Destroy(vazo1prefdelete, 3f);
        }
        // This check is separate from the bat check, so both can act on the same contact.
        if (col.gameObject.tag == "cube"){
        bombmesh.gameended = true;
        newmanager.count = false;
        
       
        }
    }

    
   

}
