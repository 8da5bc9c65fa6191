/*
 * Fills the level with random block prefabs dropped from StartingY. Start scatters StartingNumber
 * of them on either side of the spaceship clear zone. Update pushes the spawn range outward as the
 * player walks toward either edge, adding one block past the current edge each time.
 */
using UnityEngine;

public class ObjectGenerator : MonoBehaviour
{
    public Block[] ObjectTypes;
    public BoxCollider2D SpaceshipClearZone;
    public Transform player;
    public float MinX = -10.0f;
    public float MaxX = 10.0f;
    public float StartingY = 20.0f;
    public int StartingNumber = 100;

    public static Block[] GetAllBlocks()
    {
        // Only the block prefabs under Resources/Prefabs, not the Block instances already in the
        // scene.
        return Resources.LoadAll<Block>("Prefabs");
    }

    void Start()
    {
        ObjectTypes = GetAllBlocks();
        Debug.Log("Found " + ObjectTypes.Length + " building blocks");
        for (int i = 0; i < StartingNumber; i++)
        {
            SpawnObject(RandomPosition());
        }
    }

    void Update()
    {
        // Example: with MaxX at 10, passing x = 5 spawns a block somewhere in 11 to 20, say 14,
        // and MaxX becomes 14, so the next spawn waits until x passes 7.
        if (player.position.x > 0.5f * MaxX)
        {
            float addX = MaxX + Random.Range(1.0f, 10.0f);
            SpawnObject(new Vector3(addX, StartingY, 0));
            MaxX = addX;
        }

        if (player.position.x < 0.5f * MinX)
        {
            float addX = MinX - Random.Range(1.0f, 10.0f);
            SpawnObject(new Vector3(addX, StartingY, 0));
            MinX = addX;
        }
    }

    void SpawnObject(Vector3 position)
    {
        int types = ObjectTypes.Length;
        // The integer form excludes the upper bound, so any index is valid as long as at least one
        // prefab was loaded.
        int toSpawn = Random.Range(0, types);
        var generated = Instantiate(ObjectTypes[toSpawn], transform);
        // The block is created under this object and then detached, so it is placed in world space
        // with no parent.
        generated.transform.parent = null;
        generated.transform.SetPositionAndRotation(position, Quaternion.identity);
    }

    Vector3 RandomPosition()
    {
        // Either side is chosen with equal chance, between MinX and the clear zone's left edge or
        // between its right edge and MaxX.
        if(Random.value > 0.5f )
        {
            return new Vector3(Random.Range(MinX, SpaceshipClearZone.bounds.min.x), StartingY, 0);
        } else
        {
            return new Vector3(Random.Range(SpaceshipClearZone.bounds.max.x, MaxX), StartingY, 0);
        }
    }
}
