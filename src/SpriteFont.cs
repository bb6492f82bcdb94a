using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a text as a row of sprites, one per character: characters[i] is drawn with sprites[i].
/// </summary>
public class SpriteFont : MonoBehaviour
{
    public string characters;
    public Sprite[] sprites;
    public float spacing = 40;

    List<SpriteRenderer> glyphs = new List<SpriteRenderer>();

    public void SetText(string text)
    {
        while (glyphs.Count < text.Length)
        {
            GameObject glyph = new GameObject("Glyph");
            glyph.transform.parent = transform;
            glyphs.Add(glyph.AddComponent<SpriteRenderer>());
        }

        // Glyphs left over from a longer text are hidden.
        for (int i = 0; i < glyphs.Count; i++)
        {
            glyphs[i].gameObject.SetActive(i < text.Length);
            if (i < text.Length)
            {
                glyphs[i].sprite = sprites[characters.IndexOf(text[i])];
                glyphs[i].transform.position = new Vector3(transform.position.x + (i - (text.Length - 1) / 2f) * spacing, transform.position.y, 0);
            }
        }
    }
}
