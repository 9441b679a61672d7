using UnityEngine;

/// <summary>
/// Attached to the level star board; holds no behaviour yet.
/// </summary>
public class LevelStarBoardAnim : MonoBehaviour
{
   

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
