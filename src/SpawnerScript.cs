/*
 * Spawns one randomly chosen prefab at a random height, but only while the game state is Playing.
 * Start sets the delay range from the saved GameMode and picks the prefab once. Spawn then
 * reschedules itself with Invoke.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    private GameObject SpawnObject;
    public GameObject[] SpawnObjects;

    //To decide when to spawn
    public float timeMin = 0.7f, timeMax = 2f;

    // Use this for initialization
    void Start()
    {
        // An unset or unlisted mode keeps the Inspector values; GetInt returns 0 when no key
        // exists.
        switch(PlayerPrefs.GetInt("GameMode"))
        {
            case 1:
                timeMin = 1.0f;
                timeMax = 2.5f;
                break;
            case 2:
                timeMin = 1.0f;
                timeMax = 2.5f;
                break;
            case 3:
                timeMin = 0.8f;
                timeMax = 1.0f;
                break;
            case 4:
                timeMin = 3.5f;
                timeMax = 4.0f;
                break;
        }
        
        SpawnObject = SpawnObjects[Random.Range(0, SpawnObjects.Length)];
        Spawn();

    }

    void Spawn()
    {
        if (GameStateManager.GameState == GameState.Playing)
        {
            float yPositionUpper = Random.Range(-0.5f, 1f);
            Instantiate(SpawnObject, transform.position + new Vector3(0f, yPositionUpper, 0), Quaternion.identity);
        }

        // The next call is scheduled even when not Playing, so spawning resumes once play begins.
        Invoke("Spawn", Random.Range(timeMin,timeMax));
        

    }

}
