/*
 * Rebuilds the skinned mesh on originRoot from changedPart's mesh, materials and bones, changing
 * originRoot's renderer in place and returning that same object. Bones are matched by name onto
 * originRoot's existing skeleton so the new mesh follows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UObject = UnityEngine.Object;

public static class PRIVORACustom3DModel {

    public static GameObject Generate(GameObject originRoot, GameObject changedPart) {
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();
        Transform[] rendererBones = originRoot.GetComponent<SkinnedMeshRenderer>().bones;

        SkinnedMeshRenderer smr = changedPart.GetComponent<SkinnedMeshRenderer>();
        materials.AddRange(smr.materials);
        for (int i = 0; i < smr.sharedMesh.subMeshCount; i++) {
            CombineInstance ci = new CombineInstance();
            ci.mesh = smr.sharedMesh;
            ci.subMeshIndex = i;
            combineInstances.Add(ci);
        }

        List<string> boneNames = new List<string>();
        foreach (Transform transform in smr.bones) {
            boneNames.Add(transform.name);
        }

        // Bones are gathered in changedPart's bone order, because the mesh's bone weights index
        // into that order; the first same-named transform wins.
        foreach (string boneName in boneNames) {
            foreach (Transform transform in rendererBones) {
                if (transform.name == boneName) {
                    bones.Add(transform);
                    break;
                }
            }
        }

        SkinnedMeshRenderer newSMR = originRoot.GetComponent<SkinnedMeshRenderer>();
        newSMR.sharedMesh = new Mesh();
        // The first false keeps one submesh per combine entry, so submesh i still pairs with
        // materials[i]; the second skips transform matrices, leaving vertices in the part's own
        // space to match the copied bindposes.
        newSMR.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
        newSMR.sharedMesh.bindposes = smr.sharedMesh.bindposes;
        newSMR.bones = bones.ToArray();
        newSMR.materials = materials.ToArray();

        return originRoot;
    }
}
