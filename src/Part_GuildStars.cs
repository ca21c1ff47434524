/*
 * Shows a guild star row and an experience slider for a value. GetCurrentStar picks the table row
 * and, as a side effect, sets Allexp and maxexp. LoadData then uses those fields for the slider
 * and label, so the search must run first in each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Part_GuildStars : MonoBehaviour
{
    [SerializeField]
    protected GameObject star;

    [SerializeField]
    protected Image[] imgs_;

    [SerializeField]
    protected Slider slider_;

    [SerializeField]
    protected Text value_;

    [SerializeField]
    protected Transform particle;

    private int Allexp = 0;

    private int maxexp = 0;

    public void LoadData(int value,bool isStar = false,bool isExp =true)
    {
        GuildStars starTable = GetCurrentStar(value);

        star.SetActive(starTable != null && isStar);
        slider_.gameObject.SetActive(starTable != null && isExp && isStar);

        if (starTable != null && isStar)
        {
            for (int i = 0, n = imgs_.Length; i < n; i++)
            {
                // Star i lights once the value reaches (i+1) times oneStarExp; with oneStarExp 100
                // and value 250, the first two stars are white.
                imgs_[i].color = (i + 1) * starTable.oneStarExp <= value ? Color.white : Color.black; 
            }
            if (value < starTable.totalStarExp)
            {
                // Below totalStarExp, the bar shows progress inside the current star: value 250
                // with oneStarExp 100 gives 0.5 and the label 50/100.
                slider_.value = (float)(value % starTable.oneStarExp) / starTable.oneStarExp;
                value_.text = (int)(value % starTable.oneStarExp) + "/" + (int)starTable.oneStarExp;
            }
           else if(maxexp <= value)
            {
                slider_.value = 1.0f;
                value_.text = (int)starTable.oneStarExp + "/" + (int)Allexp;
            }
            else
            {
                slider_.value = (float)(value) / Allexp;

                value_.text = (int)value + "/" + (int)Allexp;
            }
        }

        var setParticles = GetComponentsInChildren<SetParticlesSystems>();
        //设置粒子开关
        for (int i = 0, n = setParticles.Length; i < n; i++)
        {
            setParticles[i].SetParticle(true);
        }
    }

    private GuildStars GetCurrentStar(int value)
    {
        GuildStars[] table = CCEntityFactory.createBySource<GuildStars>();
        if (table == null || table.Length == 0 || value < 0)
        {
            return null;
        }
        for (int i = 0, n = table.Length; i < n; i++)
        {
            int exp;
            // Row i is chosen when the next row's oneStarExp exceeds the value; the last row
            // compares against its own.
            if (i < n - 1)
            {
                exp = table[i + 1].oneStarExp;
                Allexp = exp;
            }
            else
            {
                exp = table[i].oneStarExp;
            }
            if (exp > value)
            {
                return table[i];
            }
            // Assigned only after a row is passed over, so maxexp keeps its previous value, 0 at
            // first, when the first row matches.
            maxexp = table[table.Length-1].totalStarExp;
        }
        return table[table.Length - 1];

    }
}
