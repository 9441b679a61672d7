/*
 * Builds a vertically scrolling level map by stacking copies of a prefab, each holding
 * totalobjectsinprefab buttons, and renames the buttons so each button's name is its level number.
 * Update clamps the map's y between pos.y and -noofobjectstobecreated * finalval, then moves it by
 * the vertical input axis and by first-touch drags scaled by speed. Note holds inspector hint
 * strings only.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{

    public float speed = 0.1f;
    public Note noteforbelow;
    public GameObject[] bgtheme;
    public GameObject obj;
    public int totallevels;
    public int noofobjectstobecreated;
    public GameObject[] clone;
    public int totalobjectsinprefab;
    public float reqdisttootherprefab;
    public Vector3 pos;
    public int finalval;

    void Start()
    {


        // This is ceiling division. For 25 levels with 10 per prefab, the float is 2.5 and the int
        // is 2; they differ, so 3 copies are made. For 20 levels both are 2. A
        // totalobjectsinprefab of zero throws on the integer division.
        float exactCopies = ((float)totallevels) / ((float)totalobjectsinprefab);
        print(exactCopies);
        noofobjectstobecreated = totallevels / totalobjectsinprefab;
        if (exactCopies == noofobjectstobecreated)
        {
            noofobjectstobecreated = totallevels / totalobjectsinprefab;
        }
        else
        {
            noofobjectstobecreated = (totallevels / totalobjectsinprefab) + 1;
        }
        
        clone = new GameObject[noofobjectstobecreated];
        for (int i = 0; i < noofobjectstobecreated; i++)
        {
            if (i == 0)
            {
                clone[i] = Instantiate(obj, transform.position, transform.rotation) as GameObject;
                clone[i].gameObject.transform.parent = this.transform;
            }
            else
            {
                // Each copy starts at the previous copy's position and is then raised by
                // reqdisttootherprefab.
                clone[i] = Instantiate(obj, clone[i - 1].gameObject.transform.position, transform.rotation) as GameObject;

                clone[i].gameObject.transform.position = new Vector3(clone[i].transform.position.x, clone[i].transform.position.y + reqdisttootherprefab, clone[i].transform.position.z);
                clone[i].gameObject.transform.parent = this.transform;
            }

              // Every child of this transform is walked on each pass, so earlier copies are
              // renamed again. Children named "lava" are skipped, and any other child must have a
              // numeric name or int.Parse throws.
              foreach (Transform piece in this.transform)
            {
                
                if (piece.name != "lava")
                {
                    clone[i].name = i.ToString();

                    for (int InnerButCount = 0; InnerButCount < piece.childCount; InnerButCount++)
                    {
                        Transform innerbut = piece.GetChild(InnerButCount);
                        // The button name is copy index times buttons per prefab plus position
                        // plus one: in copy 2 with 10 per prefab, the third child becomes 2*10+3 =
                        // 23.
                        innerbut.name = ((int.Parse(piece.name) * totalobjectsinprefab) + (InnerButCount + 1)).ToString();
                    }
                }
            }
        }

      
       
        
       
    }

    void Update()
    {

        // The clamp runs before this frame's Translate, so a fast move can overshoot for one frame
        // before the next Update pulls it back.
        if (transform.position.y >= pos.y)
        {
            transform.position = pos;
        }
        if (transform.position.y <= -noofobjectstobecreated * finalval)
        {
            transform.position = new Vector3(transform.position.x, (-noofobjectstobecreated * finalval), transform.position.z);
        }

        transform.Translate(0, Input.GetAxis("Vertical") * 10, 0);

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 delta = Input.GetTouch(0).deltaPosition;
                transform.Translate(0, (delta.y) * speed, 0.0f);
            }
        }
    }
}
[System.Serializable]
public class Note
{
    public string pos = "startpos of prefab in scene ";
    public string totalobjectsinprefab = "totalbuttons in prefab";
    public string finalval = "difference between zvalue of forstbutton and final button";
    public string Ex = "-10-50=60";
}
