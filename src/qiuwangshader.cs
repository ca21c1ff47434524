using UnityEngine;


/// <summary>
/// Each frame passes the football's world position to this object's material for the net shader.
/// </summary>
public class qiuwangshader: MonoBehaviour{

    public GameObject football ;
    // Use this for initialization
    void Start () {	    	
	}
	
	// Update is called once per frame
	void Update () {
//			球的当前的x,y,z的值
			float x=football.transform.position.x;
			float y=football.transform.position.y;
			float z=football.transform.position.z;
//     把值赋给我们要修改的材质球
	       	GetComponent<Renderer>().material.SetVector("Ballvector", new Vector4(x,y,z,0));
		}

}
