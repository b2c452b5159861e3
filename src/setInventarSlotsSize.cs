/*
 * Scales the grid's cells by the slider value relative to the cell size recorded at Start, so a
 * value of 2 doubles the original size.
 */
using UnityEngine;
using UnityEngine.UI;

public class setInventarSlotsSize : MonoBehaviour
{
    Vector2 cellsize;
    public GridLayoutGroup gridLayout;

    void Start()
    {
        cellsize = gridLayout.cellSize;
    }

    public void Onchange ()
    {
        gridLayout.cellSize = cellsize * GetComponent<Slider>().value;
    }
}
