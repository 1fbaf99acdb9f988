/*
 * Runs in edit mode as well. It renumbers every object tagged wp and copies the parent's name into
 * this object's TextMesh each frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointDebug : MonoBehaviour
{
    void RenameWPs(GameObject overlook)
    {
        GameObject[] allWPs = GameObject.FindGameObjectsWithTag("wp");
        int id = 1;
        foreach (GameObject wp in allWPs)
        {
            if (wp != overlook)
            {
                // Pads to three digits, so id 7 becomes WP007; the skipped object takes no number,
                // leaving no gap.
                wp.name = "WP" + string.Format("{0:000}", id);
                id++;
            }
        }
    }

    void OnDestroy()
    {
        RenameWPs(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        if(transform.parent.gameObject.name != "WayPoint")
        {
            return;
        }

        RenameWPs(null);        
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<TextMesh>().text = this.transform.parent.gameObject.name;
    }
}
