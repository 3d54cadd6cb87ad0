/*
 * Gives this object a random mesh from meshes when it awakes.
 */
using UnityEngine;

public class RandomMesh : MonoBehaviour
{
    public Mesh[] meshes;

    // Use this for initialization
    void Awake()
    {
        gameObject.GetComponent<MeshFilter>().mesh = meshes[Random.Range(0, meshes.Length)];
    }
}
