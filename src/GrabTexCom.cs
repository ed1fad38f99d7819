/*
 * Finds child renderers whose material uses the shader named shaderName and stores each one's
 * local-to-world matrix in "_SavedModelMtx" on enable. Setting bStartToDestroy starts, once only,
 * a coroutine per collected material that counts "_Float0" down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrabTexCom : MonoBehaviour
{
    public string shaderName;
    public bool bStartToDestroy;
    private bool bHasDestroy = false;
    private List<MeshRenderer> lst = new List<MeshRenderer>();
    void Start()
    {
    }

    void OnEnable()
    {
        // Reading mesh.material gives each renderer its own material instance, and lst is not
        // cleared, so each re-enable appends the renderers again.
        var meshLst = GetComponentsInChildren<MeshRenderer>();
        foreach (var mesh in meshLst)
        {
            if (mesh == null || mesh.material == null)
            {
                continue;
            }
            if (mesh.material.shader.name == shaderName)
            {
                lst.Add(mesh);
                var mat = mesh.transform.localToWorldMatrix;
                mesh.material.SetMatrix("_SavedModelMtx", mat);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (bStartToDestroy && !bHasDestroy)
        {
            bHasDestroy = true;
            bStartToDestroy = false;
            lst.ForEach(p =>
            {
                StartCoroutine(IStartDestroy(p.material, 1f));
            });
        }
    }

    /// <summary>
    /// Each step adds 3 to i and takes 0.01 from during, so over about 100 steps "_Float0" goes
    /// 1.97, 1.94 down to about -1; at most one step runs per frame.
    /// </summary>
    IEnumerator IStartDestroy(Material m, float during)
    {
        int i = 0;
        while (during > 0f)
        {

            i += 3;
            during -= 0.01f;
            yield return new WaitForSeconds(0.01f);
            m.SetFloat("_Float0", 2f - 0.01f * i);
        }

    }

    private void OnDestroy()
    {
        lst.Clear();
        bHasDestroy = true;
    }
}
