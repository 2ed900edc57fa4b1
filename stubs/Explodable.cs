// Stand-in for the 2D destruction asset's Explodable: explode() breaks the object into a few plain
// piece objects at its place and hides its sprite. No meshes are cut and no pieces fly.
using System.Collections.Generic;
using UnityEngine;

public class Explodable : MonoBehaviour
{
    public List<GameObject> fragments = new List<GameObject>();

    public void explode()
    {
        for (int i = 0; i < 4; i++)
        {
            var piece = new GameObject(name + " piece " + i);
            piece.transform.position = transform.position;
            fragments.Add(piece);
        }
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
