/*
 * Colors the first three children white for earned stars and black otherwise; star 2 lights
 * children 0 and 1, and the panel needs at least three children.
 */
using UnityEngine;

public class StarPanel : MonoBehaviour
{
    public void setStar(int star)
    {
        for (int i = 0; i < 3; i++)
        {
            Transform tran = transform.GetChild(i);
            if (star > i)
            {
                tran.CCSetAllColor(Color.white);
            }
            else
            {
                tran.CCSetAllColor(Color.black);
            }
        }
    }
}
