using UnityEngine;

using TMPro;
using UnityEngine.UI;

public class Shell : MonoBehaviour
{
    [Header("Attributes Config")]
    public float speed = 15f;

    [Header("Effects Config")]
    public GameObject explosion;
    
    // Explode when the shell collides with a tank, another shell or an obstacle
    protected void OnCollisionEnter(Collision col)
    {
        if(   col.gameObject.tag == "Player" || col.gameObject.tag == "Enemy" 
            || col.gameObject.tag == "Shell" || col.gameObject.tag == "Obstacles")
        {
            // The explosion effect is removed after 1.5 s; other tags are ignored and the shell
            // keeps flying.
            Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1.5f);
            Destroy(gameObject);
        }
    }
    
    // Destroy shell after 10 seconds
    public void Start()
    {
        // Lifetime caps range: the default 15 units/s × 10 s gives 150 units.
        Destroy(gameObject, 10f);
    }

    // Update is called once per frame
    public void Update()
    {
        transform.Translate(speed  * transform.forward * Time.deltaTime, Space.World);
    }
}
