using UnityEngine;

/// <summary>A kind of panel under board cells, kept as a component beside the GameManager. A piece on one cannot be swapped; a hit clears the panel.</summary>
public class PanelDefinition : MonoBehaviour
{
}
