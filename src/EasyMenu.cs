/*
 * Holds a single EasyMenu_Menu reference in a static field that any code can reach.
 */
using UnityEngine;
using UnityEngine.UI;

public static class EasyMenu {

    public static EasyMenu_Menu instance;
}
