/*
 * Builds a wrapped grid of heart GUI textures from coracaoprefab and adds or removes hearts
 * through addcoracao. Start reads the prefab's inset size as grid spacing and creates
 * quantcoracaoes / coraporcora hearts. The list hearts holds their transforms in order of
 * creation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Vidacoracao : MonoBehaviour
{
    public int quantcoracaoes;
    public int coraporcora;

    public int maxhearts;

    public GUITexture coracaoprefab;
    public Vidacoracao()
    {
        hearts = new ArrayList();
    }

    public ArrayList hearts;

    private float spacingX;
    private float spacingY;

    public virtual void Start()
    {
        spacingY = coracaoprefab.pixelInset.height;
        spacingX = (-coracaoprefab.pixelInset.width);
        // Integer division drops the remainder, so 10 with 3 per heart gives 3 hearts. A
        // coraporcora of zero throws.
        addcoracao(quantcoracaoes / coraporcora);
    }

    public virtual void Update()
    {
    }

    public virtual void addcoracao(int n)
    {
        // A negative n removes that many hearts, the last ones first.
        for (; n < 0 && hearts.Count > 0; n++) {
            Destroy(((Transform)hearts[hearts.Count - 1]).gameObject);
            hearts.RemoveAt(hearts.Count - 1);
        }
        int i = 0;
        while (i < n) {
            Transform newHeart = ((GameObject)Instantiate(coracaoprefab.gameObject, transform.position, Quaternion.identity)).transform;
            newHeart.parent = transform.parent;
            // Both operands are ints, so the division already truncates. With maxhearts 5, the
            // sixth heart (Count 5) lands in row 1, column 0.
            int verticalIndex = Mathf.FloorToInt(hearts.Count / maxhearts);
            int horizontalIndex = hearts.Count - (verticalIndex * maxhearts);

            // spacingX is the negated width, so columns run leftward from the origin and rows step
            // by the height. Every heart is sized 58 by 58 pixels whatever the prefab's size.
            newHeart.GetComponent<GUITexture>().pixelInset = new Rect(horizontalIndex * spacingX, verticalIndex * spacingY, 58, 58);

            hearts.Add(newHeart);
            i++;
        }
    }
}
