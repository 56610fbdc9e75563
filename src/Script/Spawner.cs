using System.Collections;
using System.Collections.Generic;
using Unity.Collections;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] private GameObject pipePrefb;
    [SerializeField] private GameObject doublePipePrefab;
    [SerializeField] private float time = 2f;
    [SerializeField] Ground groundScript;

    void Start() //Creamos un metodo de spawn para poder llamarlo varias veces 
    {
        groundScript = FindObjectOfType<Ground>(); //Busca el script GROUND
        // Each Spawn starts a coroutine that calls Spawn again, so this one call keeps spawning.
        Spawn();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Spawn()
    {
        GameObject pipes; 
        // The integer maximum is excluded, giving 0 or 1 with even odds.
        if(Random.Range(0, 2) == 1)
        {
            pipes = Instantiate(doublePipePrefab, transform.position, Quaternion.identity);
        }
        else
        {
            pipes = Instantiate(pipePrefb, transform.position, Quaternion.identity);
        }
        pipes.transform.position = new Vector3(transform.position.x, -6.44f, 0); //Hacemos que siempre este a la misma altura que el main camera
        groundScript.speedInObj -= 0.2f;

        //Para Que cada vez tarde menos en spawnear
        if(time >= 0.8f)
        {
            // The interval shrinks until it drops below 0.8, so from 2 s it bottoms out near 0.75
            // s.
            time -= 0.05f;
        }
       
        // WaitForSeconds uses scaled time, so spawning pauses while time is frozen.
        StartCoroutine(Spawning());
    }

    IEnumerator Spawning()
    {
        yield return new WaitForSeconds(time);
        Spawn();

    }
}
