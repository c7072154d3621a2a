using UnityEngine;

/// <summary>
/// One cell: of the board (with its collider on layer 8 and its explosion and show animations) or
/// of a figure. colorNode is what the map save writes for the cell.
/// </summary>
public class Node : MonoBehaviour
{
    public FigurePos mapPos;
    public bool isBusy;
    public Enums.ColorNode colorNode = Enums.ColorNode.NONE;

    public SpriteRenderer rend;
    public SpriteRenderer sp_fishka_fake;

    /// <summary>
    /// NONE shows the empty sprite; any other colour the sprite of that skin.
    /// </summary>
    public void ChangeColor(Enums.ColorNode _colorNode, Enums.SkinNode _skinNode)
    {
        colorNode = _colorNode;
        if (_colorNode == Enums.ColorNode.NONE)
            rend.sprite = GraphicsResources.GetInstance().empty_sp;
        else
            rend.sprite = GraphicsResources.GetInstance().GetSpriteByColor(_skinNode, _colorNode);
    }

    /// <summary>
    /// For a figure's element: the fake sprite, faded in while the figure turns, gets the same chip.
    /// </summary>
    public void ChangeColorSmall(Enums.SkinNode _skinNode, Enums.ColorNode _colorNode)
    {
        ChangeColor(_colorNode, _skinNode);
        sp_fishka_fake.sprite = rend.sprite;
    }
}
