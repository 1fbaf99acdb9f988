/*
 * Hides every star at start. Each frame, once no object tagged Enemy remains, it shows them all
 * and skips stars whose objects have already been destroyed.
 */
using UnityEngine;

public class BossManager : MonoBehaviour
{
    public GameObject[] stars;

    private void Start()
    {
        foreach(GameObject s in stars)
        {
            s.SetActive(false);
        }
    }

    private void Update()
    {
        if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            foreach (GameObject s in stars)
            {
                try
                {
                    s.SetActive(true);
                }
                catch (MissingReferenceException)
                {
                }
            }
        }
    }
}
