using UnityEngine;

/// <summary>A kind of panel under board cells, kept as a component beside the GameManager. A piece on one cannot be swapped; each hit takes one strength (BoardPanel.durability).</summary>
public class PanelDefinition : MonoBehaviour
{
}
