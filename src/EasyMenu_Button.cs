/*
 * A menu button component. It swaps its GUITexture image according to its state and mouse hover,
 * sizes itself from screen fractions, and runs Action when the mouse is released over it. The
 * owning menu assigns the textures, level, index and parameter after instantiating it. Subclasses
 * override Action and SetSpecial to add their own behaviour.
 */
using UnityEngine;
using System;

public class EasyMenu_Button : MonoBehaviour {

    public EasyMenu_Menu menuScript;
    public int ownLevel;
    public int ownIndex;


    public GUIText text;

    public Texture2D normalTexture;
    public Texture2D highlightTexture;
    public Texture2D inactiveTexture;

    public State state;

    public string parameter;

    public void SetState(State newState)
    {
        state = newState;

        // Only normal and inactive change the texture here. The highlight image is applied only by
        // hovering.
        switch (state)
        {
            case State.normal:
                GetComponent<GUITexture>().texture = normalTexture;
                break;
            case State.inactive:
                GetComponent<GUITexture>().texture = inactiveTexture;
                break;
            default:
                break;
        }
    }

    public void SetSize(float widthPercent, float heightPercent)
    {
        // Fractions become pixels here. For example, 0.3 of a 1920-wide screen gives 576 px.
        GetComponent<GUITexture>().pixelInset = new Rect(0, 0, widthPercent * Screen.width, heightPercent * Screen.height);

        // The label is inset by 3% of the screen width and placed at half the button's pixel
        // height.
        text.pixelOffset = new Vector2((0.03f) * Screen.width, (heightPercent * Screen.height) / 2);

        SetSpecial(widthPercent, heightPercent);
    }

    public virtual void SetSpecial(float widthPercent, float heightPercent)
    {
    }

    public void OnMouseOver()
    {
        // Hovering shows the highlight regardless of state. OnMouseExit then restores the image
        // that matches the current state.
        GetComponent<GUITexture>().texture = highlightTexture;
    }

    public void OnMouseExit()
    {
        if (state == State.normal)
        {
            GetComponent<GUITexture>().texture = normalTexture;
        }
        else
        {
            GetComponent<GUITexture>().texture = inactiveTexture;
        }
    }

    public void OnMouseUp()
    {
        Action();
    }

    public virtual void Action()
    {

    }

    public enum State
    {
        normal,
        inactive
    }
}
