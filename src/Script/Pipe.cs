using UnityEngine;

public class Pipe : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both pipes get this call, so both are removed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Pipe"))
        {
            Destroy(gameObject);
        }
    }
}
