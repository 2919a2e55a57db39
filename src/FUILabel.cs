using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// FUI Label: a text mesh wrapped to a width.
/// </summary>
public class FUILabel : FUIWidget
{
    #region public variables
    public float _Width;							// Width no line may pass
    #endregion

    #region public methods

    /// <summary>
    /// Sets the text, breaking lines between words so that no line is wider than _Width.
    /// </summary>
    public void SetText(string text)
    {
        TextMesh textMesh = GetComponent<TextMesh>();
        Renderer textRenderer = GetComponent<Renderer>();
        List<string> lines = new List<string>();
        string line = string.Empty;
        foreach (string word in text.Split(new[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            textMesh.text = line.Length == 0 ? word : line + " " + word;
            if (line.Length > 0 && textRenderer.bounds.size.x > _Width)
            {
                lines.Add(line);
                line = word;
            }
            else
            {
                line = textMesh.text;
            }
        }
        lines.Add(line);
        textMesh.text = string.Join("\n", lines);
    }
    #endregion
}
