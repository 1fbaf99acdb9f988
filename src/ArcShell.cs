/*
 * Shell that turns to face along its velocity every frame, so an arcing shot tilts as it falls.
 * When it hits an object tagged Ground it spawns an explosion effect that lasts half a second and
 * destroys itself.
 */
using UnityEngine;

public class ArcShell : Shell
{
    private Rigidbody rigidbody;


    protected void OnCollisionEnter(Collision col)
    {
        base.OnCollisionEnter(col);

        if (col.gameObject.tag == "Ground")
        {
            GameObject explosionEffect = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(explosionEffect, 0.5f);

            Destroy(gameObject);
        }
    }


    public void Start()
    {
        base.Start();
        rigidbody = GetComponent<Rigidbody>();
    }

    public void Update()
    {
        transform.forward = rigidbody.velocity;
    }
}
