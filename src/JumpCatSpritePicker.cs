/*
 * Collects ten inspector arrays of cat sprites, four per cat, into one 10 by 4 table during Awake.
 * Other code then looks up a sprite by cat index (0 to 9) and action index (0 to 3). Running in
 * Awake fills the table before any Start method could ask for a sprite.
 */
using UnityEngine;

public class JumpCatSpritePicker : MonoBehaviour
{
    public Sprite[] catSprite0 = new Sprite[4];
    public Sprite[] catSprite1 = new Sprite[4];
    public Sprite[] catSprite2 = new Sprite[4];
    public Sprite[] catSprite3 = new Sprite[4];
    public Sprite[] catSprite4 = new Sprite[4];
    public Sprite[] catSprite5 = new Sprite[4];
    public Sprite[] catSprite6 = new Sprite[4];
    public Sprite[] catSprite7 = new Sprite[4];
    public Sprite[] catSprite8 = new Sprite[4];
    public Sprite[] catSprite9 = new Sprite[4];

    /// <summary>
    /// Row is the cat and column is the action; out-of-range indexes throw.
    /// </summary>
    Sprite[,] catSprites = new Sprite[10, 4];

    private void Awake()
    {
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    CopySpriteData(i, ref catSprite0);
                    break;
                case 1:
                    CopySpriteData(i, ref catSprite1);
                    break;
                case 2:
                    CopySpriteData(i, ref catSprite2);
                    break;
                case 3:
                    CopySpriteData(i, ref catSprite3);
                    break;
                case 4:
                    CopySpriteData(i, ref catSprite4);
                    break;
                case 5:
                    CopySpriteData(i, ref catSprite5);
                    break;
                case 6:
                    CopySpriteData(i, ref catSprite6);
                    break;
                case 7:
                    CopySpriteData(i, ref catSprite7);
                    break;
                case 8:
                    CopySpriteData(i, ref catSprite8);
                    break;
                case 9:
                    CopySpriteData(i, ref catSprite9);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads exactly four entries, so each source array needs at least four elements.
    /// </summary>
    void CopySpriteData(int index,ref Sprite[] original)
    {
        for (int i = 0; i < 4; i++)
        {
            catSprites[index, i] = original[i];
        }
    }

    public Sprite GetCatSprite(int catIndex, int actionIndex)
    {
        return catSprites[catIndex, actionIndex];
    }
}
