/*
 * Exposes an inspector-set array of per-level number ranges and times through a static instance;
 * any later copy destroys only its own component.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public int minNum;
    public int maxNum;
    public float time;
}

public class LevelController : MonoBehaviour {

    public static LevelController instance = null;

    [SerializeField]
    public LevelInfo[] levels;

	void Awake () 
    {
        if (instance == null)
            instance = this;
        else Destroy(this);

	}
	
}
