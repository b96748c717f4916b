using UnityEngine;
using UnityEngine.SceneManagement;

public class marketproductgo : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(newmanager.speed * Time.deltaTime, 0, 0);
        
    }
    /// <summary>
    /// A bat hit leaves the round at once and loads build scene 0.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "bat")
        {
            Explode();
            
        }
    }
    void Explode()
    {
        
        SceneManager.LoadScene(0);
    }
}
