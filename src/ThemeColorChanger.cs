/*
 * Makes one sprite or UI image follow the active theme. While enabled, it listens on
 * ThemeManager's static OnThemeChange event, and on each raise (and once in Start) it copies the
 * matching sprite or color from ThemeManager.instance.currentTheme. The objectType string picks
 * which theme field is applied and whether it goes to the SpriteRenderer or the Image cached in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;  
public class ThemeColorChanger : MonoBehaviour
{
	public string objectType;
	
	SpriteRenderer sprite;
	Image image;
		
	void Awake () 
	{
		sprite = GetComponent<SpriteRenderer>();
		image = GetComponent<Image>();
	}
	
	void Start () 
    {
        // Applies the theme once on load; ThemeManager's Start raises OnThemeChange again once it
        // has copied the current theme, in case it starts after this.
        ChangeTheme(); 
		
	}
	
	void OnEnable()
	{
		ThemeManager.OnThemeChange += ChangeTheme ;
	}
	
	/// <summary>
	/// Unsubscribing matters because the event is static and would otherwise keep calling a
	/// disabled or destroyed object.
	/// </summary>
	void OnDisable()
	{
		ThemeManager.OnThemeChange -= ChangeTheme ;
	}
        
	void ChangeTheme () 
    {   
		// Strings are matched exactly, spellings included; an unmatched objectType or a missing
		// component leaves the object unchanged.
		if(objectType =="Backround")
		{
			if(sprite != null)
			{
				sprite.sprite = ThemeManager.instance.currentTheme.spriteBackround;
			}
		}
		
		if(objectType =="Odd")
		{
			if(sprite != null)
			{
				sprite.sprite = ThemeManager.instance.currentTheme.spriteOdd;
			}
		}
		
		if(objectType =="Even")
		{
			if(sprite != null)
			{
				sprite.sprite = ThemeManager.instance.currentTheme.spriteEven;
			}
		}
		
		if(objectType =="SliderBackround")
		{
			if(image != null)
			{
				image.color = ThemeManager.instance.currentTheme.sliderBackround;
			}
		}
		
		if(objectType =="SliderFill")
		{
			if(image != null)
			{
				image.color = ThemeManager.instance.currentTheme.sliderFill;
			}
		}
		
		if(objectType =="PopupBackground")
		{
			if(image != null)
			{
				image.sprite = ThemeManager.instance.currentTheme.spritePopupBackground;
			}
		}
		
		if(objectType =="PopupForground")
		{
			if(image != null)
			{
				image.sprite = ThemeManager.instance.currentTheme.spritePopupForground;
			}
		}
		
		
    }
}
