/*
 * Maps positions to cells of a 7 by 5 board and stores what occupies each cell. Screen conversions
 * scale a 1024×600 layout to the current screen, so Prepare must run before them; local
 * conversions use fixed 100×90 cells. Conversions into the board clamp indices to its edges.
 */
using UnityEngine;

public class PosArray
{
    public enum PosType
    {
        BLANK,
        STONEMAN,
        FIGHTER,
        RABBI,
        BLACKCOAT
    }

    private float _rateWidth;
    private float _rateHeight;

    private float OffsetX;
    private float OffSetY;
    private float GridWidth;
    private float GridHeight;

    public PosType[,] posData = new PosType[7, 5];

    public void Prepare()
    {
        // Example: a 2048×1200 screen gives rates of 2, an x offset of 264 and cells 200 wide.
        _rateWidth = Screen.width / 1024f;
        _rateHeight = Screen.height / 600f;

        OffsetX = 132f * _rateWidth;
        OffSetY = 26f * _rateHeight;
        GridWidth = 100f * _rateWidth;
        GridHeight = 90f * _rateHeight;
    }

    public Vector2 ConverScreenToArrayPos(Vector2 _pos)
    {
        // With that screen, x = 500 gives floor(236 / 200) = 1; points left of the board clamp to
        // column 0.
        Vector2 _arraypos = new Vector2(Mathf.Clamp(Mathf.FloorToInt((_pos.x - OffsetX) / GridWidth),0,6), Mathf.Clamp(Mathf.FloorToInt((_pos.y - OffSetY) / GridHeight),0,4));
        return _arraypos;
    }

    public Vector2 ConvertLocalPosToArrayPos(Vector2 _pos)
    {
        // The board's local origin is (-313, -227): x = 0 gives floor(313 / 100) = 3.
        Vector2 _arraypos = new Vector2(Mathf.Clamp(Mathf.FloorToInt((_pos.x + 313)/100), 0, 6), Mathf.Clamp(Mathf.FloorToInt((_pos.y + 227) / 90), 0, 4)); 

        return _arraypos;
    }

    public Vector2 ConvertArrayPosToLoacalPos(Vector2 _pos)
    {
        // Inverse of the local conversion, giving the cell's corner: column 3 maps to 300 - 313 =
        // -13.
        return new Vector2(Mathf.FloorToInt(_pos.x * 100) - 313, Mathf.FloorToInt(_pos.y * 90) - 227);
    }

    public Vector2 ConverArrayPosToScreenPos(Vector2 _pos)
    {
        return new Vector2(Mathf.FloorToInt(_pos.x * GridWidth + OffsetX), Mathf.FloorToInt(_pos.y * GridHeight + OffSetY));
    }

    public PosType GetAreaType(Vector2 _pos, bool isScreen)
    {
        Vector2 _posIndex;

        if (isScreen)
        { 
            _posIndex = ConverScreenToArrayPos(_pos);
        }
        else
        {
            _posIndex = ConvertLocalPosToArrayPos(_pos);
        }

        return posData[(int)_posIndex.x, (int)_posIndex.y];
    }

    public void SetAreaType(Vector2 _pos, PosType _type)
    {
        // Indices are not clamped here, so x outside 0–6 or y outside 0–4 throws
        // IndexOutOfRangeException.
        posData[(int)_pos.x, (int)_pos.y] = _type;
    }

    public Rect GetPosRect(Vector2 _pos)
    {
        return new Rect(_pos.x * GridWidth + OffsetX, _pos.y * GridHeight + OffSetY, GridWidth, GridHeight);
    }

    public void ClearArray()
    {

        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                posData[i, j] = PosType.BLANK;
            }
        }
    }
}
