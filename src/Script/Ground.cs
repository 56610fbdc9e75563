using UnityEngine;

public class Ground : MonoBehaviour
{
    //Estamos rescatando datos de lo que es el material
    [SerializeField] private MeshRenderer meshRenderer;
    [SerializeField] private float xSpeed;
    [SerializeField] private float ySpeed;

    /// <summary>
    /// Negative values push objects left; Spawner lowers this by 0.2 each spawn, so after 5 spawns
    /// it is -3.
    /// </summary>
    public float speedInObj = -2f;

    // Start is called before the first frame update
    void Start()
    {
        //Rescatamos que este dentro del objeto Ground
        meshRenderer = GetComponent<MeshRenderer>();  
    }

    // Update is called once per frame
    void Update()
    {
        //Le estamos dando la velocidad de movimiento de la textura X y Y
        meshRenderer.material.mainTextureOffset += new Vector2(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime);
    }

    /// <summary>
    /// Every collider staying in this trigger is moved by speedInObj units per second.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        coll.transform.position += new Vector3(speedInObj * Time.deltaTime, 0, 0);
    }

}
