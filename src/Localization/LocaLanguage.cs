/*
 * Lists the localization languages; None is value 0 and therefore the enum's default.
 */
using UnityEngine;

namespace Localization
{
    public enum LocaLanguage
    {
        None, German, English, French
    }
}
