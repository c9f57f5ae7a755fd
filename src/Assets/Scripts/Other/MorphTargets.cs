/*
 * Blends a mesh's vertices toward each morph target mesh, weighted by that stage's Value times the
 * shared Value, always starting from the vertex positions captured in Awake. Update reruns the
 * blend every frame while ConstantUpdate is on.
 */
using System;
using UnityEngine;

public class MorphTargets : MonoBehaviour
{
    public bool ConstantUpdate = true;  

    [Range(0, 1)]
    public float Value = 1;
    [NonSerialized]
    Mesh MBase;
    public MorphStage[] Morphs;
    public bool MarkDynamic_NotForDX11;
    [NonSerialized]
    Vector3[] StaticVertexState;

    //####################################################

    void Awake()
    {
        MBase = gameObject.GetComponent<MeshFilter>().mesh;
        if (MarkDynamic_NotForDX11)
        {
            MBase.MarkDynamic();
        }

        StaticVertexState = MBase.vertices;
    }

    void Update()
    {
        if (ConstantUpdate)
        {
            Morph();
        }
    }

    //################################################################

    public void Morph()
    {
        if (MBase == null)
        {
            return;
        }
        // Starting from a copy of the captured state keeps repeated calls from stacking offsets on
        // top of earlier ones.
        Vector3[] FinalVertices = (Vector3[])StaticVertexState.Clone();
        for (int i = 0; i < Morphs.Length; i++)
        {
            Vector3[] MorphVertices = Morphs[i].MorphMesh.vertices;
            for (int v = 0; v < FinalVertices.Length; v++)
            {
                Vector3 MorphDelta = MorphVertices[v] - StaticVertexState[v];
                // Example: base y 0, target y 2, stage Value 0.5 and shared Value 1 give y 1.
                FinalVertices[v] += MorphDelta * (Morphs[i].Value * Value);
            }
        }
        MBase.vertices = FinalVertices;
        // Normals are rebuilt so lighting follows the moved vertices.
        MBase.RecalculateNormals();
    }


    public void ConstructAsset(string AssetName)
    {
    }
}


[Serializable]
public class MorphStage
{
    [Range(-1.5f, 1.5f)]
    public float Value;
    public string Name;
    public Mesh MorphMesh;
}
