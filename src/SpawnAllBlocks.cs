using UnityEngine;

public class SpawnAllBlocks : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Blocks are laid in a row starting 1 right and 5 above this object, 2 units apart.
        Vector3 position = transform.position + new Vector3(1, 5);
        foreach (Block block in ObjectGenerator.GetAllBlocks())
        {
            Instantiate(block, position, Quaternion.identity);
            position += new Vector3(2, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
