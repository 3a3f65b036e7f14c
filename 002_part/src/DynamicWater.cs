/*
 * Animates a mesh as rolling water by rebuilding each vertex every frame from the positions cached
 * in Start, so offsets never build up. Two sines over x and two over z move the vertices, all
 * scaled by waveAmplitude and stretched by waveSize. Normals are then recalculated for lighting.
 */
using System;
using UnityEngine;

[Serializable]
public class DynamicWater : MonoBehaviour
{
    public float waveSize;

    public float waveAmplitude;

    public float waveSpeed;

    private Vector3[] verticesPrimary;

    public DynamicWater()
    {
        this.waveSize = 1f;
        this.waveAmplitude = 1f;
        this.waveSpeed = 1f;
    }

    public virtual void Start()
    {
        this.verticesPrimary = this.GetComponent<MeshFilter>().mesh.vertices;
    }

    public virtual void Update()
    {
        Mesh mesh = this.GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        float z = 0f;
        for (int i = 0; i < vertices.Length; i++)
        {
            // At amplitude 1, the peak height offset is 0.08 + 0.08 from the x waves plus 0.1 +
            // 0.1 from the z waves, so 0.36 units.
            vertices[i].y = this.verticesPrimary[i].y + 0.08f * Mathf.Sin((Time.time * 2f * this.waveSpeed) + (this.verticesPrimary[i].x * 0.3f / this.waveSize)) * this.waveAmplitude;
            vertices[i].y = vertices[i].y + 0.08f * Mathf.Sin((Time.time * 1.2f * this.waveSpeed) + (this.verticesPrimary[i].x * 0.5f / this.waveSize)) * this.waveAmplitude;
            // Shifts x by the current height, which still includes the base y but not yet the z
            // waves.
            vertices[i].x = this.verticesPrimary[i].x - vertices[i].y;
            z = 0.1f * Mathf.Sin((-Time.time * 1.8f * this.waveSpeed) + (this.verticesPrimary[i].z * 0.25f / this.waveSize)) * this.waveAmplitude;
            z += 0.1f * Mathf.Sin((-Time.time * 1.3f * this.waveSpeed) + (this.verticesPrimary[i].z * 0.4f / this.waveSize)) * this.waveAmplitude;
            vertices[i].y = vertices[i].y + z;
            vertices[i].z = this.verticesPrimary[i].z + z;
        }
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }
}
