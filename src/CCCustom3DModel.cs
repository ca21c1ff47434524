/*
 * Replaces the skinned mesh on originRoot with the mesh of changedPart but keeps originRoot's bone
 * transforms, so a part can be put on an existing rig. Each submesh becomes its own combine
 * instance. The bone list is rebuilt from originRoot's transforms in changedPart's bone order, and
 * the bindposes come from changedPart, so vertex weights still point at matching bones.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CCCustom3DModel
{
    public static GameObject Generate(GameObject originRoot, GameObject changedPart)
    {
        List<CombineInstance> ciList = new List<CombineInstance>();
        List<Material> materialList = new List<Material>();
        List<Transform> boneList = new List<Transform>();

        Transform[] originBones = originRoot.GetComponent<SkinnedMeshRenderer>().bones;

        SkinnedMeshRenderer changedMesh = changedPart.GetComponent<SkinnedMeshRenderer>();
        materialList.AddRange(changedMesh.materials);

        for (int iSub = 0; iSub < changedMesh.sharedMesh.subMeshCount; ++iSub)
        {
            CombineInstance ci = new CombineInstance();
            ci.mesh = changedMesh.sharedMesh;
            ci.subMeshIndex = iSub;
            ciList.Add(ci);
        }
        //添加顺序与原始骨骼数组的顺序不同
        List<string> boneNameList = new List<string>();
        foreach (Transform bone in changedMesh.bones)
        {
            boneNameList.Add(bone.name);
        }
        //重排 保持链接不变
        foreach (string namestr in boneNameList)
        {
            foreach (Transform bonestr in originBones)
            {
                if (bonestr.name != namestr)
                    continue;

                boneList.Add(bonestr);
                break;
            }
        }
        //合并mesh
        SkinnedMeshRenderer origin = originRoot.GetComponent<SkinnedMeshRenderer>();
        origin.sharedMesh = new Mesh();
        // With mergeSubMeshes and useMatrices false, submeshes stay separate and line up with the
        // copied materials, and vertices are copied without a transform.
        origin.sharedMesh.CombineMeshes(ciList.ToArray(), false, false);
        origin.sharedMesh.bindposes = changedMesh.sharedMesh.bindposes;
        origin.bones = boneList.ToArray();
        origin.materials = materialList.ToArray();

        return originRoot;
    }
}
