/*
 * A bomb that drifts along x at newmanager.speed; when a "bat" collider enters it, it spawns an
 * explosion, ends the game and hides itself. While gameended is set it saves any new high score to
 * PlayerPrefs, and its animator triggers take the continue-after-ad path when adswatch is set and
 * the final end path otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class bombmesh : MonoBehaviour
{
    public Text highscore;

    public static bool gameended;
    public static bool adswatch;
    int adsnum;
    public GameObject bombpref;
    public Animator gameoveranim;
    

    // Start is called before the first frame update
    void Start()
    {
        
        // Static flags outlive a scene load, so each new scene resets them here.
        adswatch = false;
        highscore.text = PlayerPrefs.GetInt("HighScore").ToString();
        adsnum = 0;
        gameended = false;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate( newmanager.speed *Time.deltaTime, 0, 0);
        if (gameended)
        {
            newmanager.count = false;

            // A missing key reads as 0, so the first score above 0 is saved.
            if(newmanager.score > PlayerPrefs.GetInt("HighScore", 0))
            {
                PlayerPrefs.SetInt("HighScore", newmanager.score);
                PlayerPrefs.Save();
            }
            highscore.text = PlayerPrefs.GetInt("HighScore").ToString();
        }
        if (adswatch)
        {
            // After an ad, the game-over animator gets "adizlendi", and it also gets "nomoreads"
            // if the game has ended again.
            gameoveranim.SetTrigger("adizlendi");
            if (gameended)
                gameoveranim.SetTrigger("nomoreads");
        }
        else
        {
            if (gameended) { 

                gameoveranim.SetTrigger("end");
                newmanager.count = false;
                // Clearing the flag here makes "end" fire only once; the high-score save above has
                // already run in this frame.
                gameended = false;
            }

        }
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "bat")
        {
            
            GameObject gameo = Instantiate(bombpref, transform.position, Quaternion.identity);
            gameended = true;
            newmanager.count = false;
                // The explosion is removed after 3 s.
                Destroy(gameo, 3f);
            this.gameObject.SetActive(false);
        }
        
    }
}
