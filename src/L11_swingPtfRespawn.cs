/*
 * Replaces a swinging platform with a fresh copy of swingPlatformPrefab at a local position under
 * this object. A replacement can be asked for through RespawnSwingPlatform or by setting
 * respawnTrigger, which the next Update consumes.
 */
using UnityEngine;

public class L11_swingPtfRespawn : MonoBehaviour {
    GameObject oldSwingPlatform;

    public GameObject swingPlatformPrefab;
    public Vector3 position;
    public bool respawnTrigger;


    private void Awake()
    {
        // A child named Ropeplatform02 must exist at Awake; without it, Find returns null and
        // accessing .gameObject throws.
        oldSwingPlatform = transform.Find("Ropeplatform02").gameObject;
    }

    void Update()
    {
        if (respawnTrigger)
        {
            respawnTrigger = false;
            RespawnSwingPlatform();
        }
    }

    public void RespawnSwingPlatform()
    {
        Destroy(oldSwingPlatform);

        // The copy is created at the origin and then given a parent and a localPosition, so
        // position is measured relative to this object.
        GameObject swingPlatform = Instantiate(swingPlatformPrefab, Vector2.zero, Quaternion.identity);
        swingPlatform.transform.parent = transform;
        swingPlatform.transform.localPosition = position;

        // Keeping this reference means the next respawn destroys the copy. The copy's name carries
        // the "(Clone)" suffix, but it is never looked up by name again.
        oldSwingPlatform = swingPlatform;
    }
}
