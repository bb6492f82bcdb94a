/*
 * Holds the selectable themes and publishes the active one. ThemeManager keeps a single instance
 * reachable through the static instance field and copies the theme chosen by
 * GameKeys.currentThemeIndex into currentTheme. It then raises OnThemeChange so every subscribed
 * ThemeColorChanger re-reads it. ChangeCurrentTheme steps the index forward and repeats the copy
 * and the raise.
 */
using UnityEngine;
using System;

 [Serializable]
public class ThemeColors
{    
    public Sprite spriteBackround;
    public Sprite spriteOdd;
    public Sprite spriteEven;
	public Color  sliderBackround;
	public Color	sliderFill;
	public Sprite	spritePopupBackground;
    public Sprite	spritePopupForground;
}
public class ThemeManager : MonoBehaviour {
    
	            
	
	public ThemeColors[] tC;
	
	/// <summary>
	/// Copied into field by field rather than replaced, so it stays the same object that listeners
	/// read through instance.
	/// </summary>
	public ThemeColors currentTheme ;
	
	public static ThemeManager instance= null;
	
	public delegate void ThemeManagerDelegateVoid();
	public static  event ThemeManagerDelegateVoid OnThemeChange;
	
		void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			// A second manager removes only this component, leaving its GameObject in place.
			Destroy(this);
		}
	
	}
	
    void Start()
    {
        
       currentTheme. spriteBackround =   tC[GameKeys.currentThemeIndex].spriteBackround;
       currentTheme. spriteOdd =   tC[GameKeys.currentThemeIndex].spriteOdd;
       currentTheme. spriteEven =   tC[GameKeys.currentThemeIndex].spriteEven;
       currentTheme. sliderBackround =   tC[GameKeys.currentThemeIndex].sliderBackround;
       currentTheme. sliderFill =   tC[GameKeys.currentThemeIndex].sliderFill;
       currentTheme. spritePopupBackground =   tC[GameKeys.currentThemeIndex].spritePopupBackground;
       currentTheme. spritePopupForground =   tC[GameKeys.currentThemeIndex].spritePopupForground;

       // Listeners whose Start ran before this one read the theme before it was copied.
       if(OnThemeChange != null)
       {
           OnThemeChange();
       }
    }
	
	public void ChangeCurrentTheme()
	{
		
		// Indices cycle through 0 to 4, so 3 becomes 4 and 4 wraps to 0; tC therefore needs at
		// least five entries.
		if(GameKeys.currentThemeIndex >=4)
		{
			
			GameKeys.currentThemeIndex = 0;
		}  
		else
		{
			
			GameKeys.currentThemeIndex++;
		} 
		
		int cTheme = GameKeys.currentThemeIndex ;
		
       currentTheme. spriteBackround =   tC[cTheme].spriteBackround;
       currentTheme. spriteOdd =   tC[cTheme].spriteOdd;
       currentTheme. spriteEven =   tC[cTheme].spriteEven;
       currentTheme. sliderBackround =   tC[cTheme].sliderBackround;
       currentTheme. sliderFill =   tC[cTheme].sliderFill;
       currentTheme. spritePopupBackground =   tC[cTheme].spritePopupBackground;
       currentTheme. spritePopupForground =   tC[cTheme].spritePopupForground;
       
		if(OnThemeChange != null)
		{
			OnThemeChange();
		}
	            
        
    }}
