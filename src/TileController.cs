/*
 * Keeps a tile's text value and hidden tag, draws the value on the child named "Number" through
 * its SpriteFont, and shows or hides the child named "Select" to mark selection.
 */
using UnityEngine;

public class TileController : MonoBehaviour
{
    #region INSPECTOR REFERENCE
    [SerializeField]
    private string tileValue;       // my letter that i want to write
    [SerializeField]
    private int tileTag;            // invisible id for tile
    #endregion

    private bool isSelected = false;
    private Transform tNumber;
    void Awake()
    {
        tNumber = transform.FindChild("Number");

        // Pushes the inspector value to the display at load; both child objects must exist or
        // these lookups throw.
        UpdateTileValue(tileValue);
    }

    #region PUBLIC METHODS

    public string GetTileValue()
    {
        return tileValue;
    }


    public int GetTileTag()
    {
        return tileTag;
    }


    public void UpdateTileValue(string value)
    {
        tileValue = value;
        tNumber.GetComponent<SpriteFont>().SetText(tileValue);
    }

    public void UpdateSetectedWithWhiteTile(bool _isSelected)
    {
        GameObject selectGameObj = transform.FindChild("Select").gameObject;
        isSelected = _isSelected;
        selectGameObj.SetActive(_isSelected);
    }

    public bool CheckIsSelected()
    { return isSelected; }
    #endregion
}
