/*
 * Holds a level tile's textures, its name, serial and score labels, and its profile picture
 * renderers; it has no behaviour of its own.
 */
using UnityEngine;

public class LevelTile : MonoBehaviour
{
    public GUITexture[] Gtextures;
    public TextMesh _name,_serial,_score;
    public Renderer _profilePic,_profilePicBG;
    
}
