/*
 * Runs the melee swing in play: Start shows the weapon chosen on the selection screen, and Update
 * starts a round when A is held, triggers a random strike animation on each left click, and ends
 * the round when this object drops below y = 1. State is shared through static flags on bombmesh,
 * newmanager and vazo1, which other scripts also read or set. A swing clears vazo1.batisTouching,
 * and that cleared flag is what lets the fall check run.
 */
using UnityEngine;

public class Gamemanager : MonoBehaviour
{
    public Animator anim;
    int num;
    public AudioSource swish;
    /// <summary>
    /// Exclusive upper bound for the random strike pick, so it also sets how many strike variants
    /// can be chosen.
    /// </summary>
    int determinenum;
    bool katanasec;
    public GameObject katana,baseball;

    void Start()
    {
        determinenum = 2;
        katanasec = true;

        // The static index set on the selection screen picks the weapon; any other value leaves
        // both objects as they are in the scene.
        if(gamemanagergun.index == 0)
        {
            katana.gameObject.SetActive(true);
            baseball.gameObject.SetActive(false);

        }
        else if(gamemanagergun.index == 1)
        {
            baseball.gameObject.SetActive(true);
            katana.gameObject.SetActive(false);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Held A re-arms every frame; stale triggers are reset so a queued strike or end animation
        // does not fire when the new round starts.
        if (Input.GetKey(KeyCode.A))
        {
            bombmesh.adswatch = true;
            bombmesh.gameended = false;
            anim.ResetTrigger("strike");
            anim.ResetTrigger("end");
            newmanager.isGameplaying = true;
            anim.ResetTrigger("strike2");
            newmanager.count = true;


        }
        if(newmanager.count == true)
        {
            if (bombmesh.gameended == false)
            {
                if (newmanager.isGameplaying == true)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        // Integer Random.Range excludes its maximum, so with determinenum 2 the
                        // result is 0 or 1, and the default case is never reached.
                        int a = Random.Range(0, determinenum);

                        swish.Play();
                        // Clearing this flag arms the fall check below until something sets it
                        // back.
                        vazo1.batisTouching = false;
                        switch (a)
                        {
                            case 0:
                                anim.SetTrigger("strike");
                                break;
                            case 1:
                                anim.SetTrigger("strike2");
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        if(vazo1.batisTouching == false)
        {

            // A round ends only after a swing, and only once this object falls below 1 on y.
            if (this.gameObject.transform.position.y < 1f)
            {
                bombmesh.gameended = true;
                newmanager.count = false;
                // The flag is known to be false here, so flipping it sets it to true and stops the
                // end block from repeating on later frames.
                vazo1.batisTouching = !vazo1.batisTouching;


            }
        }
    }
}
