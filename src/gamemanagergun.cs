/*
 * Drives the weapon selection screen: the left and right buttons step a static index, and Update
 * turns that index into which labels and buttons show and where this object eases to. Index 0
 * shows the katana at x = 0 and always allows start. Index 1 shows the baseball at x = 54 and
 * shows the start button only once Admanager.AdisWatched is true. The index is static, so it is
 * still set after the scene changes and is what Gamemanager.Start reads to choose the weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gamemanagergun : MonoBehaviour
{
    public Vector3 touchPos;
    public Transform target;
    public static bool isContunion;
    public static bool isGamestarted;
    public Text katana1;
    public Button but1;
    public Button startbut;
    public Text free,baseball1;
    public Text getweapon;
    Vector3 deltaSwipe;
    bool katana;
    /// <summary>
    /// Kept between 0 and 1 by Update after each button press; static so the play scene can read
    /// it.
    /// </summary>
    public static int index = 0;

    // Start is called before the first frame update
    void Start()
    {
        isContunion = true;
        isGamestarted = true;

    }

    // Update is called once per frame
    void Update()
    {
        if(index==1)
        {
            if(Admanager.AdisWatched)
            {
                startbut.gameObject.SetActive(true);
                getweapon.gameObject.SetActive(false);


            }
            else
            {
                startbut.gameObject.SetActive(false);
                getweapon.gameObject.SetActive(true);



            }

            // Lerp with 4 × deltaTime covers a fixed share of the remaining gap each frame, about
            // 6.7% at 60 fps, so the object slows as it nears x = 54.
            this.gameObject.transform.position = Vector3.Lerp(transform.position, 
                new Vector3(54f, 2f, -44f), 4f * Time.deltaTime);

            katana = false;

        }
        if(index == 0)
        {
            startbut.gameObject.SetActive(true);
            getweapon.gameObject.SetActive(false);


            this.gameObject.transform.position = Vector3.Lerp(transform.position,
               new Vector3(0f, 2f, -44f), 4f * Time.deltaTime);

            katana = true;

        }
        // Clamping comes after the checks above, so pressing right at 1 gives 2: that frame
        // neither block runs and katana keeps its old value, then index returns to 1.
        if(index < 1)
        {
            index = 0;
        }
        if (index > 0)
        {
            index = 1;
        }

        if(katana)
        {
            katana1.gameObject.SetActive(true);
            baseball1.gameObject.SetActive(false);
            free.gameObject.SetActive(false);

            but1.gameObject.SetActive(false);



        }
        else
        {
            katana1.gameObject.SetActive(false);
            baseball1.gameObject.SetActive(true);
            free.gameObject.SetActive(true);

            but1.gameObject.SetActive(true);



        }








    }







    public void GotofirstScene()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }





    public void gotoleft()
    {
        
        // No bound here; Update clamps the result on its next run.
        index--;
    }
    public void gotoright()
    {
        
        index++;
    }

}
