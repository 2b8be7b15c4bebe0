/*
 * Declares enums for the kinds of shader property and for the ways a texture can be animated:
 * scroll, scale or flipbook.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;

namespace MaterialMotion { 
	public enum MotionPropertyType {
		Color,
		Vector,
		Float,
		Range,
		TexEnv
	}

	public enum TextureMotionType {
		scroll,
		scale,
		flipbook
	}
}
