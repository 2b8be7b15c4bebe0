/*
 * Converts horizontal screen fractions to and from a centered 4:3 frame. The first access through
 * either property or any translate method computes the screen-dependent values and caches them
 * behind the calculated flag, so a later resolution change is not picked up. Each translate method
 * divides by the frame's share of the screen width to go into the frame, and multiplies by it to
 * go back.
 */
using UnityEngine;

public static class AspectRatioAssistant {

    static Vector2 safeFrameRatio = new Vector2(4, 3);

    static bool calculated = false;
    static float _safeFramePercentWidth = -1;
    static float _safeFrameLeftPercentWidth = -1;

    public enum CalculateValue {Width, Height, Both}

    public static float SafeFramePercentWidth {
        get {
            CalculateValues();
            return _safeFramePercentWidth;
        }
    }

    public static float SafeFrameLeftPercentWidth {
        get {
            CalculateValues();
            return _safeFrameLeftPercentWidth;
        }
    }

    static void CalculateValues() {
        if(!calculated) {
            // The width of a 4:3 area at full screen height, as a fraction of screen width.
            // Example: at 1920x1080, 4 * 1080 / 3 = 1440, and 1440 / 1920 = 0.75.
            _safeFramePercentWidth = (safeFrameRatio.x * Screen.height / safeFrameRatio.y) / Screen.width;

            // This is the margin on each side of the centered frame. With a share of 0.75, (1 -
            // 0.75) / 2 = 0.125.
            _safeFrameLeftPercentWidth = (1 - _safeFramePercentWidth) / 2;

            calculated = true;
        }
    }

    public static float TranslateRealPercentToSafeFrame(CalculateValue kindOfValue, float value) {
        CalculateValues();

        switch(kindOfValue) {
            case CalculateValue.Width:
            // Width and Height both fall through to the default case. Both use the width share as
            // the divisor.
            case CalculateValue.Height: // Math is the same

            default:
                // Example: at a share of 0.75, 0.375 of the screen becomes 0.5 of the frame.
                return value / _safeFramePercentWidth;
        }
    }

    public static Vector3 TranslateRealPercentToSafeFrame(CalculateValue kindOfValue, Vector3 value) {
        CalculateValues();

        switch(kindOfValue) {
            case CalculateValue.Width: // Width only with X
                return new Vector3(value.x / _safeFramePercentWidth, value.y, value.z);

            case CalculateValue.Height: // Height only with Y
                return new Vector3(value.x, value.y / _safeFramePercentWidth, value.z);

            // Both divides all three components, z included.
            case CalculateValue.Both: // Both with X and Y

            default:
                return value / _safeFramePercentWidth;
        }
    }

    public static float TranslateSafeFrameToRealPercent(CalculateValue kindOfValue, float value) {
        CalculateValues();

        switch(kindOfValue) {
            case CalculateValue.Width:
            case CalculateValue.Height: // Math is the same

            default:
                return value * _safeFramePercentWidth;
        }
    }

    public static Vector3 TranslateSafeFrameToRealPercent(CalculateValue kindOfValue, Vector3 value) {
        CalculateValues();

        switch(kindOfValue) {
            case CalculateValue.Width: // Width only with X
                return new Vector3(value.x * _safeFramePercentWidth, value.y, value.z);

            case CalculateValue.Height: // Height only with Y
                return new Vector3(value.x, value.y * _safeFramePercentWidth, value.z);

            case CalculateValue.Both: // Both with X and Y

            default:
                // This is the inverse of the division above. At 0.75, 0.5 of the frame maps back
                // to 0.375 of the screen.
                return value * _safeFramePercentWidth;
        }
    }
}
