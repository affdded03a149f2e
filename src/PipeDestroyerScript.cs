using UnityEngine;

class PipeDestroyerScript : MonoBehaviour
{
    /// <summary>
    /// Tagged colliders must sit under a parent, because the whole pair is destroyed through it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Checking if the object colliding with purple blocks are pipes
        if (col.tag == "Pipe" || col.tag == "Pipeblank")
        {
            // Destroying the PARENT of the colliding objects
            Destroy(col.gameObject.transform.parent.gameObject);
        }
    }
}
