/*
 * Picks which of ten cat objects is active and hands it to the GameController. Infinity mode reads
 * the saved "SelectCatIndex" preference, with 0 as the default. The other mode always uses cat 0.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour {

    private const int CAT_COUNT = 10;

    public GameController gameController;
    int selectIndex;

    public CatClass[] cats = new CatClass[CAT_COUNT];

    public void ResetCat(bool isInfinity)
    {
        if(isInfinity)
        {
            ResetCat();
        }
        else
        {
            ResetCat(0);
        }
    }

    private void ResetCat(int selectIndex)
    {
        // The field keeps the chosen index, so the cat shown is the one chosen.
        this.selectIndex = selectIndex;
        gameController.cat = SelectCat(selectIndex);
        CatSelectAfterAction();
    }

    public void ResetCat()
    {
        // The saved index is passed on unchanged; SelectCat maps only values above CAT_COUNT back
        // to 0.
        selectIndex = PlayerPrefs.GetInt("SelectCatIndex", 0);
        ResetCat(selectIndex);
    }


    public CatClass SelectCat(int catIndex)
    {
        if (catIndex > CAT_COUNT)
        {
            catIndex = 0;
        }
        return cats[catIndex];
    }
    
    /// <summary>
    /// Activates only the cat at selectIndex and deactivates every other one.
    /// </summary>
    private void CatSelectAfterAction()
    {
        for (int i = 0; i < cats.Length; i++)
        {
            cats[i].gameObject.SetActive(i == selectIndex);
        }
    }
}
