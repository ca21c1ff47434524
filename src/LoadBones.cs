/*
 * Swaps the head, jersey and shoe looks on this character's skinned meshes. Start loads three
 * heads and the jersey and shoe materials into lists, and each Change method advances its own
 * index and writes the chosen entry into a material slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadBones : MonoBehaviour {

	List<GameObject> heads = new List<GameObject>();
	List<Material> jerseys = new List<Material>();
	List<Material> shoes = new List<Material>();
    

    int currentIdx = 0;
    int currentJerseyIdx = 0;
    int currentShoeIdx = 0;

    // Use this for initialization
    void Start () {


        for (int i = 1; i < 4; ++i)
		{
			string path = string.Format("_GameResources/Characters/head/10010{0}", i);
			// Each instantiated head is deactivated, and only its skinned mesh object is kept.
			GameObject head = GameObject.Instantiate(ZalsaRexManager.loadAsset<GameObject>(path), Vector3.zero, Quaternion.identity);
			SkinnedMeshRenderer smr = head.GetComponentInChildren<SkinnedMeshRenderer>();

			head.SetActive(false);

            heads.Add(smr.gameObject);
		}

        for (int i = 1; i < 11; ++i)
		{
			// With i = 3, the path ends in dress_003.
			var path = string.Format("_GameResources/Materials/dress_0{0:d2}", i);
			Material jersey = ZalsaRexManager.loadAsset<Material>(path);
            jerseys.Add(jersey);
		}

		for (int i = 1; i < 10; ++i)
		{
			var path = string.Format("_GameResources/Materials/shoes_0{0:d2}", i);
			var shoe = ZalsaRexManager.loadAsset<Material>(path);
            shoes.Add(shoe);
		}
	}


    public void ChangeHead()
	{
        currentIdx++;
        if (currentIdx == heads.Count)
            currentIdx = 0;
        
		var smrs = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

		// This assumes that the first two skinned renderers found are the head and then the body.
		var head = smrs[0].gameObject;
		var body = smrs[1].gameObject;

		var otherhead = heads[currentIdx];

		CCCustom3DModel.Generate(body, otherhead);

		// Renderer.materials returns a copy, so the edited array must be assigned back.
		Material[] mats = head.GetComponent<Renderer>().materials;

		mats[1] = body.GetComponent<Renderer>().material;

		head.GetComponent<Renderer>().materials = mats;
	}


    public void ChangeShoes()
	{
        currentShoeIdx++;
        // The index wraps after nine, which matches the nine shoe materials.
        if (currentShoeIdx == 9)
            currentShoeIdx = 0;

        var o = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>()[0].gameObject;

		Material[] mats = o.GetComponent<Renderer>().materials;

		mats[3] = shoes[currentShoeIdx];

		o.GetComponent<Renderer>().materials = mats;
	}

	public void ChangeJerseys()
	{
        currentJerseyIdx++;
        // The index wraps at four, so it cycles through indices 1, 2, 3 and then 0 of the ten
        // loaded jerseys.
        if (currentJerseyIdx == 4)
            currentJerseyIdx = 0;

        var o = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>()[0].gameObject;

		Material[] mats = o.GetComponent<Renderer>().materials;

        mats[0] = jerseys[currentJerseyIdx];

		o.GetComponent<Renderer>().materials = mats;
	}
}
