/*
 * Once at Start, gives every listed odd object spriteO and every even object spriteE through its
 * SpriteRenderer, which each object must have.
 */
using UnityEngine;
public class ThemeManagerOld : MonoBehaviour
{
	public GameObject[] spriteOdd;
	public GameObject[] spriteEven;

	public Sprite spriteO;
	public Sprite spriteE;
	
	// Use this for initialization
	void Start ()
	{
        AppplyTheme();
	}
	
	void AppplyTheme()
	{
		foreach(GameObject s in spriteOdd)
		{
			s.GetComponent<SpriteRenderer>().sprite =spriteO;
		}
		foreach( GameObject s in spriteEven)
		{
			s.GetComponent<SpriteRenderer>().sprite =spriteE;
		}
    }
    
}  
