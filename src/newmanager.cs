/*
 * Runs a round. For each 0.7 s of counted time it picks one of 30 pooled objects at random and
 * sends it again from x = -28. Each time isBroken is raised it adds a point and a combo step, and
 * once the game ends it hides every pooled object. count gates both the spawn timer and scoring:
 * ButtonStart and SendNewObject set it, and bombmesh and vazo1 clear it. isBroken is a one-shot
 * signal from vazo1 that is turned back off once it has been scored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class newmanager : MonoBehaviour
{
    public Animator startbut;
    /// <summary>
    /// Needs at least 30 entries, because Update and SecondisBigger index 0 through 29.
    /// </summary>
    public GameObject[] array;
    Vector3 pos = new Vector3(-28,4,10);
    /// <summary>
    /// Shared speed in world units per second, read by every moving object.
    /// </summary>
    public static float speed = 18;
    float second;
    float posZ = 10;

    int index;
    public static bool count;
    public static bool isBroken;
    public Animator scoreanim;
    public Text scoretext;
    public static int score = 0;
    int combo;
    public Text combotxt;
    bool countForcomb;
    float countnumberforcombo;
    public Button but;
    int countend;
    public Animator cam;
    public static bool isGameplaying;

    // Start is called before the first frame update
    void Start()
    {
       
        isGameplaying = true;
        
        
        count = false;
        countend = 0;
        DontShowUIStop(scoretext, combotxt);
        combo = 0;
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // While the game is over or stopped, all pooled objects are hidden again every frame.
        if (bombmesh.gameended || !isGameplaying)
        {
            for (int i = 0; i < 30; i++)
            {
                SetactivefalseAll(array[i]);
                cam.SetTrigger("swing");
            }
               
        }
        

        if (countForcomb)
        {
            combotxt.text = "x" + combo.ToString() + "     Combo";
            countnumberforcombo += Time.deltaTime;
        }else
        {
            combotxt.text = " ";
        }
        // A combo lasts 3 s. For example, a break at t = 0 gives combo 1, and if isBroken is not
        // set when the timer passes 3 the combo drops to 0 and the label goes blank on the next
        // frame.
        if (countnumberforcombo > 3 && !isBroken)
        {
            countForcomb = false;
            countnumberforcombo = 0;
            combo = 0;
        }else if(countnumberforcombo > 3 && isBroken)
        {
            countForcomb = true;
            combo++;
        }
        if (count && !bombmesh.gameended)
        {
            second += Time.deltaTime;
        }

      
        // At 60 fps about 43 frames (0.717 s) go by before a spawn, and any time past 0.7 s is
        // dropped when the timer resets.
        if (second > 0.7f)
        {
            SecondisBigger();
            second = 0;
        }

        if (count && !bombmesh.gameended && isBroken)
        {
            scoreanim.SetTrigger("scoreanim");
            score += 1;
            combo += 1;
            countForcomb = true;
            // This turns true into false, so each break is scored only once.
            isBroken = !isBroken;
            scoretext.text = score.ToString();
        }
        
        
        
    }
    void SendNewObject(GameObject obj, Vector3 pos1)
    {
        // Launching any object also starts counting.
        count = true;
        obj.SetActive(true);
        obj.transform.position = pos1;
    }

    void DontShowUIStop(Text tex1,Text tex2)
    {
        tex1.enabled = false;
        tex2.enabled = false;
        
        
    }

    void ShowUIStartGame(Text tex1, Text tex2,Button but1)
    {
        
            tex1.enabled = true;
            tex2.enabled = true;
            but1.gameObject.SetActive(false);
            but1.interactable = false;
        
    }

    public void ButtonStart()
    {
        isGameplaying = true;
        
        
        count = true;
        ShowUIStartGame(scoretext, combotxt,but);

        startbut.SetTrigger("play");

       
        

    }

    public void EndStart()
    {
        
        SceneManager.LoadScene(1);
       
    }
    void SetactivefalseAll(GameObject obj)
    {
        obj.SetActive(false);
    }
    void SecondisBigger()
    {
        // The integer overload of Random.Range excludes its upper bound, so this gives 0 to 29.
        index =  Random.Range(0, 30);


        // An object is reused only once it has passed x = 18 or is inactive; otherwise a new index
        // is drawn and nothing spawns on this tick.
        if (array[index].transform.position.x > 18 || array[index].activeInHierarchy == false) { 
            if (index == 6)
            {
            SendNewObject(array[index], new Vector3(-28, 6.86f, posZ));
            }
            else if(index == 4)
            {
                // Index 4 is the only object launched at z = 13, and the others use posZ.
                SendNewObject(array[index], new Vector3(-28, 1.6f, 13));
            }
            else if(index == 11 || index == 19)
            {
                SendNewObject(array[index], new Vector3(-28, 5.2f, posZ));
            }
            else if(index == 1 || index == 5 || index == 3)
            {
                SendNewObject(array[index], new Vector3(-28, 2.44f, posZ));
            }else if(index == 2)
            {
                SendNewObject(array[index], new Vector3(-28, 3.87f, posZ));

            } else if(index == 16)
            {
                SendNewObject(array[index], new Vector3(-28, 3.4f, posZ));
            }
            else if(index == 18)
            {
                SendNewObject(array[index], new Vector3(-28, 3.7f, posZ));
            }

            else
            {
                // Every other index starts at pos, (-28, 4, 10).
                SendNewObject(array[index], pos);
            }

            
        }else
        {
            index = Random.Range(0, 30);
        }
    }

    /// <summary>
    /// Does what ButtonStart does and also clears bombmesh.gameended so the round can continue.
    /// </summary>
    void VideoRewarded()
    {
        count = true;
        ShowUIStartGame(scoretext, combotxt, but);

        startbut.SetTrigger("play");

        bombmesh.gameended = false;
    }

    public void gotoshop()
    {
        SceneManager.LoadScene(0);

    }
}
