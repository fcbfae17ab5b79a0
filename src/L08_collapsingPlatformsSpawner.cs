/*
 * Rebuilds a fixed set of nine platforms. Half a second after Start, and again each time
 * RespawnPlatforms is called, it waits one more second. It then destroys clones it finds by name
 * and instantiates each platform prefab at its matching marker under parent. Prefab n always pairs
 * with posPlatform n, so the two groups of nine fields must be filled in the same order. The name
 * search relies on Unity naming an instantiated object after its prefab plus "(Clone)", so it only
 * finds the clones if the prefabs are named Platform_Collapsing01 to Platform_Collapsing09.
 */
using UnityEngine;

public class L08_collapsingPlatformsSpawner : MonoBehaviour {

	/// <summary>
	/// Every spawned platform is re-parented under this object's transform.
	/// </summary>
	public GameObject parent;
	public GameObject platform01;
    public GameObject platform02;
    public GameObject platform03;
    public GameObject platform04;
    public GameObject platform05;
    public GameObject platform06;
    public GameObject platform07;
    public GameObject platform08;
    public GameObject platform09;

    /// <summary>
    /// Only the world position of each marker is read; its rotation is ignored because platforms
    /// spawn with Quaternion.identity.
    /// </summary>
    public GameObject posPlatform01;
    public GameObject posPlatform02;
    public GameObject posPlatform03;
    public GameObject posPlatform04;
    public GameObject posPlatform05;
    public GameObject posPlatform06;
    public GameObject posPlatform07;
    public GameObject posPlatform08;
    public GameObject posPlatform09;

    void Start()
    {
        // The two delays add up, so the first set of platforms appears about 1.5 s after Start.
        Invoke("RespawnPlatforms", 0.5f);
    }

    /// <summary>
    /// Each call schedules its own LocalRespawn one second later. Two calls within that second
    /// schedule two rebuilds.
    /// </summary>
    public void RespawnPlatforms() {
        // Invoke looks the method up by its string name, so renaming LocalRespawn without changing
        // this string stops the respawn.
        Invoke("LocalRespawn", 1.0f);
    }

    void LocalRespawn () {
        // Each pass looks up one object per clone name and destroys it if found, and the pass is
        // repeated 100 times.
        for (int i = 0; i < 100; i++) {
            // GameObject.Find returns null when no active object has this exact name. The null
            // check skips Destroy in that case.
            GameObject pl01 = GameObject.Find("Platform_Collapsing01(Clone)");
            if (pl01 != null) {
                Destroy(pl01);
            }
            GameObject pl02 = GameObject.Find("Platform_Collapsing02(Clone)");
            if (pl02 != null) {
                Destroy(pl02);
            }
            GameObject pl03 = GameObject.Find("Platform_Collapsing03(Clone)");
            if (pl03 != null) {
                Destroy(pl03);
            }
            GameObject pl04 = GameObject.Find("Platform_Collapsing04(Clone)");
            if (pl04 != null) {
                Destroy(pl04);
            }
            GameObject pl05 = GameObject.Find("Platform_Collapsing05(Clone)");
            if (pl05 != null) {
                Destroy(pl05);
            }
            GameObject pl06 = GameObject.Find("Platform_Collapsing06(Clone)");
            if (pl06 != null) {
                Destroy(pl06);
            }
            GameObject pl07 = GameObject.Find("Platform_Collapsing07(Clone)");
            if (pl07 != null) {
                Destroy(pl07);
            }
            GameObject pl08 = GameObject.Find("Platform_Collapsing08(Clone)");
            if (pl08 != null) {
                Destroy(pl08);
            }
            GameObject pl09 = GameObject.Find("Platform_Collapsing09(Clone)");
            if (pl09 != null) {
                Destroy(pl09);
            }
        }

        print("respawnPlatforms");
        // Instantiate places the clone at the marker's world position. Setting transform.parent
        // afterwards keeps that world position, so the platform stays on its marker.
        GameObject pl01inst = Instantiate(platform01, posPlatform01.transform.position, Quaternion.identity);
        pl01inst.transform.parent = parent.transform;

        GameObject pl02inst = Instantiate(platform02, posPlatform02.transform.position, Quaternion.identity);
        pl02inst.transform.parent = parent.transform;

        GameObject pl03inst = Instantiate(platform03, posPlatform03.transform.position, Quaternion.identity);
        pl03inst.transform.parent = parent.transform;

        GameObject pl04inst = Instantiate(platform04, posPlatform04.transform.position, Quaternion.identity);
        pl04inst.transform.parent = parent.transform;

        GameObject pl05inst = Instantiate(platform05, posPlatform05.transform.position, Quaternion.identity);
        pl05inst.transform.parent = parent.transform;

        GameObject pl06inst = Instantiate(platform06, posPlatform06.transform.position, Quaternion.identity);
        pl06inst.transform.parent = parent.transform;

        GameObject pl07inst = Instantiate(platform07, posPlatform07.transform.position, Quaternion.identity);
        pl07inst.transform.parent = parent.transform;

        GameObject pl08inst = Instantiate(platform08, posPlatform08.transform.position, Quaternion.identity);
        pl08inst.transform.parent = parent.transform;

        GameObject pl09inst = Instantiate(platform09, posPlatform09.transform.position, Quaternion.identity);
        pl09inst.transform.parent = parent.transform;
    }
}
