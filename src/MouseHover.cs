/*
 * Enlarges this TextMeshPro label while the mouse is over its collider, and plays the hover event
 * both on entering and on leaving.
 */
using TMPro;
using UnityEngine;

public class MouseHover : MonoBehaviour {

    TextMeshPro m_Text;
    TextContainer m_TextContainer;
    public float fontSizeEnter, fontSizeExit;
    public string hover;
    bool hOver;

    void Start () {
        m_Text = GetComponent<TextMeshPro>();
        m_Text.fontSize = fontSizeExit;
    }

    void OnMouseOver() {
        // OnMouseOver runs every frame while the pointer is over the collider; the flag limits the
        // resize and sound to once per entry.
        if (!hOver) {
            m_Text.fontSize = fontSizeEnter;
            Singleton<AudioManager>.Instance.TriggerEvent(hover, gameObject);
            hOver = true;
        }
            

    }

    void OnMouseExit() {
        if (hOver) {
            m_Text.fontSize = fontSizeExit;
            Singleton<AudioManager>.Instance.TriggerEvent(hover, gameObject);
            hOver = false;
        }
            
    }
}
